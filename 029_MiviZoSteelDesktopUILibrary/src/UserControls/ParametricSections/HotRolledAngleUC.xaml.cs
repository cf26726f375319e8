/*
 * Edits a hot-rolled angle section through seven unit-aware length values that the XAML binds to,
 * and exposes whether the current geometry is valid. A change to any one value rebuilds the whole
 * section from all seven SI values. If construction throws, every value is written back from the
 * section that was last accepted, with the change handlers detached so the reset does not feed
 * back into itself. PropertiesChangedEvent is then raised whether or not the edit was kept, so the
 * host reads Section and IsGeometryValid from whichever model survived.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for HotRolledAngleUC.xaml
    /// </summary>
    public partial class HotRolledAngleUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// This is the model every input reflects. A failed rebuild leaves it untouched, and it is
        /// the source of truth for a rollback.
        /// </summary>
        private MiviZo.Steel.Library.Models.Sections.HotRolledAngle section = new MiviZo.Steel.Library.Models.Sections.HotRolledAngle();

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public MiviZo.Steel.Library.Models.Sections.ISection Section
        {
            get { return section; }
            set
            {
                // The setter narrows to HotRolledAngle because the rollback reads angle-specific
                // members such as Width and the toe radii from this field. A different section
                // type is rejected with ArgumentException.
                if (value is MiviZo.Steel.Library.Models.Sections.HotRolledAngle hotRolledAngleValue)
                {
                    section = hotRolledAngleValue;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        /// <summary>
        /// The value is read through the Section base type. It describes the stored model, so after
        /// a rejected edit it reports on the previous, accepted geometry.
        /// </summary>
        public bool IsGeometryValid => ((MiviZo.Steel.Library.Models.Sections.Section)section).IsGeometryValid;

        public ValueWithUnit<Lenght> Depth { get; }
        public ValueWithUnit<Lenght> WidthValue { get; }
        public ValueWithUnit<Lenght> HoizontalFlangeThickness { get; }
        public ValueWithUnit<Lenght> VerticalFlangeThickness { get; }
        public ValueWithUnit<Lenght> RootFilletRadius { get; }
        public ValueWithUnit<Lenght> VerticalFlangeToeRadius { get; }
        public ValueWithUnit<Lenght> HoizontalFlangeToeRadius { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        public HotRolledAngleUC(UnitService unitService, MiviZo.Steel.Library.Models.Sections.HotRolledAngle? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // Depth is read through the Section base type, while the other six values come
            // straight from the angle. All seven start from the model's SI values.
            Depth = _unitService.GeometryConverter.CreateValueWithUnit(((MiviZo.Steel.Library.Models.Sections.Section)section).Depth);
            WidthValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Width);
            HoizontalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.HoizontalFlangeThickness);
            VerticalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.VerticalFlangeThickness);
            RootFilletRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.RootFilletRadius);
            VerticalFlangeToeRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.VerticalFlangeToeRadius);
            HoizontalFlangeToeRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.HoizontalFlangeToeRadius);

            // One shared handler serves all seven inputs, so any single edit triggers the same
            // full rebuild.
            Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            RootFilletRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            VerticalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            HoizontalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            // The values and subscriptions are set up before the XAML is loaded, so bindings made
            // during InitializeComponent see populated properties.
            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                // The arguments go in the order the constructor expects: depth, width, vertical
                // then horizontal flange thickness, root radius, then vertical then horizontal toe
                // radius. This differs from the order of the property declarations, so keep the
                // constructor signature in mind when editing this line.
                Section = new MiviZo.Steel.Library.Models.Sections.HotRolledAngle(Depth.GetSIValue(), WidthValue.GetSIValue(), VerticalFlangeThickness.GetSIValue(), HoizontalFlangeThickness.GetSIValue(), RootFilletRadius.GetSIValue(), VerticalFlangeToeRadius.GetSIValue(), HoizontalFlangeToeRadius.GetSIValue(), "");
            }
            catch
            {
                // All seven handlers are removed before any value is reset. Otherwise each
                // SetSIValue that raises PropertiesChangedEvent would start another rebuild
                // partway through the rollback.
                Depth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                RootFilletRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                VerticalFlangeToeRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                HoizontalFlangeToeRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Each input is restored from the matching member of the unchanged section, so the
                // displayed values match Section again.
                Depth.SetSIValue(((MiviZo.Steel.Library.Models.Sections.Section)section).Depth);
                WidthValue.SetSIValue(section.Width);
                VerticalFlangeThickness.SetSIValue(section.VerticalFlangeThickness);
                HoizontalFlangeThickness.SetSIValue(section.HoizontalFlangeThickness);
                RootFilletRadius.SetSIValue(section.RootFilletRadius);
                VerticalFlangeToeRadius.SetSIValue(section.VerticalFlangeToeRadius);
                HoizontalFlangeToeRadius.SetSIValue(section.HoizontalFlangeToeRadius);

                Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                RootFilletRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                VerticalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                HoizontalFlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // This event is raised on both paths, so listeners must re-read Section rather than
            // assume the edit was applied.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
