/*
 * Keeps a ColdFormedAngle model in step with four length fields that the user edits in the
 * geometry display unit. Each field starts from the model's SI value. Any change to a field
 * rebuilds the whole model from all four SI values. If the constructor throws, the fields are
 * reset to the last model that was accepted, and in both cases PropertiesChangedEvent tells the
 * owner to read Section again.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for ColdFormedAngleUC.xaml
    /// </summary>
    public partial class ColdFormedAngleUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Holds the last accepted model; it starts as a default ColdFormedAngle and is replaced by
        /// the constructor argument when one is given.
        /// </summary>
        private ColdFormedAngle section = new();
        public ISection Section
        {
            get { return section; }
            set
            {
                // Only a ColdFormedAngle is accepted; any other ISection throws, so section always
                // keeps this control's type.
                if (value is ColdFormedAngle _section)
                {
                    section = _section;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
                }
            }
        }


        public bool IsGeometryValid => section.IsGeometryValid;


        public ValueWithUnit<Lenght> Depth { get; }

        public ValueWithUnit<Lenght> WidthValue { get; }

        public ValueWithUnit<Lenght> Thickness { get; }

        public ValueWithUnit<Lenght> InnerCornerRadius { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;


        public ColdFormedAngleUC(UnitService unitService, ColdFormedAngle? model = null)
        {
            _unitService = unitService;

            if (model is not null)
            {
                section = model;
            }

            // The fields are built from the model before InitializeComponent runs, so they already
            // hold values when the markup loads.
            Depth = _unitService.GeometryConverter.CreateValueWithUnit(section.Depth);
            WidthValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Width);
            Thickness = _unitService.GeometryConverter.CreateValueWithUnit(section.Thickness);
            InnerCornerRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.InnerCornerRadius);


            Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            Thickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            InnerCornerRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                // The values are read in SI units; if this constructor throws, section keeps its
                // previous model.
                Section = new ColdFormedAngle(Depth.GetSIValue(), WidthValue.GetSIValue(), Thickness.GetSIValue(), InnerCornerRadius.GetSIValue());
            }
            catch
            {
                // Handlers are detached while the old values are written back, so a change event
                // from SetSIValue cannot call UpdateSection again.
                Depth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                Thickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                InnerCornerRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                Depth.SetSIValue(section.Depth);
                WidthValue.SetSIValue(section.Width);
                Thickness.SetSIValue(section.Thickness);
                InnerCornerRadius.SetSIValue(section.InnerCornerRadius);

                Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                Thickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                InnerCornerRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // Raised after both success and rollback, so listeners also learn of a rejected edit.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
