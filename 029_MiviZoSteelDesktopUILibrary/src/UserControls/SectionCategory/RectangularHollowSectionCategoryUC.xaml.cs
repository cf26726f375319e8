/*
 * Code-behind for a WPF user control that chooses among six hollow-section model types:
 * rectangular and square, each hot-rolled, cold-formed or welded. Each radio button stands for a
 * pair of types. The three static pairs group the rectangular and square type of one route, and
 * the base control is filtered by a whole pair. SetUpDefaultSections loads all six types and
 * filters to the hot-rolled pair, and clicks switch to another pair. GetRelevantTypeOptionList
 * returns the pair containing the given type, so a square type also yields its rectangular
 * partner.
 */
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.Library.Services;
using GarveZa.Library;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    public partial class RectangularHollowSectionCategoryUC : SharedSectionCategoryUserControl
    {
        /// <summary>
        /// These are the rectangular types; the square ones follow. Both sets feed the pairs below
        /// and are compared one by one in SetSelectedSectionTypeRadioButton.
        /// </summary>
        private static readonly Type _rHSHotRolleTypeOption = typeof(HotRolledRectangularHollowSection);
        private static readonly Type _rHSColdFormedTypeOption = typeof(ColdFormedRectangularHollowSection);
        private static readonly Type _rHSWeldedTypeOption = typeof(WeldedRectangularHollowSection);

        private static readonly Type _sHSHotRolleTypeOption = typeof(HotRolledSquareHollowSection);
        private static readonly Type _sHSColdFormedTypeOption = typeof(ColdFormedSquareHollowSection);
        private static readonly Type _sHSWeldedTypeOption = typeof(WeldedSquareHollowSection);

        /// <summary>
        /// Each pair puts the rectangular type first; SetDefaultSelectedSectionTypeRadioButton
        /// relies on this through First().
        /// </summary>
        private static readonly IEnumerable<Type> _hotRolleTypeOption = [_rHSHotRolleTypeOption, _sHSHotRolleTypeOption];
        private static readonly IEnumerable<Type> _coldFormedTypeOption = [_rHSColdFormedTypeOption, _sHSColdFormedTypeOption];
        private static readonly IEnumerable<Type> _weldedTypeOption = [_rHSWeldedTypeOption, _sHSWeldedTypeOption];

        public RectangularHollowSectionCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;

        /// <summary>
        /// This order differs from the pairs: all three rectangular types come first, then all
        /// three square ones.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList { get => 
                [_rHSHotRolleTypeOption, _rHSColdFormedTypeOption, _rHSWeldedTypeOption,
                 _sHSHotRolleTypeOption, _sHSColdFormedTypeOption, _sHSWeldedTypeOption]; }


        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);

            // The filter is a pair rather than a single type, so both hot-rolled types pass it.
            SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
        }

        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            if (_IsSelectedSat) return;

            // First() yields HotRolledRectangularHollowSection; the square member would check the
            // same hot-rolled button.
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

        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            // Contains searches each two-element pair, and the stored pair itself is returned. For
            // example, ColdFormedSquareHollowSection yields [ColdFormedRectangularHollowSection,
            // ColdFormedSquareHollowSection].
            if (_hotRolleTypeOption.Contains(type))
                return _hotRolleTypeOption;
            else if (_coldFormedTypeOption.Contains(type))
                return _coldFormedTypeOption;
            else if (_weldedTypeOption.Contains(type))
                return _weldedTypeOption;

            // Null or any type outside the six reaches this exception.
            throw new ArgumentException("The provided type is not supported by this UserControl.", nameof(type));
        }

        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Each button filters by its pair, so rectangular and square sections of one route are
            // never separated; an unknown sender changes nothing.
            if (sender == HotRolledSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
            }
            else if (sender == ColdFormedSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_coldFormedTypeOption);
            }
            else if (sender == WeldedSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_weldedTypeOption);
            }
        }

        protected override void SetSelectedSectionTypeRadioButton(Type sectionType)
        {
            // Six branches map onto three buttons: the route decides the button, whether the type
            // is rectangular or square.
            if (_rHSHotRolleTypeOption == sectionType)
                HotRolledSectionRadioButton.IsChecked = true;

            else if (_rHSColdFormedTypeOption == sectionType)
                ColdFormedSectionRadioButton.IsChecked = true;

            else if (_rHSWeldedTypeOption == sectionType)
                WeldedSectionRadioButton.IsChecked = true;

            else if (_sHSHotRolleTypeOption == sectionType)
                HotRolledSectionRadioButton.IsChecked = true;

            else if (_sHSColdFormedTypeOption == sectionType)
                ColdFormedSectionRadioButton.IsChecked = true;

            else if (_sHSWeldedTypeOption == sectionType)
                WeldedSectionRadioButton.IsChecked = true;

            // The flag is set even for an unmatched type, which blocks the default selection
            // afterwards.
            _IsSelectedSat = true;
        }
    }
}
