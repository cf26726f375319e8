/*
 * Lets a user edit a double hot-rolled parallel flange channel through six length fields and a
 * spacing value that is shared with the other double-section panels. The constructor wraps the
 * model's SI dimensions in unit-aware values. It hooks each value to Value_PropertiesChangedEvent,
 * which calls UpdateSection. UpdateSection rebuilds the whole section from the current SI values,
 * and if construction throws, it rolls every field back to the last accepted section. In both
 * cases it then raises PropertiesChangedEvent so listeners can read Section again.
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
    /// Interaction logic for DoubleHotRolledParallelFlangeChannelUC.xaml
    /// </summary>
    public partial class DoubleHotRolledParallelFlangeChannelUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Supplies the geometry converter that turns model SI values into display values.
        /// GeometryUnit also reads its DisplayUnit again on every access.
        /// </summary>
        private readonly UnitService _unitService;
        /// <summary>
        /// Holds the last section that was built without an exception. It is a default instance
        /// when the constructor gets no model, and the catch block in UpdateSection restores the
        /// fields from it.
        /// </summary>
        private DoubleHotRolledParallelFlangeChannel section = new DoubleHotRolledParallelFlangeChannel();
        /// <summary>
        /// Taken from DoubleSectionSpacingContext.Current, so its Spacing value is one object
        /// shared by every double-section control that uses that context.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing;

        public DoubleHotRolledParallelFlangeChannelUC(UnitService unitService, DoubleHotRolledParallelFlangeChannel? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            // Each field starts from the section's SI value. With a millimetre display unit, an h
            // of 0.1 in SI would be shown as 100.
            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            tw = _unitService.GeometryConverter.CreateValueWithUnit(section.tw);
            tf = _unitService.GeometryConverter.CreateValueWithUnit(section.tf);
            r1 = _unitService.GeometryConverter.CreateValueWithUnit(section.r1);
            r2 = _unitService.GeometryConverter.CreateValueWithUnit(section.r2);

            _doubleSectionSpacing = DoubleSectionSpacingContext.Current;

            // Spacing is created only when nothing has set it yet. The first panel seeds it from
            // its own model, and later panels reuse the existing value, so their own model's
            // Spacing is not read here.
            if (_doubleSectionSpacing.Spacing == null)
            {
                _doubleSectionSpacing.Spacing = _unitService.GeometryConverter.CreateValueWithUnit(section.Spacing);
            }

            // A change to any field, including the shared spacing, rebuilds the entire section
            // through Value_PropertiesChangedEvent.
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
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
                // Only this control's section type is accepted. Any other ISection throws
                // ArgumentException naming its Type, and the current section stays in place.
                if (value is DoubleHotRolledParallelFlangeChannel section)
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
        public ValueWithUnit<Lenght> r1 { get; }
        public ValueWithUnit<Lenght> r2 { get; }
        public string GeometryUnit { get => _unitService.GeometryConverter.DisplayUnit; }
        /// <summary>
        /// Builds a new section from all current SI values and stores it through the Section
        /// setter. The new section is given an empty name.
        /// </summary>
        private void UpdateSection()
        {
            try
            {
                Section = new DoubleHotRolledParallelFlangeChannel(
                    h: h.GetSIValue(),
                    b: b.GetSIValue(),
                    tw: tw.GetSIValue(),
                    tf: tf.GetSIValue(),
                    r1: r1.GetSIValue(),
                    r2: r2.GetSIValue(),
                    spacing: _doubleSectionSpacing.Spacing.GetSIValue(),
            name: "");
            }
            catch
            {
                // Any exception from the constructor lands here. Detaching first keeps the
                // SetSIValue calls below from re-entering UpdateSection if they raise
                // PropertiesChangedEvent.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Rolls the fields back to the last accepted section. For example, if h was 0.1
                // and the new input made construction throw, h is set back to 0.1 in SI.
                h.SetSIValue(section.h);
                b.SetSIValue(section.b);
                tw.SetSIValue(section.tw);
                tf.SetSIValue(section.tf);
                r1.SetSIValue(section.r1);
                r2.SetSIValue(section.r2);
                // Restoring the shared spacing also changes the value that the other
                // double-section panels see.
                _doubleSectionSpacing.Spacing.SetSIValue(section.Spacing);

                // Reattach only after all seven values are restored, so the next user edit triggers
                // a rebuild again.
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Raised after a successful rebuild and after a rollback alike. On failure, listeners
            // reading Section still get the previous section.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// The sender is ignored, so an edit to any single field triggers a full rebuild.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }


    }
}
