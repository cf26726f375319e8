/*
 * Provides an editor for a hot-rolled square hollow section described by four lengths: h, t, ro
 * and ri. Each value is created from the model through the geometry converter, and its change
 * event calls UpdateSection. UpdateSection builds a new section from the SI readings and stores it
 * through the type-checked Section setter. If the constructor throws, the four values are reset
 * from the last accepted section. PropertiesChangedEvent is raised after each attempt.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for HotRolledSquareHollowSectionUC.xaml
    /// </summary>
    public partial class HotRolledSquareHollowSectionUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Default section for when no model is passed; it is later replaced by each successfully
        /// built section.
        /// </summary>
        private Steel.Library.Models.Sections.HotRolledSquareHollowSection section = new Steel.Library.Models.Sections.HotRolledSquareHollowSection();

        // Settings dependent fields
        private readonly UnitService _unitService;

        public HotRolledSquareHollowSectionUC(UnitService unitService, Steel.Library.Models.Sections.HotRolledSquareHollowSection model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // There is no separate width value; the section takes only h for its outer size.
            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);
            ro = _unitService.GeometryConverter.CreateValueWithUnit(section.ro);
            ri = _unitService.GeometryConverter.CreateValueWithUnit(section.ri);

            // A change to any of the four values rebuilds the whole section.
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            ro.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// Assigning any section type other than HotRolledSquareHollowSection throws
        /// ArgumentException.
        /// </summary>
        public Steel.Library.Models.Sections.ISection Section
        {
            get => section;
            set
            {
                if (value is Steel.Library.Models.Sections.HotRolledSquareHollowSection model)
                {
                    section = model;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> h { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> t { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> ro { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> ri { get; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // All four values are read in SI and passed positionally in the order h, t, ro,
                // ri.
                Section = new Steel.Library.Models.Sections.HotRolledSquareHollowSection(h.GetSIValue(), t.GetSIValue(), ro.GetSIValue(), ri.GetSIValue(), "");
            }
            catch
            {
                // Handlers are detached so that writing the old values back cannot trigger another
                // rebuild.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                ro.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                // Rejected input is replaced by the last accepted lengths.
                h.SetSIValue(section.h);
                t.SetSIValue(section.t);
                ro.SetSIValue(section.ro);
                ri.SetSIValue(section.ri);
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                ro.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Listeners are told after success or rollback alike.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
