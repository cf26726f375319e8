/*
 * Lets a user edit a double welded channel through four length fields and a spacing value shared
 * by the double-section panels. The constructor fills display values from the model's SI values
 * and subscribes each one to Value_PropertiesChangedEvent, which calls UpdateSection.
 * UpdateSection replaces the section with one built from the current SI values, or restores every
 * field from the previous section when construction throws. It then raises PropertiesChangedEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for DoubleWeldedChannelUC.xaml
    /// </summary>
    public partial class DoubleWeldedChannelUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// Holds the last accepted section. It is a default instance without a model and serves as
        /// the source for the rollback in UpdateSection.
        /// </summary>
        private DoubleWeldedChannel section = new DoubleWeldedChannel();
        /// <summary>
        /// Points at the shared spacing context, so spacing edits here affect the same Spacing
        /// object the other double-section controls use.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing;

        public DoubleWeldedChannelUC(UnitService unitService, DoubleWeldedChannel? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // Each display value starts from the section's SI dimension, converted by the geometry
            // converter.
            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            tw = _unitService.GeometryConverter.CreateValueWithUnit(section.tw);
            tf = _unitService.GeometryConverter.CreateValueWithUnit(section.tf);

            _doubleSectionSpacing = DoubleSectionSpacingContext.Current;

            // The shared spacing is created from this model only if no control has set it yet.
            // Otherwise this model's Spacing is not used here.
            if (_doubleSectionSpacing.Spacing == null)
            {
                _doubleSectionSpacing.Spacing = _unitService.GeometryConverter.CreateValueWithUnit(section.Spacing);
            }

            // Every field, plus the shared spacing, triggers a rebuild of the complete section
            // when it changes.
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // The shared spacing is followed only while the panel is loaded.
            _doubleSectionSpacing.FollowWhileLoaded(this, Value_PropertiesChangedEvent, UpdateSection);


            InitializeComponent();
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        public ISection Section
        {
            get
            {
                return section;
            }
            set
            {
                // Only a DoubleWeldedChannel is stored. Any other section type throws
                // ArgumentException naming its Type.
                if (value is DoubleWeldedChannel section)
                {
                    this.section = section;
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
        public string GeometryUnit { get => _unitService.GeometryConverter.DisplayUnit; }
        /// <summary>
        /// Creates a new section with an empty name from all current SI values, including the
        /// shared spacing, and stores it through the Section setter.
        /// </summary>
        private void UpdateSection()
        {
            try
            {
                Section = new DoubleWeldedChannel(
                    h: h.GetSIValue(),
                    b: b.GetSIValue(),
                    tw: tw.GetSIValue(),
                    tf: tf.GetSIValue(),
                    spacing: _doubleSectionSpacing.Spacing.GetSIValue(),
            name: "");
            }
            catch
            {
                // Handles any exception from the constructor. Unhooking first prevents the
                // restores below from calling back into UpdateSection if SetSIValue raises
                // PropertiesChangedEvent.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Restores the last accepted values. For example, if tf was 0.01 in SI and the new
                // tf made construction throw, the field goes back to 0.01.
                h.SetSIValue(section.h);
                b.SetSIValue(section.b);
                tw.SetSIValue(section.tw);
                tf.SetSIValue(section.tf);
                _doubleSectionSpacing.Spacing.SetSIValue(section.Spacing);

                // Reattach only after all values are restored.
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Raised after success or rollback, so listeners re-read Section either way.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Rebuilds on every change, whatever field sent it.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }


    }
}
