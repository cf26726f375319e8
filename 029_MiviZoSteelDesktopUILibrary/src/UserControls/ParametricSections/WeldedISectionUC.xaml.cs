using ZenraTor.WPF.Library.Services;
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
    /// Interaction logic for WeldedISectionUC.xaml
    /// </summary>
    public partial class WeldedISectionUC : UserControl, IParametricSections
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;
        private readonly UnitService _unitService;
        WeldedISection section = new WeldedISection();
        /// <summary>
        /// Null when there is no taper. This field is the only store of the tapered state.
        /// </summary>
        TaperedWeldedISection _taperedSection;

        //Constructor for WeldedISection models
        public WeldedISectionUC(UnitService unitService, WeldedISection model = null)
        {
            _unitService = unitService;
            if (model != null)
                section = model;

            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            // h1 starts empty, so h1Enabled is false and no tapered section exists until one is
            // enabled.
            h1 = _unitService.GeometryConverter.CreateNullableValueWithUnit(null);
            b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            tw = _unitService.GeometryConverter.CreateValueWithUnit(section.tw);
            tf = _unitService.GeometryConverter.CreateValueWithUnit(section.tf);

            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // h has a second handler, attached after the first, which refreshes the h1 text once
            // the section has been rebuilt.
            h.PropertiesChangedEvent += H_PropertiesChangedEvent;
            h1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        //Constructor for TaperedWeldedISection models
        public WeldedISectionUC(UnitService unitService, TaperedWeldedISection model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                _taperedSection = model;
                // The plain section is built from the tapered model's start depth h0, so Section
                // and TaperedSection describe the same profile.
                section = new WeldedISection(model.h0, model.b, model.tw, model.tf);
            }

            // With a null model, these editors start at 0 and h1 starts empty.
            h = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.h0 ?? 0);
            h1 = _unitService.GeometryConverter.CreateNullableValueWithUnit(_taperedSection?.h1);
            b = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.b ?? 0);
            tw = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.tw ?? 0);
            tf = _unitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.tf ?? 0);

            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            h.PropertiesChangedEvent += H_PropertiesChangedEvent;
            h1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        public ISection Section
        {
            get { return section; }
            set
            {
                if (value is WeldedISection ts)
                    section = ts;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
            }
        }

        /// <summary>
        /// Accepts a TaperedWeldedISection or null; any other type causes an ArgumentException.
        /// </summary>
        public ITaperedSection TaperedSection
        {
            get { return _taperedSection; }
            set
            {
                if (value is TaperedWeldedISection ts)
                    _taperedSection = ts;
                else if (value == null)
                    _taperedSection = null;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
            }
        }


        public GarveZa.Library.ValueWithUnit<Lenght> h { get; }

        public GarveZa.Library.NullableValueWithUnit<Lenght> h1 { get; }

        /// <summary>
        /// While h1 is off, the box shows h, which reads as a constant depth. For example, with h
        /// at 400 and h1 empty, the box shows the text of h.
        /// </summary>
        public string h1DisplayValue
        {
            get
            {
                if (h1Enabled)
                    return h1.Value;
                else
                    return h.Value;
            }
            set
            {
                h1.Value = value;
            }
        }

        public bool h1Enabled
        {
            // There is no separate flag: the taper is on exactly when h1 holds an SI value.
            get => h1.GetSIValue().HasValue;
            set
            {
                // Turning the taper on copies h into h1, so it starts with no slope. For example,
                // h 0.4 gives h1 0.4. Turning it off clears h1.
                if (value)
                    h1.SetSIValue(h.GetSIValue());
                else
                    h1.SetSIValue(null);

                // Forces the h1 box to re-read h1DisplayValue, which has switched between h1 and
                // h.
                h1Control.GetBindingExpression(ZenraTor.WPF.Library.UserControls.DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();

                UpdateSection();
            }
        }

        public GarveZa.Library.ValueWithUnit<Lenght> b { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> tw { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> tf { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        /// <summary>
        /// Shows the h1 title and control; nothing in this class hides them again.
        /// </summary>
        public void DisplayTaperedOptions()
        {
            h1Title.Visibility = Visibility.Visible;
            h1Control.Visibility = Visibility.Visible;
        }

        private void UpdateSection()
        {
            try
            {
                // Section is set before the tapered build. If the tapered constructor throws, the
                // plain section has already taken the new values and the reset below writes those
                // back.
                Section = new WeldedISection(h.GetSIValue(), b.GetSIValue(), tw.GetSIValue(), tf.GetSIValue());

                if (h1Enabled)
                    TaperedSection = new TaperedWeldedISection(h.GetSIValue(), h1.GetSIValue() ?? h.GetSIValue(), b.GetSIValue(), tw.GetSIValue(), tf.GetSIValue());
                else
                    TaperedSection = null;
            }
            catch
            {
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                h.PropertiesChangedEvent -= H_PropertiesChangedEvent;
                h1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                h.SetSIValue(section.h);
                // Resets h1 to the held taper's EndDepth, or clears it when no taper is held.
                h1.SetSIValue(TaperedSection?.EndDepth);
                b.SetSIValue(section.b);
                tw.SetSIValue(section.tw);
                tf.SetSIValue(section.tf);

                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                h.PropertiesChangedEvent += H_PropertiesChangedEvent;
                h1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object sender, EventArgs e)
        {
            UpdateSection();
        }

        /// <summary>
        /// Runs after Value_PropertiesChangedEvent because it was attached second. It only
        /// refreshes the h1 text while that text mirrors h.
        /// </summary>
        private void H_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if(h1Enabled == false)
            {
                h1Control.GetBindingExpression(ZenraTor.WPF.Library.UserControls.DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
            }
        }
    }
}
