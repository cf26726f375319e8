/*
 * Lets a user edit a double tapered flange channel through seven length fields, a unitless slope
 * and a spacing value shared across double-section panels. The constructor converts the model's SI
 * values into display values, using the geometry converter for lengths and the slope converter for
 * sf. It then routes every value's change event to UpdateSection. UpdateSection constructs a fresh
 * section from the SI values, or restores all fields from the previous section when construction
 * throws, and then raises PropertiesChangedEvent.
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
    /// Interaction logic for DoubleTaperedFlangeChannelUC.xaml
    /// </summary>
    public partial class DoubleTaperedFlangeChannelUC : UserControl, IParametricSections
    {
        /// <summary>
        /// Provides both converters: GeometryConverter for the length fields and SlopeConverter for
        /// sf, along with their display units.
        /// </summary>
        private readonly UnitService _unitService;
        /// <summary>
        /// Holds the current accepted section. It is replaced only by a successful rebuild or by a
        /// model passed to the constructor, and the rollback reads its values.
        /// </summary>
        private DoubleTaperedFlangeChannel section = new DoubleTaperedFlangeChannel();
        /// <summary>
        /// Refers to the shared spacing context, so the Spacing edited here is the same object the
        /// other double-section controls use.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing;

        public DoubleTaperedFlangeChannelUC(UnitService unitService, DoubleTaperedFlangeChannel? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            h = _unitService.GeometryConverter.CreateValueWithUnit(section.h);
            b = _unitService.GeometryConverter.CreateValueWithUnit(section.b);
            tw = _unitService.GeometryConverter.CreateValueWithUnit(section.tw);
            tf = _unitService.GeometryConverter.CreateValueWithUnit(section.tf);
            r1 = _unitService.GeometryConverter.CreateValueWithUnit(section.r1);
            r2 = _unitService.GeometryConverter.CreateValueWithUnit(section.r2);
            b1 = _unitService.GeometryConverter.CreateValueWithUnit(section.b1);
            // sf is a unitless Number handled by SlopeConverter, while every other field is a
            // length handled by GeometryConverter.
            sf = _unitService.SlopeConverter.CreateValueWithUnit(section.sf);
            _doubleSectionSpacing = DoubleSectionSpacingContext.Current;

            // The spacing is seeded from this model only if no earlier control has created it.
            // Otherwise this model's Spacing is not used at construction.
            if (_doubleSectionSpacing.Spacing == null)
            {
                _doubleSectionSpacing.Spacing = _unitService.GeometryConverter.CreateValueWithUnit(section.Spacing);
            }

            // All nine values, the shared spacing included, feed the same handler, so any edit
            // rebuilds the section.
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            sf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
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
                // A section of any other type throws ArgumentException built from its Type, and
                // the stored section is left unchanged.
                if (value is DoubleTaperedFlangeChannel section)
                {
                    this.section = section;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {this.GetType()}");
                }
            }
        }
        /// <summary>
        /// Forwards the stored section's own validity flag. After a failed rebuild this is the flag
        /// of the previous section, because that object is kept.
        /// </summary>
        public bool IsGeometryValid { get => section.IsGeometryValid; }
        public ValueWithUnit<Lenght> h { get; }
        public ValueWithUnit<Lenght> b { get; }
        public ValueWithUnit<Lenght> tw { get; }
        public ValueWithUnit<Lenght> tf { get; }
        public ValueWithUnit<Lenght> r1 { get; }
        public ValueWithUnit<Lenght> r2 { get; }
        public ValueWithUnit<Lenght> b1 { get; }
        public ValueWithUnit<Number> sf { get; }

        public string GeometryUnit { get => _unitService.GeometryConverter.DisplayUnit; }
        /// <summary>
        /// Gives the display label for sf, read from the slope converter on each access.
        /// </summary>
        public string SlopeUnit { get => _unitService.SlopeConverter.DisplayUnit; }
        /// <summary>
        /// Passes every field's SI value, including b1, sf and the shared spacing, to the section
        /// constructor, and stores the result with an empty name.
        /// </summary>
        private void UpdateSection()
        {
            try
            {
                Section = new DoubleTaperedFlangeChannel(
                    h: h.GetSIValue(),
                    b: b.GetSIValue(),
                    tw: tw.GetSIValue(),
                    tf: tf.GetSIValue(),
                    r1: r1.GetSIValue(),
                    r2: r2.GetSIValue(),
                    b1: b1.GetSIValue(),
                    sf: sf.GetSIValue(),
                    spacing: _doubleSectionSpacing.Spacing.GetSIValue(),
            name: "");
            }
            catch
            {
                // Reached on any exception. Handlers are detached so that writing the old values
                // back cannot loop into UpdateSection through PropertiesChangedEvent.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                sf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Each field gets back the SI value of the last accepted section. For example, a
                // slope sf that made construction throw is replaced by the previous section's sf.
                h.SetSIValue(section.h);
                b.SetSIValue(section.b);
                tw.SetSIValue(section.tw);
                tf.SetSIValue(section.tf);
                r1.SetSIValue(section.r1);
                r2.SetSIValue(section.r2);
                b1.SetSIValue(section.b1);
                sf.SetSIValue(section.sf);
                _doubleSectionSpacing.Spacing.SetSIValue(section.Spacing);

                // Handlers come back only after all nine values are restored, so the next user
                // edit rebuilds the section again.
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                sf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Fires whether the rebuild succeeded or was rolled back, so listeners always see the
            // outcome through Section.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Ignores which value changed and always rebuilds the whole section.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }

        
    }
}
