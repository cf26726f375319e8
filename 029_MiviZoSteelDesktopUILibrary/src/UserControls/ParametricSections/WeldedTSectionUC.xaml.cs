/*
 * A WPF control for editing the depth, width, web thickness and flange thickness of a welded
 * T-section. Each dimension comes from the section's stored SI value and is shown in the geometry
 * converter's display unit. A change to any dimension builds a new WeldedTSection from all four SI
 * values. If that construction throws, the four fields are reset to the last accepted section.
 * PropertiesChangedEvent is then raised.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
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
    /// Interaction logic for WeldedTSectionUC.xaml
    /// </summary>
    public partial class WeldedTSectionUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// Holds the last section that was built successfully. It starts as a default
        /// WeldedTSection and is what the fields are reset to when a rebuild fails.
        /// </summary>
        private WeldedTSection section = new();

        public WeldedTSectionUC(UnitService unitService,WeldedTSection? model = null)
        {
            _unitService = unitService;
            if (model is not null)
            {
                section = model;
            }

            // Each field starts from the section's stored dimension, converted by the geometry
            // converter, so the control opens showing the current model.
            Depth = _unitService.GeometryConverter.CreateValueWithUnit(section.Depth);
            WidthValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Width);
            WebThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.WebThickness);
            FlangeThickness  = _unitService.GeometryConverter.CreateValueWithUnit(section.FlangeThickness);

            Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            FlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public ISection Section
        {
            get => section;
            set
            {
                // Only a WeldedTSection is accepted and any other ISection type throws, so the
                // stored section keeps its concrete type.
                if (value is WeldedTSection model)
                {
                    section = model;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        #region Properties

        public ValueWithUnit<Lenght> Depth { get; }
        public ValueWithUnit<Lenght> WidthValue { get; }
        public ValueWithUnit<Lenght> WebThickness { get; }
        public ValueWithUnit<Lenght> FlangeThickness { get; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
        #endregion
        #region Methods

        private void UpdateSection()
        {

            try
            {
                // Arguments go in the order depth, width, flange thickness, web thickness, which
                // differs from the order of the field declarations. Swapping the last two would
                // exchange the plate thicknesses.
                this.Section = new WeldedTSection(
                    Depth.GetSIValue(),
                    WidthValue.GetSIValue(),
                    FlangeThickness.GetSIValue(),
                    WebThickness.GetSIValue(),
                    "");
            }
            catch
            {
                // Unhook event handlers to avoid recursion
                Depth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                FlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Rolls every field back to the last accepted section, so an edit the constructor
                // rejects does not stay on screen.
                Depth.SetSIValue(section.Depth);
                WidthValue.SetSIValue(section.Width);
                WebThickness.SetSIValue(section.WebThickness);
                FlangeThickness.SetSIValue(section.FlangeThickness);

                // Re-hook after the setting.
                Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                FlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // Raised after both a successful rebuild and a rollback, so listeners should re-read
            // Section in either case.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// All four dimension values share this handler, so editing any single one rebuilds the
        /// whole section.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
        #endregion
    }
}
