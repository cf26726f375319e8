/*
 * Code-behind for a WPF user control that picks among four I-section model types: parallel-flange,
 * tapered-flange, welded and tapered-welded. SetUpDefaultSections hands all four types to the
 * shared base section control, then filters it to the parallel-flange type. Radio button clicks
 * change that filter. SetSelectedSectionTypeRadioButton checks the matching button and sets the
 * inherited _IsSelectedSat flag, after which SetDefaultSelectedSectionTypeRadioButton does
 * nothing. GetRelevantTypeOptionList maps each supported type to a one-element list and throws for
 * any other type.
 */
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    public partial class I_SectionCategoryUC : SharedSectionCategoryUserControl
    {
        /// <summary>
        /// Each option is a Type object, used both to build the type list and as the key compared
        /// with == in the if-chains below.
        /// </summary>
        private static readonly Type _hotRolleTypeOption = typeof(ParallelFlangeISection);
        private static readonly Type _taperedTypeOption = typeof(TaperedFlangeISection);

        /// <summary>
        /// The tapered welded type has no radio button of its own: it checks
        /// WeldedSectionRadioButton, and no click filters to it.
        /// </summary>
        private static readonly Type _weldedTypeOption = typeof(WeldedISection);
        private static readonly Type _taperedWeldedTypeOption = typeof(TaperedWeldedISection);

        public I_SectionCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;

        /// <summary>
        /// A new collection is built on each read, in the order parallel-flange, tapered, welded,
        /// tapered-welded.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList { get => [_hotRolleTypeOption, _taperedTypeOption, _weldedTypeOption, _taperedWeldedTypeOption]; }


        public override void SetUpDefaultSections()
        {
            // The base control receives every type before the filter is set to the parallel-flange
            // type, which matches the button chosen by SetDefaultSelectedSectionTypeRadioButton.
            SharedBaseSectionUC.SetSections(TypeOptionList);

            SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
        }
        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            // Once any selection has been made, including one requested from outside, the default
            // is not reapplied.
            if (_IsSelectedSat) return;

            SetSelectedSectionTypeRadioButton(_hotRolleTypeOption);
        }

        public override void ChangeButtonOrientation(Orientation orientation)
        {
            BaseSectionUC.ChangeButtonOrientation(orientation);

            // Any orientation other than Vertical, that is Horizontal, takes the default margin.
            if (orientation == Orientation.Vertical)
                ButtomDock.Margin = _verticalButtomDockMargin;
            else
                ButtomDock.Margin = _defaultButtomDockMargin;

            ButtomDock.Orientation = orientation;
        }

        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            // Each supported type maps to a list holding only itself; for example,
            // typeof(WeldedISection) yields [WeldedISection]. A null or unlisted type falls
            // through to the exception.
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
        /// Sender is compared by reference with each named button; a click from any other sender
        /// leaves the filter unchanged.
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
            // Both welded types check the same button, and an unlisted type checks none.
            if (_hotRolleTypeOption == sectionType)
                HotRolledSectionRadioButton.IsChecked = true;

            else if (_taperedTypeOption == sectionType)
                TaperedFlangeISectionRadioButton.IsChecked = true;

            else if (_weldedTypeOption == sectionType)
                WeldedSectionRadioButton.IsChecked = true;

            else if (_taperedWeldedTypeOption == sectionType)
                WeldedSectionRadioButton.IsChecked = true;

            // The flag is set whether or not a branch matched, so later default selection returns
            // early.
            _IsSelectedSat = true;

        }
    }
}
