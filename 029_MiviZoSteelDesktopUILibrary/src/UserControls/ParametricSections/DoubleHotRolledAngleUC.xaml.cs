/*
 * Edits a back-to-back pair of hot-rolled angles. Seven unit-aware dimensions belong to this
 * panel, while the spacing value lives in DoubleSectionSpacingContext.Current and is shared by any
 * panel that reads the same context. The first panel to find no spacing there creates it from its
 * own model; later panels reuse it and attach their own handler, so one spacing change rebuilds
 * each attached panel. Each rebuild passes all eight SI values to the DoubleHotRolledAngle
 * constructor, and a throwing constructor sends the fields back to the last accepted section.
 * PropertiesChangedEvent follows every rebuild attempt.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for DoubleHotRolledAngleUC.xaml
    /// </summary>
    public partial class DoubleHotRolledAngleUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Field initializers run before this body, so section and _doubleSectionSpacing already
        /// hold the default angle and the current shared context here.
        /// </summary>
        public DoubleHotRolledAngleUC(UnitService unitService, DoubleHotRolledAngle model = null)
        {
            _unitService = unitService;
            if (model != null)
                section = model;

            Depth = _unitService.GeometryConverter.CreateValueWithUnit(section.Depth);
            WidthValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Width);
            HoizontalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.HoizontalFlangeThickness);
            VerticalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.VerticalFlangeThickness);
            RootFilletRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.RootFilletRadius);
            VerticalFlangeToeRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.VerticalFlangeToeRadius);
            HoizontalFlangeToeRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.HoizontalFlangeToeRadius);

            // A spacing already in the context wins. A model opened here with a different spacing
            // keeps that value in section only until the first rebuild, which takes the shared
            // value.
            if (_doubleSectionSpacing.Spacing is null)
                _doubleSectionSpacing.Spacing = _unitService.GeometryConverter.CreateValueWithUnit(section.Spacing);

            Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            RootFilletRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            VerticalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            HoizontalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // The handler is added to the shared spacing object, so this panel rebuilds whenever
            // that value changes, from whichever panel.
            _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // The shared spacing is followed only while the panel is loaded.
            _doubleSectionSpacing.FollowWhileLoaded(this, Value_PropertiesChangedEvent, UpdateSection);

            InitializeComponent();
        }
        private readonly UnitService _unitService;
        private DoubleHotRolledAngle section = new();
        /// <summary>
        /// Read once per panel at construction; panels built while the same context is current
        /// share one spacing value.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing = DoubleSectionSpacingContext.Current;
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public ISection Section
        {
            get { return section; }
            set
            {
                if (value is DoubleHotRolledAngle s)
                    section = s;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
            }
        }
        /// <summary>
        /// Reports the validity of the last accepted section; after a reverted edit that is the
        /// restored one.
        /// </summary>
        public bool IsGeometryValid => section.IsGeometryValid;
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> Depth { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> WidthValue { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> HoizontalFlangeThickness { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> VerticalFlangeThickness { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> RootFilletRadius { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> VerticalFlangeToeRadius { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> HoizontalFlangeToeRadius { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        /// <summary>
        /// Any exception from the constructor restores the dimension and spacing fields from section;
        /// listeners are notified whether the rebuild succeeded or was reverted.
        /// </summary>
        private void UpdateSection()
        {
            try
            {
                // Vertical flange thickness is passed before horizontal, and spacing comes last,
                // which differs from the order of the properties above.
                Section = new DoubleHotRolledAngle(Depth.GetSIValue(), WidthValue.GetSIValue(), VerticalFlangeThickness.GetSIValue(),
                    HoizontalFlangeThickness.GetSIValue(), RootFilletRadius.GetSIValue(), VerticalFlangeToeRadius.GetSIValue(),
                    HoizontalFlangeToeRadius.GetSIValue(), _doubleSectionSpacing.Spacing.GetSIValue());
            }
            catch
            {
                // Detaching all eight handlers before the restores keeps each SetSIValue from
                // re-entering UpdateSection.
                Depth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                RootFilletRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                VerticalFlangeToeRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                HoizontalFlangeToeRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                // The spacing field is restored too, so a rejected spacing does not stay in the
                // shared box.
                _doubleSectionSpacing.Spacing.SetSIValue(section.Spacing);
                Depth.SetSIValue(section.Depth);
                WidthValue.SetSIValue(section.Width);
                VerticalFlangeThickness.SetSIValue(section.VerticalFlangeThickness);
                HoizontalFlangeThickness.SetSIValue(section.HoizontalFlangeThickness);
                RootFilletRadius.SetSIValue(section.RootFilletRadius);
                VerticalFlangeToeRadius.SetSIValue(section.VerticalFlangeToeRadius);
                HoizontalFlangeToeRadius.SetSIValue(section.HoizontalFlangeToeRadius);
                // Handlers are attached again only after every value is restored.
                Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                RootFilletRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                VerticalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                HoizontalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Raised in both cases; on a revert, listeners read the restored section.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The seven dimension fields and the shared spacing all route here, so any edit runs the
        /// whole rebuild.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
