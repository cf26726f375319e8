/*
 * Provides a WPF editor for a hot-rolled circular hollow section, with two unit-aware length
 * values, d and t, that the XAML binds to. A change to either value rebuilds the section from
 * their SI values. If the model constructor throws, both values revert to the stored section with
 * their handlers briefly detached. PropertiesChangedEvent follows on every edit, including
 * rejected ones.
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
    /// Interaction logic for HotRolledCircularHollowSectionUC.xaml
    /// </summary>
    public partial class HotRolledCircularHollowSectionUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// Defaults to a parameterless HotRolledCircularHollowSection unless the constructor
        /// receives a model. Only UpdateSection or the Section setter change it after that.
        /// </summary>
        private MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection section = new MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection();

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public MiviZo.Steel.Library.Models.Sections.ISection Section
        {
            get { return section; }
            set
            {
                // Narrowing to the concrete type keeps section.d and section.t available for the
                // rollback. Any other ISection throws ArgumentException.
                if (value is MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection hotRolledCircularHollowSectionValue)
                {
                    section = hotRolledCircularHollowSectionValue;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        public ValueWithUnit<Lenght> d { get; }
        public ValueWithUnit<Lenght> t { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        public HotRolledCircularHollowSectionUC(UnitService unitService, MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // d and t wrap section.d and section.t in the display unit of GeometryConverter, and
            // UpdateSection converts them back with GetSIValue.
            d = _unitService.GeometryConverter.CreateValueWithUnit(section.d);
            t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);

            d.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                // Both values are read in SI at this point. If the constructor throws, control
                // jumps to the catch, and Section keeps its old value.
                Section = new MiviZo.Steel.Library.Models.Sections.HotRolledCircularHollowSection(d.GetSIValue(), t.GetSIValue(), "");
            }
            catch
            {
                // Detaching first means that restoring d and t cannot re-enter UpdateSection
                // through their own change events.
                d.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                d.SetSIValue(section.d);
                t.SetSIValue(section.t);

                d.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // The event reaches listeners whether the new geometry was accepted or rolled back.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
