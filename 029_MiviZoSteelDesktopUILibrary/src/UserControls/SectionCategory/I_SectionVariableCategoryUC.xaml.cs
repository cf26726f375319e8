/*
 * Code-behind for a WPF user control that picks among four I-section model types, where the welded
 * options are the singly symmetric welded and tapered welded types. SetUpDefaultSections loads all
 * four types into the shared base control and filters it to the parallel-flange type. Clicks on
 * the radio buttons switch that filter. Checking a button through
 * SetSelectedSectionTypeRadioButton sets the inherited _IsSelectedSat flag, so the default
 * selection is applied at most once. GetRelevantTypeOptionList returns a single-type list for each
 * supported type and throws otherwise.
 */
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    public partial class I_SectionVariableCategoryUC : SharedSectionCategoryUserControl
    {

        private static readonly Type _hotRolleTypeOption = typeof(ParallelFlangeISection);
        private static readonly Type _taperedTypeOption = typeof(TaperedFlangeISection);

        /// <summary>
        /// These two singly symmetric types take the place of the plain welded types used by
        /// I_SectionCategoryUC; both share WeldedSectionRadioButton.
        /// </summary>
        private static readonly Type _weldedTypeOption = typeof(WeldedSinglySymmetricISection);
        private static readonly Type _taperedWeldedTypeOption = typeof(TaperedWeldedSinglySymmetricISection);

        public I_SectionVariableCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;

        /// <summary>
        /// The collection is rebuilt on every read; its order matches the field declarations.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList { get => [_hotRolleTypeOption, _taperedTypeOption, _weldedTypeOption, _taperedWeldedTypeOption]; }


        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);

            // Filtering follows loading, and the parallel-flange filter agrees with the default
            // radio button.
            SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
        }

        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            // If a button was already checked, for example from a restored selection, the default
            // is skipped.
            if (_IsSelectedSat) return;

            SetSelectedSectionTypeRadioButton(_hotRolleTypeOption);
        }

        public override void ChangeButtonOrientation(Orientation orientation)
        {
            BaseSectionUC.ChangeButtonOrientation(orientation);

            // Vertical uses the inherited vertical margin; every other orientation uses the
            // default margin.
            if (orientation == Orientation.Vertical)
                ButtomDock.Margin = _verticalButtomDockMargin;
            else
                ButtomDock.Margin = _defaultButtomDockMargin;

            ButtomDock.Orientation = orientation;
        }

        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            // Each type maps only to itself; for example, TaperedFlangeISection gives
            // [TaperedFlangeISection]. Null or any other type throws.
            if (_hotRolleTypeOption == type)
                return [_hotRolleTypeOption];
            else if (_taperedTypeOption == type)
                return [_taperedTypeOption];
            else if (_weldedTypeOption == type)
                return [_weldedTypeOption];
            else if (_taperedWeldedTypeOption == type)
                return [_taperedWeldedTypeOption];

            throw new ArgumentException("The provided type is not supported by this UserControl.", nameof(type));
        }

        /// <summary>
        /// No button here filters to the tapered welded singly symmetric type; an unknown sender
        /// does nothing.
        /// </summary>
        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == HotRolledSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
            }
            else if (sender == TaperedFlangeISectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_taperedTypeOption);
            }
            else if (sender == WeldedSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_weldedTypeOption);
            }
        }

        protected override void SetSelectedSectionTypeRadioButton(Type sectionType)
        {
            // Tapered welded and welded types both check WeldedSectionRadioButton.
            if (_hotRolleTypeOption == sectionType)
                HotRolledSectionRadioButton.IsChecked = true;

            else if (_taperedTypeOption == sectionType)
                TaperedFlangeISectionRadioButton.IsChecked = true;

            else if (_weldedTypeOption == sectionType)
                WeldedSectionRadioButton.IsChecked = true;

            else if (_taperedWeldedTypeOption == sectionType)
                WeldedSectionRadioButton.IsChecked = true;

            // The flag is set even when no branch matched.
            _IsSelectedSat = true;
        }
    }
}
