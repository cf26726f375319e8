/*
 * Provides an editor for a hot-rolled rectangular hollow section. Its width can either be tied to
 * the height or edited on its own. The flag _bEnabled picks which one: the b property returns the
 * private width value when the flag is set and h otherwise, so a tied width always builds with the
 * height. Any change to h, _b, t, ro or ri runs UpdateSection, which rebuilds the section or rolls
 * the values back if the constructor throws. Changes to h or _b also refresh the binding target of
 * the width text box.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for HotRolledRectangularHollowSectionUC.xaml
    /// </summary>
    public partial class HotRolledRectangularHollowSectionUC : UserControl, IParametricSections
    {
        private Steel.Library.Models.Sections.HotRolledRectangularHollowSection section = new Steel.Library.Models.Sections.HotRolledRectangularHollowSection();

        /// <summary>
        /// True when the width is edited separately; false when width is tied to h.
        /// </summary>
        private bool _bEnabled;
        /// <summary>
        /// Holds the separately edited width; it is used only while _bEnabled is true.
        /// </summary>
        private GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> _b;

        // Settings dependent fields
        private readonly UnitService _unitService;

        public HotRolledRectangularHollowSectionUC(UnitService unitService, Steel.Library.Models.Sections.HotRolledRectangularHollowSection model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // A model whose width equals its height starts tied. For example, h = 0.2 and b = 0.2
            // gives _bEnabled false, while b = 0.1 makes the width editable.
            _bEnabled = section.b != section.h;
            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            _b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            t = _unitService.GeometryConverter.CreateValueWithUnit(section.t);
            ro = _unitService.GeometryConverter.CreateValueWithUnit(section.ro);
            ri = _unitService.GeometryConverter.CreateValueWithUnit(section.ri);

            // _b is subscribed even while tied, so edits to it still rebuild the section, which
            // then reads width from h.
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            _b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            ro.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // Refreshes the width text box after any change to h or the width so its display
            // follows the value shown by b, which is h while width is tied.
            _b.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;
            h.PropertiesChangedEvent += Enabled_PropertiesChangedEvent;

            // Runs after the values exist because bControl, used by the binding refresh, comes
            // from the XAML.
            InitializeComponent();
        }

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public Steel.Library.Models.Sections.ISection Section
        {
            get => section;
            set
            {
                if (value is Steel.Library.Models.Sections.HotRolledRectangularHollowSection model)
                {
                    section = model;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> h { get; }
        /// <summary>
        /// Resolves the width on each read, so code built on b follows the tie without extra state.
        /// </summary>
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> b
        {
            get
            {
                if (_bEnabled)
                {
                    return _b;
                }
                else
                {
                    return h;
                }
            }
        }
        /// <summary>
        /// Switching the flag changes what b returns before the copy below. Enabling copies the
        /// height into _b as a starting width; disabling makes b return h, so the copy assigns h to
        /// itself. For example, enabling with h at 0.2 sets _b to 0.2.
        /// </summary>
        public bool bEnabled
        {
            get => _bEnabled;
            set
            {
                _bEnabled = value;
                b.Value = h.Value;
                // Pushes the current width value to the width text box. Without this it would keep
                // showing the value from before the switch.
                BindingExpression bindingExpression = bControl.GetBindingExpression(ZenraTor.WPF.Library.UserControls.DeactivatableTextBoxWithUnit.ValueTextProperty);
                bindingExpression.UpdateTarget();
                UpdateSection();
            }
        }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> t { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> ro { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> ri { get; }
        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // While tied, b.GetSIValue() reads h, so the section is built with equal height
                // and width.
                Section = new Steel.Library.Models.Sections.HotRolledRectangularHollowSection(h.GetSIValue(), b.GetSIValue(), t.GetSIValue(), ro.GetSIValue(), ri.GetSIValue(), "");
            }
            catch
            {
                // On a rejected section, handlers are removed so restoring values does not
                // re-enter UpdateSection. Enabled_PropertiesChangedEvent stays attached, so the
                // width box still refreshes during the reset.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                ro.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                // Every value is reset from the last accepted section, including _b, even while
                // the width is tied.
                h.SetSIValue(section.h);
                _b.SetSIValue(section.b);
                t.SetSIValue(section.t);
                ro.SetSIValue(section.ro);
                ri.SetSIValue(section.ri);
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                _b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                ro.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
        /// <summary>
        /// Only refreshes the width box display and does not rebuild the section.
        /// </summary>
        private void Enabled_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            BindingExpression bindingExpression = bControl.GetBindingExpression(ZenraTor.WPF.Library.UserControls.DeactivatableTextBoxWithUnit.ValueTextProperty);
            bindingExpression.UpdateTarget();
        }
    }
}
