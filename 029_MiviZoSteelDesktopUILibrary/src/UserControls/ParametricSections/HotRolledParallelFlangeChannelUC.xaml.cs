/*
 * Exposes a hot-rolled parallel-flange channel for editing in WPF through six unit-aware lengths:
 * h, b, tw, tf, r1 and r2. These start from the model's SI fields, and each feeds one argument
 * when the section is rebuilt after an edit. A rejected rebuild puts every input back to the
 * stored channel while the change handlers are off. The control then signals
 * PropertiesChangedEvent so its owner can pick up the current Section.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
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
    /// Interaction logic for HotRolledParallelFlangeChannelUC.xaml
    /// </summary>
    public partial class HotRolledParallelFlangeChannelUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// This channel is the single source for Section and for rolling back the inputs. It is
        /// replaced only when a full rebuild succeeds or the setter is called directly.
        /// </summary>
        private MiviZo.Steel.Library.Models.Sections.HotRolledParallelFlangeChannel section = new MiviZo.Steel.Library.Models.Sections.HotRolledParallelFlangeChannel();

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        public MiviZo.Steel.Library.Models.Sections.ISection Section
        {
            get { return section; }
            set
            {
                // The type check restricts the control to HotRolledParallelFlangeChannel, and any
                // other ISection raises ArgumentException. A successful match replaces the stored
                // channel.
                if (value is MiviZo.Steel.Library.Models.Sections.HotRolledParallelFlangeChannel hotRolledParallelFlangeChannelValue)
                {
                    section = hotRolledParallelFlangeChannelValue;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }

        public ValueWithUnit<Lenght> h { get; }
        public ValueWithUnit<Lenght> b { get; }
        public ValueWithUnit<Lenght> tw { get; }
        public ValueWithUnit<Lenght> tf { get; }
        public ValueWithUnit<Lenght> r1 { get; }
        public ValueWithUnit<Lenght> r2 { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        public HotRolledParallelFlangeChannelUC(UnitService unitService, MiviZo.Steel.Library.Models.Sections.HotRolledParallelFlangeChannel? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // Each editable value wraps the like-named SI field of the channel in the display unit
            // given by GeometryUnit.
            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            tw = _unitService.GeometryConverter.CreateValueWithUnit(section.tw);
            tf = _unitService.GeometryConverter.CreateValueWithUnit(section.tf);
            r1 = _unitService.GeometryConverter.CreateValueWithUnit(section.r1);
            r2 = _unitService.GeometryConverter.CreateValueWithUnit(section.r2);

            // All six inputs are routed to one handler, so any single change rebuilds the whole
            // channel.
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            // InitializeComponent comes after the values are created so that XAML bindings resolve
            // to real objects.
            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                // The constructor receives h, b, tw, tf, r1, r2 in that order, each in SI. If it
                // throws, Section is not assigned and the catch block restores the inputs.
                Section = new MiviZo.Steel.Library.Models.Sections.HotRolledParallelFlangeChannel(h.GetSIValue(), b.GetSIValue(), tw.GetSIValue(), tf.GetSIValue(), r1.GetSIValue(), r2.GetSIValue(), "");
            }
            catch
            {
                // Removing the handlers first keeps the SetSIValue calls below from starting
                // another rebuild while the rollback is still running.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // The inputs are reset field by field from the unchanged channel, so the display
                // returns to the last geometry that was accepted.
                h.SetSIValue(section.h);
                b.SetSIValue(section.b);
                tw.SetSIValue(section.tw);
                tf.SetSIValue(section.tf);
                r1.SetSIValue(section.r1);
                r2.SetSIValue(section.r2);

                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // This event is raised on both the accepted path and the rollback path, once per edit.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
