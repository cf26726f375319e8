/*
 * Edits a back-to-back pair of equal-leg hot-rolled angles from six unit-aware dimensions, h, t
 * and r1 to r4. The spacing is held in DoubleSectionSpacingContext.Current and is shared by other
 * panels that use the same context. Spacing is created from this panel's model only when the
 * context has none; otherwise the existing object is reused and this panel's handler is added to
 * it. Each change rebuilds the section from the seven SI values, and a throwing constructor puts
 * the fields back to the last accepted section before PropertiesChangedEvent is raised.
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
    /// Interaction logic for DoubleHotRolledEqualLegAngleUC.xaml
    /// </summary>
    public partial class DoubleHotRolledEqualLegAngleUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Without a model, section keeps the default equal-leg angle from its field initializer,
        /// and the fields start from its values.
        /// </summary>
        public DoubleHotRolledEqualLegAngleUC(UnitService unitService, DoubleHotRolledEqualLegAngle model = null)
        {
            _unitService = unitService;
            if (model != null)
                section = model;

            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);
            r1 = _unitService.GeometryConverter.CreateValueWithUnit(section.r1);
            r2 = _unitService.GeometryConverter.CreateValueWithUnit(section.r2);
            r3 = _unitService.GeometryConverter.CreateValueWithUnit(section.r3);
            r4 = _unitService.GeometryConverter.CreateValueWithUnit(section.r4);

            // When the context already holds a spacing, this model's spacing is not shown, and the
            // first rebuild uses the shared value instead.
            if (_doubleSectionSpacing.Spacing is null)
                _doubleSectionSpacing.Spacing = _unitService.GeometryConverter.CreateValueWithUnit(section.Spacing);

            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r3.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r4.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // The handler is added to the shared object, so a spacing change from any panel
            // rebuilds this one.
            _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // The shared spacing is followed only while the panel is loaded.
            _doubleSectionSpacing.FollowWhileLoaded(this, Value_PropertiesChangedEvent, UpdateSection);

            InitializeComponent();
        }

        private readonly UnitService _unitService;

        private DoubleHotRolledEqualLegAngle section = new();
        /// <summary>
        /// Taken from the context current at construction, before the constructor body runs.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing = DoubleSectionSpacingContext.Current;

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public ISection Section
        {
            get { return section; }
            set
            {
                // Only an equal-leg double angle is accepted; other types throw and leave section
                // unchanged.
                if (value is DoubleHotRolledEqualLegAngle s)
                    section = s;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
            }
        }
        /// <summary>
        /// Validity of the last accepted section, which after a reverted edit is the restored one.
        /// </summary>
        public bool IsGeometryValid => section.IsGeometryValid;

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> h { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> t { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> r1 { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> r2 { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> r3 { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> r4 { get; }


        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        /// <summary>
        /// On a constructor exception, h, t, r1 to r4 and spacing go back to the last valid section; the
        /// change event is raised in both cases.
        /// </summary>
        private void UpdateSection()
        {
            try
            {
                // Arguments go h, t, r1 to r4, then spacing. No other check on the combination is
                // made here.
                Section = new DoubleHotRolledEqualLegAngle(h.GetSIValue(), t.GetSIValue(), r1.GetSIValue(), r2.GetSIValue(),
                    r3.GetSIValue(), r4.GetSIValue(), _doubleSectionSpacing.Spacing.GetSIValue());
            }
            catch
            {
                // All seven handlers come off before any restore so the SetSIValue calls cannot
                // re-enter UpdateSection.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r3.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r4.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                // Spacing is restored along with the six dimensions of this panel.
                h.SetSIValue(section.h);
                t.SetSIValue(section.t);
                r1.SetSIValue(section.r1);
                r2.SetSIValue(section.r2);
                r3.SetSIValue(section.r3);
                r4.SetSIValue(section.r4);
                _doubleSectionSpacing.Spacing.SetSIValue(section.Spacing);
                // Reattached only after every value holds the last accepted section.
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r3.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r4.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Raised whether the section was replaced or restored.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every dimension and the shared spacing route here, so each edit runs one rebuild
        /// attempt.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
