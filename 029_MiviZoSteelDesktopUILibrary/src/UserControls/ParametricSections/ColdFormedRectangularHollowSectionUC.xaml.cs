/*
 * Edits a cold-formed rectangular hollow section through four unit-aware length fields, h, width,
 * t and ri, and rebuilds the section model from them on each change. Every field change runs
 * UpdateSection, which builds a new section from the SI values; if that constructor throws, the
 * fields are silently set back to the last accepted section. Width can be tied to h: while tied, b
 * hands out h itself, so the width box and the model both use the height. Listeners get
 * PropertiesChangedEvent after every rebuild attempt, accepted or reverted.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library.Units;
using System;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for ColdFormedRectangularHollowSectionUC.xaml
    /// </summary>
    public partial class ColdFormedRectangularHollowSectionUC : UserControl, IParametricSections
    {
        private bool _bEnabled;
        /// <summary>
        /// Starts as a default section and is replaced by the constructor's model when one is
        /// given; it holds the last accepted state, which reverts read from.
        /// </summary>
        private ColdFormedRectangularHollowSection section = new();
        public ColdFormedRectangularHollowSectionUC(UnitService unitService, ColdFormedRectangularHollowSection model = null)
        {
            _unitService = unitService;
            if (model != null)
                section = model;

            // Width starts untied only when the model's width differs from its height, so a model
            // with equal sides opens with width tied to h.
            _bEnabled = section.b != section.h;

            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            _b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);
            ri = _unitService.GeometryConverter.CreateValueWithUnit(section.ri);

            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            _b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;


            // Refreshes the width box whenever h or _b changes, including the silent reverts in
            // UpdateSection, which raise no other refresh. The box shows h while width is tied.
            _b.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;
            h.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;
            // Named XAML elements such as bControl exist only after this call, and both bEnabled
            // and Enabled_PropertiesChangedEvent use bControl.
            InitializeComponent();
        }
        private readonly UnitService _unitService;

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public ISection Section
        {
            get { return section; }
            set
            {
                if (value is ColdFormedRectangularHollowSection s)
                    section = s;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
            }
        }

        public GarveZa.Library.ValueWithUnit<Lenght> h { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> b
        {
            // While tied, this returns the h object itself, so an edit made through b changes h.
            get => _bEnabled ? _b : h;
        }

        private GarveZa.Library.ValueWithUnit<Lenght> _b;

        public bool bEnabled
        {
            get => _bEnabled;
            // The copy runs after the flag changes. On untying, b is _b, so _b starts equal to h:
            // with h at 200 mm and a stale _b of 100 mm, width becomes 200 mm. On tying, b is h
            // and the copy does nothing. The box is then refreshed and the model rebuilt.
            set { _bEnabled = value; b.Value = h.Value; bControl.GetBindingExpression(ZenraTor.WPF.Library.UserControls.DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget(); UpdateSection(); }
        }

        public GarveZa.Library.ValueWithUnit<Lenght> t { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> ri { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // b.GetSIValue() reads h while width is tied, so a tied section is built with
                // equal sides.
                Section = new ColdFormedRectangularHollowSection(h.GetSIValue(), b.GetSIValue(), t.GetSIValue(), ri.GetSIValue());
            }
            catch
            {
                // The change handler is detached during the restore so the SetSIValue calls do not
                // re-enter UpdateSection; Enabled_PropertiesChangedEvent stays attached and
                // refreshes the width box.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                h.SetSIValue(section.h);
                _b.SetSIValue(section.b);
                t.SetSIValue(section.t);
                ri.SetSIValue(section.ri);
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                _b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Raised after a revert as well, by which point the fields hold the restored values.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
        private void Enabled_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            bControl.GetBindingExpression(ZenraTor.WPF.Library.UserControls.DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
        }
    }
}
