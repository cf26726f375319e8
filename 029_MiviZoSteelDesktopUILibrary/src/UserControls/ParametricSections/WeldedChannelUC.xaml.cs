/*
 * Edits a welded channel through the four lengths h, b, tw and tf, each converted by the geometry
 * converter. A change to any of them rebuilds the section through UpdateSection from their SI
 * values. When the constructor throws, the values are set back to the last accepted section while
 * their handlers are detached. PropertiesChangedEvent is then raised whether or not the edit was
 * kept.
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
    /// Interaction logic for WeldedChannelUC.xaml
    /// </summary>
    public partial class WeldedChannelUC : UserControl, IParametricSections
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;
        private readonly UnitService _unitService;
        /// <summary>
        /// Last accepted channel. It is swapped for a new instance on each successful edit.
        /// </summary>
        WeldedChannel section = new WeldedChannel();

        public WeldedChannelUC(UnitService unitService, WeldedChannel model = null)
        {
            _unitService = unitService;
            if (model != null)
                section = model;

            // The editors are filled from the held section, or from the default one when no model
            // is given.
            this.h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            this.b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            this.tw = _unitService.GeometryConverter.CreateValueWithUnit(section.tw);
            this.tf = _unitService.GeometryConverter.CreateValueWithUnit(section.tf);

            this.h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            this.b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            this.tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            this.tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        public ISection Section
        {
            get { return section; }
            set
            {
                // Any section type other than WeldedChannel causes an ArgumentException.
                if (value is WeldedChannel ts)
                    section = ts;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
            }
        }


        public GarveZa.Library.ValueWithUnit<Lenght> h { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> b { get; }
        public GarveZa.Library.ValueWithUnit<Lenght> tw { get; }

        public GarveZa.Library.ValueWithUnit<Lenght> tf { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // The order is h, b, tw, tf. If this throws, the held section is left unchanged.
                Section = new WeldedChannel(h.GetSIValue(), b.GetSIValue(), tw.GetSIValue(), tf.GetSIValue());
            }
            catch
            {
                // Detached so that the resets below do not re-enter UpdateSection.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Writes the previous SI values back, so the editors match the held section again.
                h.SetSIValue(section.h);
                b.SetSIValue(section.b);
                tw.SetSIValue(section.tw);
                tf.SetSIValue(section.tf);

                // Attached again after the reset, so that later edits rebuild the section.
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // Notifies listeners after both success and rollback.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
