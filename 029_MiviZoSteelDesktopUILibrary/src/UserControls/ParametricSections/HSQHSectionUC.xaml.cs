/*
 * Provides an editor for an HSQH section model. Seven length values are created from the model
 * through the unit service's geometry converter, and each value's change event runs UpdateSection.
 * UpdateSection builds a new section from the values' SI readings and stores it through the
 * Section setter. If building fails, the values are rolled back to the last accepted section.
 * Either way the control then raises its own PropertiesChangedEvent, so listeners can read Section
 * after every edit.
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
    /// Interaction logic for HSQHSectionUC.xaml
    /// </summary>
    public partial class HSQHSectionUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Starts as a default section so there is something to show when no model is passed. It
        /// then holds the last section that was built successfully, which the rollback in
        /// UpdateSection reads.
        /// </summary>
        private Steel.Library.Models.Sections.HSQHSection section = new Steel.Library.Models.Sections.HSQHSection();

        // Settings dependent fields
        private readonly UnitService _unitService;

        /// <summary>
        /// A non-null model replaces the default section, and all seven values are then read from
        /// whichever section is kept.
        /// </summary>
        public HSQHSectionUC(UnitService unitService, Steel.Library.Models.Sections.HSQHSection model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // Each value starts from the section's stored length, in the same form that SetSIValue
            // takes back during rollback.
            HeightValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Height);
            TopFlangeWidth = _unitService.GeometryConverter.CreateValueWithUnit(section.TopFlangeWidth);
            BottomFlangeWidth = _unitService.GeometryConverter.CreateValueWithUnit(section.BottomFlangeWidth);
            TopFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.TopFlangeThickness);
            BottomFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.BottomFlangeThickness);
            WebThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.WebThickness);
            BottomLeftFlangeWidth = _unitService.GeometryConverter.CreateValueWithUnit(section.BottomLeftFlangeWidth);

            // All seven values share one handler, so a single edit rebuilds the whole section from
            // every value.
            HeightValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            TopFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            BottomFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            TopFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            BottomFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            BottomLeftFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            // The values are created and subscribed before InitializeComponent, so they already
            // exist when the XAML content loads.
            InitializeComponent();
        }

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// The setter accepts only HSQHSection instances. Any other ISection raises
        /// ArgumentException naming its Type, so the field keeps this control's own section kind.
        /// </summary>
        public Steel.Library.Models.Sections.ISection Section
        {
            get => section;
            set
            {
                if (value is Steel.Library.Models.Sections.HSQHSection model)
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
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> BottomLeftFlangeWidth { get; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // Building through the Section setter rather than the field keeps the type check
                // in one place.
                Section = new Steel.Library.Models.Sections.HSQHSection(
                    HeightValue.GetSIValue(),
                    TopFlangeWidth.GetSIValue(),
                    BottomFlangeWidth.GetSIValue(),
                    TopFlangeThickness.GetSIValue(),
                    BottomFlangeThickness.GetSIValue(),
                    WebThickness.GetSIValue(),
                    BottomLeftFlangeWidth.GetSIValue(),
                    "");
            }
            catch
            {
                // Runs when the section constructor throws for any reason. Handlers are detached
                // first, so change events raised while restoring the values do not call
                // UpdateSection again and start a chain of rebuilds.
                HeightValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                TopFlangeWidth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                BottomFlangeWidth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                TopFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                BottomFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                BottomLeftFlangeWidth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                // Puts each value back to the last accepted section. For example, if new input is
                // rejected while section.Height is 0.3, HeightValue goes back to 0.3 in SI.
                HeightValue.SetSIValue(section.Height);
                TopFlangeWidth.SetSIValue(section.TopFlangeWidth);
                BottomFlangeWidth.SetSIValue(section.BottomFlangeWidth);
                TopFlangeThickness.SetSIValue(section.TopFlangeThickness);
                BottomFlangeThickness.SetSIValue(section.BottomFlangeThickness);
                WebThickness.SetSIValue(section.WebThickness);
                BottomLeftFlangeWidth.SetSIValue(section.BottomLeftFlangeWidth);
                // Reattached after the rollback so later edits rebuild the section again.
                HeightValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                TopFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                BottomFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                TopFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                BottomFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                BottomLeftFlangeWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // Raised after a success and after a rollback alike, so listeners see either the new
            // section or the restored one.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sender and arguments are ignored; any value change triggers the full rebuild.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
