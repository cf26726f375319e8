/*
 * Edits a circular timber section through a single diameter field, shown in the display geometry
 * unit. Diameter wraps the section's diameter in a unit-aware value. Each change to it rebuilds
 * the section in UpdateSection and then raises PropertiesChangedEvent for the hosting control. If
 * the section constructor rejects a diameter, the field is rolled back to the last accepted one,
 * so Section only ever holds a section that was built successfully.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ZenraTor.WPF.Library;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.TimberDesignSectionTab.Ucs.ParametricSections
{
    /// <summary>
    /// Interaction logic for CircularTimberSectionUC.xaml
    /// </summary>
    public partial class CircularTimberSectionUC : UserControl, IParametricSections
    {
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        private CircularTimberSection section = new CircularTimberSection(0.1);
        public ITimberSection Section
        {
            get => section;
            set
            {
                if (value is CircularTimberSection t)
                {
                    section = t;
                }
                else
                    throw new ArgumentException($"{value} is not a valid section type for {GetType()}");
            }
        }

        public ValueWithUnit<Lenght> Diameter { get; }
        public string GeometryUnit => UnitService.GeometryConverter.DisplayUnit;
        public CircularTimberSectionUC(CircularTimberSection? model = null)
        {
            if(model != null)
            {
                section = model;
            }

            // Diameter is created after the optional model is applied, so it starts from the
            // model's diameter; without a model it starts at 0.1 in SI.
            Diameter = UnitService.GeometryConverter.CreateValueWithUnit(section.Diameter);

            Diameter.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                Section = new CircularTimberSection(Diameter.GetSIValue());
            }
            catch
            {
                // The handler is detached during the revert so that, if SetSIValue raises its
                // change event, the rollback does not re-enter UpdateSection.
                Diameter.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                Diameter.SetSIValue(section.Diameter);
                Diameter.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // This is raised after a successful rebuild and after a rollback alike, so listeners
            // redraw in both cases.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
