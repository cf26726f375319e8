/*
 * Edits a welded angle through four length values: Depth, WidthValue and the two flange
 * thicknesses, each converted by the geometry converter. A change to any of them runs
 * UpdateSection, which builds a new WeldedAngle from their SI values. If that throws, the editors
 * are reset to the previous section with their handlers detached. PropertiesChangedEvent is raised
 * in both cases.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for WeldedAngleUC.xaml
    /// </summary>
    public partial class WeldedAngleUC : UserControl, IParametricSections
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;
        private readonly UnitService _unitService;
        /// <summary>
        /// Holds the last accepted angle; a null constructor model leaves the default instance
        /// here.
        /// </summary>
        WeldedAngle section = new WeldedAngle();

        /// <summary>
        /// Every editor starts from the SI value of the held section, and InitializeComponent runs
        /// only after all four exist.
        /// </summary>
        public WeldedAngleUC(UnitService unitService, WeldedAngle model = null)
        {
            _unitService = unitService;
            if (model != null)
                section = model;

            Depth = _unitService.GeometryConverter.CreateValueWithUnit(section.Depth);
            WidthValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Width);
            VerticalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.VerticalFlangeThickness);
            HoizontalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.HoizontalFlangeThickness);

            Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        public ISection Section
        {
            get { return section; }
            set
            {
                // Rejects any type other than WeldedAngle with an ArgumentException.
                if (value is WeldedAngle ts)
                    section = ts;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
            }
        }

        /// <summary>
        /// Reports the validity of the last accepted section, not of values that were rejected.
        /// </summary>
        public bool IsGeometryValid => section.IsGeometryValid;

        public GarveZa.Library.ValueWithUnit<Lenght> Depth { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> WidthValue { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> VerticalFlangeThickness { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> HoizontalFlangeThickness { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // The order is depth, width, vertical flange thickness, horizontal flange
                // thickness. The held section only changes if this constructor returns.
                Section = new WeldedAngle(Depth.GetSIValue(), WidthValue.GetSIValue(), VerticalFlangeThickness.GetSIValue(), HoizontalFlangeThickness.GetSIValue());
            }
            catch
            {
                // Detaching first keeps the resets below from calling UpdateSection again through
                // the change handler.
                Depth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // A rejected edit is undone by writing back the SI values of the previous section.
                Depth.SetSIValue(section.Depth);
                WidthValue.SetSIValue(section.Width);
                VerticalFlangeThickness.SetSIValue(section.VerticalFlangeThickness);
                HoizontalFlangeThickness.SetSIValue(section.HoizontalFlangeThickness);

                // Reattaching restores the normal edit path for later changes.
                Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // Raised after both success and rollback.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by all four values, so any edit rebuilds the whole angle.
        /// </summary>
        private void Value_PropertiesChangedEvent(object sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
