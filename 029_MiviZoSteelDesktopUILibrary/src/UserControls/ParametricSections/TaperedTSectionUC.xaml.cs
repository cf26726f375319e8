/*
 * Edits a tapered T section through nine unit-aware values: seven lengths go through the geometry
 * converter and the two slopes through the slope converter. A change to any value runs
 * UpdateSection, which builds a new TaperedTSection from the SI values of all nine. If building it
 * throws, the editors are set back to the last accepted section while their handlers are detached.
 * Either way PropertiesChangedEvent is raised afterwards, and Section returns whichever section is
 * currently held.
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
    /// Interaction logic for TaperedTSectionUC.xaml
    /// </summary>
    public partial class TaperedTSectionUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Raised at the end of every UpdateSection call, whether the new values were accepted or
        /// rolled back.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;
        private readonly UnitService _unitService;

        /// <summary>
        /// Last accepted section. It starts as a default TaperedTSection and is replaced as a whole
        /// on each successful edit; it is not changed in place.
        /// </summary>
        TaperedTSection section = new TaperedTSection();

        /// <summary>
        /// A null model keeps the default section. A given model is only held until the first
        /// successful edit replaces the field with a new instance.
        /// </summary>
        public TaperedTSectionUC(UnitService unitService, TaperedTSection model = null)
        {
            _unitService = unitService;
            if (model != null)
                section = model;

            // Each editor is created from the SI value in the section, so the displayed numbers
            // start equal to the model.
            Depth = _unitService.GeometryConverter.CreateValueWithUnit(section.Depth);
            WidthValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Width);
            WebThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.WebThickness);
            FlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.FlangeThickness);
            RootFilletRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.RootFilletRadius);
            FlangeToeRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.FlangeToeRadius);
            WebToeRadius = _unitService.GeometryConverter.CreateValueWithUnit(section.WebToeRadius);
            // The slopes use SlopeConverter, not GeometryConverter, so they are shown in SlopeUnit
            // rather than GeometryUnit.
            FlangeSlope = _unitService.SlopeConverter.CreateValueWithUnit(section.FlangeSlope);
            WebSlope = _unitService.SlopeConverter.CreateValueWithUnit(section.WebSlope);

            // The same handler is attached to all nine values, so an edit to any one of them
            // rebuilds the whole section.
            Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            FlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            RootFilletRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            FlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WebToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            FlangeSlope.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WebSlope.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            // The value properties are get-only and are already filled in when the XAML is loaded
            // here.
            InitializeComponent();
        }

        public ISection Section
        {
            get { return section; }
            set
            {
                // A non-matching type is rejected with an ArgumentException; UpdateSection always
                // passes a TaperedTSection.
                if (value is TaperedTSection ts)
                    section = ts;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
            }
        }

        public GarveZa.Library.ValueWithUnit<Lenght> Depth { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> WidthValue { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> WebThickness { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> FlangeThickness { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> RootFilletRadius { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> FlangeToeRadius { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> WebToeRadius { get; }
        public GarveZa.Library.ValueWithUnit<Number> FlangeSlope { get; }
        public GarveZa.Library.ValueWithUnit<Number> WebSlope { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
        public string SlopeUnit => _unitService.SlopeConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // The arguments keep the order Depth, Width, WebThickness, FlangeThickness,
                // RootFilletRadius, FlangeToeRadius, WebToeRadius, FlangeSlope, WebSlope. Any
                // exception here, from a value or from the constructor, leads to the rollback
                // below.
                Section = new TaperedTSection(Depth.GetSIValue(), WidthValue.GetSIValue(), WebThickness.GetSIValue(), FlangeThickness.GetSIValue(), RootFilletRadius.GetSIValue(), FlangeToeRadius.GetSIValue(), WebToeRadius.GetSIValue(), FlangeSlope.GetSIValue(), WebSlope.GetSIValue());
            }
            catch
            {
                // The handlers are detached so that change events raised by the resets below
                // cannot call UpdateSection again.
                Depth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                FlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                RootFilletRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                FlangeToeRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WebToeRadius.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                FlangeSlope.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WebSlope.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Each editor is reset to the previous section, so the screen and the model stay
                // equal after a rejected input.
                Depth.SetSIValue(section.Depth);
                WidthValue.SetSIValue(section.Width);
                WebThickness.SetSIValue(section.WebThickness);
                FlangeThickness.SetSIValue(section.FlangeThickness);
                RootFilletRadius.SetSIValue(section.RootFilletRadius);
                FlangeToeRadius.SetSIValue(section.FlangeToeRadius);
                WebToeRadius.SetSIValue(section.WebToeRadius);
                FlangeSlope.SetSIValue(section.FlangeSlope);
                WebSlope.SetSIValue(section.WebSlope);

                // The handlers are attached again so that later edits are tracked as before.
                Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WebThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                FlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                RootFilletRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                FlangeToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WebToeRadius.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                FlangeSlope.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WebSlope.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // Listeners are notified even after a rollback, so they can re-read the reset values.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// All nine editors share this handler, so the sender is not used.
        /// </summary>
        private void Value_PropertiesChangedEvent(object sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
