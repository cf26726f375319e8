/*
 * Code-behind for a WPF user control with the single section model type RoundBar. It goes through
 * the same setup, filtering and selection calls as the other section category controls. With only
 * one option, the click handler does nothing, and selecting a type only sets the inherited flag.
 */
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    public partial class RoundBarSectionCategoryUC : SharedSectionCategoryUserControl
    {
        private static readonly Type _hotRolleTypeOption = typeof(RoundBar);

        public RoundBarSectionCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;

        /// <summary>
        /// This list always has exactly one element.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList { get => [_hotRolleTypeOption]; }


        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);

            // The filter is the same single type just loaded.
            SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
        }

        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            if (_IsSelectedSat) return;

            // The call only sets the flag, because no button is checked for any type.
            SetSelectedSectionTypeRadioButton(_hotRolleTypeOption);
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
            // Only RoundBar is accepted; null or any other type throws.
            if (_hotRolleTypeOption == type)
                return [_hotRolleTypeOption];

            throw new ArgumentException("The provided type is not supported by this UserControl.", nameof(type));
        }

        /// <summary>
        /// The body is empty, so the filter stays as SetUpDefaultSections left it.
        /// </summary>
        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
        }

        protected override void SetSelectedSectionTypeRadioButton(Type sectionType)
        {
            // The type is ignored; any call marks the selection as made, so later default calls
            // return early.
            _IsSelectedSat = true;
        }
    }
}
