/*
 * Lets a user edit a double welded angle through depth, width, two flange thicknesses and a
 * spacing value shared between double-section panels. The constructor turns the model's SI values
 * into display values and sends every change to UpdateSection through
 * Value_PropertiesChangedEvent. UpdateSection builds a new section from the SI values, and if
 * construction throws, it writes the last accepted values back into every field. It then raises
 * PropertiesChangedEvent in both cases.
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
    /// Interaction logic for DoubleWeldedAngleUC.xaml
    /// </summary>
    public partial class DoubleWeldedAngleUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;
        /// <summary>
        /// Holds the last successfully built section. A default instance is used when no model is
        /// passed, and the rollback in UpdateSection copies values from it.
        /// </summary>
        private DoubleWeldedAngle section = new DoubleWeldedAngle();
        /// <summary>
        /// Gives access to the spacing shared through DoubleSectionSpacingContext.Current rather
        /// than a per-control value.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing;

        public DoubleWeldedAngleUC(UnitService unitService, DoubleWeldedAngle? model = null)
        {
            _unitService = unitService;
            if (model != null)
            {
                section = model;
            }

            Depth = _unitService.GeometryConverter.CreateValueWithUnit(section.Depth);
            // WidthValue carries the section's Width. UpdateSection passes it as width, and the
            // rollback reads section.Width.
            WidthValue = _unitService.GeometryConverter.CreateValueWithUnit(section.Width);
            VerticalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.VerticalFlangeThickness);
            HoizontalFlangeThickness = _unitService.GeometryConverter.CreateValueWithUnit(section.HoizontalFlangeThickness);
            _doubleSectionSpacing = DoubleSectionSpacingContext.Current;

            // Only the first control to find Spacing unset seeds it from its own model. Later
            // controls keep the existing shared value.
            if (_doubleSectionSpacing.Spacing == null)
            {
                _doubleSectionSpacing.Spacing = _unitService.GeometryConverter.CreateValueWithUnit(section.Spacing);
            }

            // Each of the five values, including the shared spacing, triggers a full rebuild when
            // it changes.
            Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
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
                // A section of another type causes an ArgumentException that reports its Type, and
                // the current section is kept.
                if (value is DoubleWeldedAngle section)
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
        /// Reports the stored section's validity. After a failed rebuild this still describes the
        /// previous section.
        /// </summary>
        public bool IsGeometryValid { get => section.IsGeometryValid; }
        public ValueWithUnit<Lenght> Depth { get; }
        public ValueWithUnit<Lenght> WidthValue { get; }
        public ValueWithUnit<Lenght> VerticalFlangeThickness { get; }
        public ValueWithUnit<Lenght> HoizontalFlangeThickness { get; }
        public string GeometryUnit { get => _unitService.GeometryConverter.DisplayUnit; }
        /// <summary>
        /// Constructs a new double welded angle with an empty name from the current SI values and
        /// stores it through the Section setter.
        /// </summary>
        private void UpdateSection()
        {
            try
            {
                Section = new DoubleWeldedAngle(
                    depth: Depth.GetSIValue(),
                    width: WidthValue.GetSIValue(),
                    verticalFlangeThickness: VerticalFlangeThickness.GetSIValue(),
                    hoizontalFlangeThickness: HoizontalFlangeThickness.GetSIValue(),
                    spacing: _doubleSectionSpacing.Spacing.GetSIValue(),
            name: "");
            }
            catch
            {
                // Catches any exception from the constructor. Detaching first stops the SetSIValue
                // calls from feeding back into UpdateSection if they raise PropertiesChangedEvent.
                Depth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                // Writes back the last accepted values. For example, if Depth was 0.2 in SI and
                // the new depth made construction throw, the field returns to 0.2.
                Depth.SetSIValue(section.Depth);
                WidthValue.SetSIValue(section.Width);
                VerticalFlangeThickness.SetSIValue(section.VerticalFlangeThickness);
                HoizontalFlangeThickness.SetSIValue(section.HoizontalFlangeThickness);
                // The restored spacing is written to the shared value, so other double-section
                // panels see the rollback too.
                _doubleSectionSpacing.Spacing.SetSIValue(section.Spacing);

                // Reattach only after all values are restored.
                Depth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                WidthValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                VerticalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                HoizontalFlangeThickness.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                _doubleSectionSpacing.Spacing.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Raised after both success and rollback, so listeners always re-read Section.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// The sender is not checked, so any field change rebuilds the whole section.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }


    }
}
