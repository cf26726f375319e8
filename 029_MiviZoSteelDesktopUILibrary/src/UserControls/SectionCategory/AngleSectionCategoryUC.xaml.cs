/*
 * A WPF control for choosing an angle cross-section type: hot rolled (unequal or equal leg), cold
 * formed or welded, and the double-angle form of the hot-rolled and welded kinds. TypeOptionList
 * gives the shared base section control every option, and the radio buttons then narrow its type
 * filter. The UseDouble toggle flips UseDoubleSections, and GetTypeOrDoubleType turns each single
 * type into its double form or back, so the filter follows the toggle. UpdateDoubleSectionCanvas
 * draws a double-section preview only while the double-section dock is visible.
 * SetUpDefaultSections builds the default Spacing from _unitService, so that service must be in
 * place before it runs.
 */
using MiviZo.Steel.Library.Models.Sections;
using ZenraTor.WPF.Library.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    /// <summary>
    /// Interaction logic for AngleSectionCategoryUC.xaml
    /// </summary>
    public partial class AngleSectionCategoryUC : SharedSectionCategoryUserControl
    {
        /// <summary>
        /// The single-section options. Every lookup below compares a Type against these fields with
        /// ==, so a type not listed here matches none of the branches.
        /// </summary>
        private static readonly Type _hotRolleAngleTypeOption = typeof(HotRolledAngle);
        private static readonly Type _coldFormedTypeOption = typeof(ColdFormedAngle);
        private static readonly Type _weldedTypeOption = typeof(WeldedAngle);

        private static readonly Type _hotRolleEqualLegTypeOption = typeof(HotRolledEqualLegAngle);

        /// <summary>
        /// The double-angle forms. GetTypeOrDoubleType maps the hot-rolled and welded single types
        /// onto these. Cold formed has no double form.
        /// </summary>
        private static readonly Type _doubleHotRolledAngleTypeOption = typeof(DoubleHotRolledAngle);
        private static readonly Type _doubleHotRolledEqualLegAngleTypeOption = typeof(DoubleHotRolledEqualLegAngle);
        private static readonly Type _doubleWeldedTypeOption = typeof(DoubleWeldedAngle);

        /// <summary>
        /// The two hot-rolled single types. They form the default filter and the group returned for
        /// either hot-rolled single type.
        /// </summary>
        private static readonly IEnumerable<Type> _hotRolleTypeOption = new[]{ _hotRolleAngleTypeOption, _hotRolleEqualLegTypeOption };

        private static readonly IEnumerable<Type> _doubleHotRolleTypeOption = new[] { _doubleHotRolledAngleTypeOption, _doubleHotRolledEqualLegAngleTypeOption };

        public AngleSectionCategoryUC()
        {
            InitializeComponent();
        }
        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;
        /// <summary>
        /// Each read builds a new array of all seven options, single and double.
        /// SetUpDefaultSections passes it to SetSections.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList => new[]
        {
            _hotRolleAngleTypeOption, _hotRolleEqualLegTypeOption, _coldFormedTypeOption, _weldedTypeOption, _doubleWeldedTypeOption,_doubleHotRolledAngleTypeOption,_doubleHotRolledEqualLegAngleTypeOption
        };

        /// <summary>
        /// Registers every option, then filters to the hot-rolled single types. Spacing is created
        /// from 0.05 only when it is null, so a value already present survives a repeat setup. The
        /// method then refreshes the preview and brings the spacing controls' visibility in line.
        /// </summary>
        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);
            SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
            if (Spacing == null)
            {
                Spacing = _unitService.GeometryConverter.CreateValueWithUnit(0.05);
            }

            UpdateDoubleSectionCanvas(_hotRolleAngleTypeOption);
            SpacingTextBoxWithUnit.Visibility = DoubleSectionsSpacingVisibility;
            SpacingTextBlock.Visibility = DoubleSectionsSpacingVisibility;

        }
        public override void SetUnitService(Services.UnitService unitService)
        {
            // The canvas receives the unit service before the base call.
            DoubleSectionCanvas.SetUnitService(unitService);
            base.SetUnitService(unitService);
        }
        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            // Once any radio button has been set, by this method or by
            // SetSelectedSectionTypeRadioButton, the default no longer overrides it.
            if (_IsSelectedSat)
                return;
            SetSelectedSectionTypeRadioButton(_hotRolleTypeOption.First());
        }

        public override void ChangeButtonOrientation(Orientation orientation)
        {
            BaseSectionUC.ChangeButtonOrientation(orientation);
            if (orientation == Orientation.Vertical)
                ButtomDock.Margin = _verticalButtomDockMargin;
            else
                ButtomDock.Margin = _defaultButtomDockMargin;
            ButtomDock.Orientation = orientation;
        }

        /// <summary>
        /// Returns the group a type belongs to. For example, HotRolledEqualLegAngle yields both
        /// hot-rolled single types, while DoubleWeldedAngle yields only itself. Any other type
        /// throws ArgumentException.
        /// </summary>
        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            if (_hotRolleAngleTypeOption == type || _hotRolleEqualLegTypeOption == type)
            {
                return _hotRolleTypeOption;
            }
            else if (_coldFormedTypeOption == type)
            {
                return new[] { _coldFormedTypeOption };
            }
            else if (_weldedTypeOption == type)
            {
                return new[] { _weldedTypeOption };
            }
            else if (_doubleWeldedTypeOption == type)
            {
                return new[] { _doubleWeldedTypeOption };
            }
            else if (_doubleHotRolledAngleTypeOption == type || _doubleHotRolledEqualLegAngleTypeOption == type)
            {
                return _doubleHotRolleTypeOption;
            }
            else
            {
                throw new ArgumentException("The provided type is not supported by this UserControl.", nameof(type));
            }
        }
        internal override void DisplayDoubleSectionOptions()
        {
            // The dock must be made visible first, because UpdateDoubleSectionCanvas returns at
            // once while the dock is not visible.
            DoubleSectionDock.Visibility = Visibility.Visible;
            UpdateDoubleSectionCanvas(_hotRolleAngleTypeOption);
            OnPropertyChanged(nameof(GeometryUnit));
            OnPropertyChanged(nameof(Spacing));
        }

        /// <summary>
        /// The preview always draws a double section. Welded types of either form draw
        /// DoubleWeldedAngle. All four hot-rolled types, equal-leg included, draw
        /// DoubleHotRolledAngle. Any other type, such as cold formed, hides the spacing inputs and
        /// the UseDouble button instead.
        /// </summary>
        protected override void UpdateDoubleSectionCanvas(Type type)
        {
            if (DoubleSectionDock.Visibility != Visibility.Visible)
                return;
            SpacingTextBoxWithUnit.Visibility = DoubleSectionsSpacingVisibility;
            SpacingTextBlock.Visibility = DoubleSectionsSpacingVisibility;
            UseDoubleButton.Visibility = Visibility.Visible;

            OnPropertyChanged(nameof(Spacing));
            if (type == _weldedTypeOption || type == _doubleWeldedTypeOption)
            {
                DoubleSectionCanvas.DrawSteelSection(new DoubleWeldedAngle());
            }
            else if (type == _hotRolleAngleTypeOption || type == _hotRolleEqualLegTypeOption || type == _doubleHotRolledAngleTypeOption || type == _doubleHotRolledEqualLegAngleTypeOption)
            {
                DoubleSectionCanvas.DrawSteelSection(new DoubleHotRolledAngle());

            }
            else
            {
                SpacingTextBoxWithUnit.Visibility = Visibility.Hidden;
                SpacingTextBlock.Visibility = Visibility.Hidden;
                UseDoubleButton.Visibility = Visibility.Hidden;
            }
        }
        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == HotRolledSectionRadioButton)
            {
                // Mapping through GetTypeOrDoubleType lets the toggle pick the type. With
                // UseDoubleSections true, this filter becomes DoubleHotRolledAngle and
                // DoubleHotRolledEqualLegAngle.
                SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption.Select(x => GetTypeOrDoubleType(x)));
                UpdateDoubleSectionCanvas(_doubleHotRolledAngleTypeOption);
            }
            else if (sender == ColdFormedSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(GetTypeOrDoubleType(_coldFormedTypeOption));
                UpdateDoubleSectionCanvas(_coldFormedTypeOption);
            }
            else if (sender == WeldedSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(GetTypeOrDoubleType(_weldedTypeOption));
                UpdateDoubleSectionCanvas(_doubleWeldedTypeOption);
            }
        }
        /// <summary>
        /// A type that matches no branch leaves the buttons as they are, but still marks a
        /// selection as made.
        /// </summary>
        protected override void SetSelectedSectionTypeRadioButton(Type sectionType)
        {
            if (_hotRolleAngleTypeOption == sectionType || _hotRolleEqualLegTypeOption == sectionType || _doubleHotRolledAngleTypeOption == sectionType || _doubleHotRolledEqualLegAngleTypeOption == sectionType)
            {
                HotRolledSectionRadioButton.IsChecked = true;
            }
            else if (_coldFormedTypeOption == sectionType)
            {
                ColdFormedSectionRadioButton.IsChecked = true;
            }
            else if (_weldedTypeOption == sectionType || _doubleWeldedTypeOption == sectionType)
            {
                WeldedSectionRadioButton.IsChecked = true;
            }
            _IsSelectedSat = true;
        }
        private void UseDoubleButton_Click(object sender, RoutedEventArgs e)
        {
            // Flipping the flag first matters, because GetTypeOrDoubleType reads it further down.
            UseDoubleSections = !UseDoubleSections;
            if (UseDoubleSections)
            {
                UseDoubleButton.Background = System.Windows.SystemColors.HighlightBrush;
                DoubleSectionCanvas.TheDrawing.Background = new SolidColorBrush(Color.FromRgb(188, 221, 238));
            }
            else
            {
                UseDoubleButton.Background = System.Windows.SystemColors.ControlLightBrush;
                DoubleSectionCanvas.TheDrawing.Background = Brushes.White;
            }
            // Re-maps the current selection to the new mode, for example HotRolledAngle becomes
            // DoubleHotRolledAngle when the toggle is turned on. If no selection exists, the
            // hot-rolled single types are used as they are.
            SharedBaseSectionUC.SetSectionTypeFilter(SharedBaseSectionUC.SelectedSectionTypes?.Select(x => GetTypeOrDoubleType(x)) ?? _hotRolleTypeOption);
            SpacingTextBoxWithUnit.Visibility = DoubleSectionsSpacingVisibility;
            SpacingTextBlock.Visibility = DoubleSectionsSpacingVisibility;
        }
        /// <summary>
        /// Works in both directions: a single or a double type maps to the form chosen by
        /// UseDoubleSections. Cold formed maps to itself in both modes.
        /// </summary>
        private Type GetTypeOrDoubleType(Type type)
        {
            if (type == _hotRolleAngleTypeOption || type == _doubleHotRolledAngleTypeOption)
            {
                if (UseDoubleSections)
                    return _doubleHotRolledAngleTypeOption;
                else
                    return _hotRolleAngleTypeOption;
            }
            else if (type == _hotRolleEqualLegTypeOption || type == _doubleHotRolledEqualLegAngleTypeOption)
            {
                if (UseDoubleSections)
                    return _doubleHotRolledEqualLegAngleTypeOption;
                else
                    return _hotRolleEqualLegTypeOption;
            }
            else if (type == _coldFormedTypeOption)
            {
                return _coldFormedTypeOption;
            }
            else if (type == _weldedTypeOption || type == _doubleWeldedTypeOption)
            {
                if (UseDoubleSections)
                    return _doubleWeldedTypeOption;
                else
                    return _weldedTypeOption;
            }
            else
            {
                // Unlike GetRelevantTypeOptionList, an unsupported type here raises
                // NotImplementedException.
                throw new NotImplementedException("Type not implemented:" + type.FullName);
            }
        }
    }
}
