/*
 * Turns a flat bar section model into an editable WPF control, with its two dimensions exposed as
 * unit-aware values for the XAML to bind to. An edit to either value builds a new section from
 * both SI values. If the model constructor throws, the inputs are reset to the last section that
 * was accepted. In both cases the control then raises PropertiesChangedEvent so its host can read
 * Section again.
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
    /// Interaction logic for FlatBarUC.xaml
    /// </summary>
    public partial class FlatBarUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// Holds the last accepted model. It starts as a default flat bar and is replaced only by
        /// the constructor argument or by the Section setter.
        /// </summary>
        private MiviZo.Steel.Library.Models.Sections.FlatBar section = new MiviZo.Steel.Library.Models.Sections.FlatBar();

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public MiviZo.Steel.Library.Models.Sections.ISection Section
        {
            get { return section; }
            set
            {
                // Only a FlatBar is accepted, so the field keeps its concrete type. Any other
                // ISection raises ArgumentException and leaves the current section unchanged.
                if (value is MiviZo.Steel.Library.Models.Sections.FlatBar flatBarValue)
                {
                    section = flatBarValue;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        public ValueWithUnit<Lenght> b { get; }
        public ValueWithUnit<Lenght> t { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        public FlatBarUC(UnitService unitService, MiviZo.Steel.Library.Models.Sections.FlatBar? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // The values are seeded from the section's SI dimensions. They are assigned before
            // InitializeComponent, so the XAML finds them already set while it loads.
            b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);

            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                Section = new MiviZo.Steel.Library.Models.Sections.FlatBar(b.GetSIValue(), t.GetSIValue(), "");
            }
            catch
            {
                // Handlers are detached during the rollback. If SetSIValue raises
                // PropertiesChangedEvent, this stops the reset from calling UpdateSection again.
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                b.SetSIValue(section.b);
                t.SetSIValue(section.t);

                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // This event fires after a rollback as well as after an accepted edit.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
