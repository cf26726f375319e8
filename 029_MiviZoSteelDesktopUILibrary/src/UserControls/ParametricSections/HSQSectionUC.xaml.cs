/*
 * Provides an editor for an HSQ section model, with six length values created from the model
 * through the geometry converter. A change to any value runs UpdateSection. UpdateSection rebuilds
 * the section from all six SI readings and stores it through the type-checked Section setter. When
 * the section constructor throws, the values are reset from the last accepted section with their
 * handlers detached. The control's PropertiesChangedEvent is raised after each attempt, whatever
 * its outcome.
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
    /// Interaction logic for HSQSectionUC.xaml
    /// </summary>
    public partial class HSQSectionUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Default section used when no model is given; afterwards it is the last accepted section,
        /// which the rollback copies from.
        /// </summary>
        private Steel.Library.Models.Sections.HSQSection section = new Steel.Library.Models.Sections.HSQSection();

        // Settings dependent fields
        private readonly UnitService _unitService;

        /// <summary>
        /// If model is null the default section stays, and the six values below are seeded from it.
        /// </summary>
        public HSQSectionUC(UnitService unitService, Steel.Library.Models.Sections.HSQSection model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // Values are seeded from the kept section through the geometry converter before any
            // handler is attached, so seeding raises nothing into UpdateSection.
            HeightValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Height);
            TopFlangeWidth = _unitService.GeometryConverter.CreateValueWithUnit(section.TopFlangeWidth);
            BottomFlangeWidth = _unitService.GeometryConverter.CreateValueWithUnit(section.BottomFlangeWidth);
            TopFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.TopFlangeThickness);
            BottomFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.BottomFlangeThickness);
            WebThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.WebThickness);

            // One shared handler means editing any single dimension rebuilds the section from all
            // six.
            HeightValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            TopFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            BottomFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            TopFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            BottomFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            // InitializeComponent runs after the values exist, so the XAML content finds them
            // already set.
            InitializeComponent();
        }

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// Only an HSQSection is accepted. Any other section type throws ArgumentException with
        /// that section's Type in the message.
        /// </summary>
        public Steel.Library.Models.Sections.ISection Section
        {
            get => section;
            set
            {
                if (value is Steel.Library.Models.Sections.HSQSection model)
                {
                    section = model;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> HeightValue { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> TopFlangeWidth { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> BottomFlangeWidth { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> TopFlangeThickness { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> BottomFlangeThickness { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> WebThickness { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // Every value is read in SI on each rebuild, not just the one that changed.
                Section = new Steel.Library.Models.Sections.HSQSection(
                    HeightValue.GetSIValue(),
                    TopFlangeWidth.GetSIValue(),
                    BottomFlangeWidth.GetSIValue(),
                    TopFlangeThickness.GetSIValue(),
                    BottomFlangeThickness.GetSIValue(),
                    WebThickness.GetSIValue(),
                    "");
            }
            catch
            {
                // Detaching before the reset keeps SetSIValue's change events from re-entering
                // UpdateSection while old values are written back.
                HeightValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                TopFlangeWidth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                BottomFlangeWidth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                TopFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                BottomFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                // Restores each value from the last accepted section, discarding the rejected
                // input.
                HeightValue.SetSIValue(section.Depth);
                TopFlangeWidth.SetSIValue(section.TopFlangeWidth);
                BottomFlangeWidth.SetSIValue(section.BottomFlangeWidth);
                TopFlangeThickness.SetSIValue(section.TopFlangeThickness);
                BottomFlangeThickness.SetSIValue(section.BottomFlangeThickness);
                WebThickness.SetSIValue(section.WebThickness);
                // Handlers go back on so the next edit triggers a rebuild.
                HeightValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                TopFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                BottomFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                TopFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                BottomFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // Fires even after a rollback, so listeners can refresh from the unchanged Section.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
