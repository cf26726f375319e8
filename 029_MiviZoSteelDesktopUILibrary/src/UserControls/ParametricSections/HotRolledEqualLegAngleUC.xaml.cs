/*
 * Backs an equal-leg angle editor in WPF. Six unit-aware lengths (h, t, r1 to r4) are bound from
 * XAML and mirror the fields of a HotRolledEqualLegAngle. Each edit builds a new angle from all
 * six SI values. A constructor failure restores every input from the previously accepted angle
 * while the handlers are unsubscribed. PropertiesChangedEvent is raised afterwards in both cases,
 * and IsGeometryValid reports on whichever angle is stored.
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
    /// Interaction logic for HotRolledEqualLegAngleUC.xaml
    /// </summary>
    public partial class HotRolledEqualLegAngleUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// The stored angle is what Section returns and what the inputs fall back to when a rebuild
        /// fails.
        /// </summary>
        private MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle section = new MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle();

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public MiviZo.Steel.Library.Models.Sections.ISection Section
        {
            get { return section; }
            set
            {
                // Anything that is not a HotRolledEqualLegAngle is refused with ArgumentException,
                // so this field never holds another section type.
                if (value is MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle hotRolledEqualLegAngleValue)
                {
                    section = hotRolledEqualLegAngleValue;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        /// <summary>
        /// The value is evaluated through the Section base type on each read, so it follows the
        /// latest stored angle without any cached flag.
        /// </summary>
        public bool IsGeometryValid => ((MiviZo.Steel.Library.Models.Sections.Section)section).IsGeometryValid;

        public ValueWithUnit<Lenght> h { get; }
        public ValueWithUnit<Lenght> t { get; }
        public ValueWithUnit<Lenght> r1 { get; }
        public ValueWithUnit<Lenght> r2 { get; }
        public ValueWithUnit<Lenght> r3 { get; }
        public ValueWithUnit<Lenght> r4 { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        public HotRolledEqualLegAngleUC(UnitService unitService, MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // Each value starts from the matching SI field of the model (h from section.h, r1 from
            // section.r1, and so on). This pairing must match the arguments passed in
            // UpdateSection and the resets in its catch block.
            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);
            r1 = _unitService.GeometryConverter.CreateValueWithUnit(section.r1);
            r2 = _unitService.GeometryConverter.CreateValueWithUnit(section.r2);
            r3 = _unitService.GeometryConverter.CreateValueWithUnit(section.r3);
            r4 = _unitService.GeometryConverter.CreateValueWithUnit(section.r4);

            // All six inputs share Value_PropertiesChangedEvent, so an edit to any radius rebuilds
            // the complete angle.
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r3.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r4.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            // Called last, so the bound properties already exist when the XAML is parsed.
            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                // The arguments are passed as h, t, r1, r2, r3, r4. A throw here skips the
                // assignment, so section keeps the last valid angle.
                Section = new MiviZo.Steel.Library.Models.Sections.HotRolledEqualLegAngle(h.GetSIValue(), t.GetSIValue(), r1.GetSIValue(), r2.GetSIValue(), r3.GetSIValue(), r4.GetSIValue(), "");
            }
            catch
            {
                // All handlers are unsubscribed before the six SetSIValue calls below. This stops
                // those writes from triggering a nested UpdateSection during the rollback, and
                // they are all re-attached afterwards.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r3.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r4.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                h.SetSIValue(section.h);
                t.SetSIValue(section.t);
                r1.SetSIValue(section.r1);
                r2.SetSIValue(section.r2);
                r3.SetSIValue(section.r3);
                r4.SetSIValue(section.r4);

                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r3.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r4.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // This event also fires after a rollback, so the host sees the reverted values rather
            // than the rejected input.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
