/*
 * Offers FlatBar as the only section kind. The shared base control is loaded with that one type
 * and filtered to it, so the radio-button hooks have no choice to make.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    //<summary>
    // Interaction logic for FlatBarSectionCategoryUC.xaml
    //</summary>
    public partial class FlatBarSectionCategoryUC : SharedSectionCategoryUserControl
    {
        private static readonly Type _hotRolleTypeOption = typeof(FlatBar);

        public FlatBarSectionCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;

        internal override IEnumerable<Type> TypeOptionList => [_hotRolleTypeOption];

        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);
            // This is the only filter ever set here, because the click handler below does nothing.
            SharedBaseSectionUC.SetSectionTypeFilter(_hotRolleTypeOption);
        }

        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            // Once SetSelectedSectionTypeRadioButton has run, this default is skipped, and that
            // call only raises the flag.
            if (_IsSelectedSat)
                return;
            SetSelectedSectionTypeRadioButton(_hotRolleTypeOption);
        }

        public override void ChangeButtonOrientation(Orientation orientation)
        {
            this.BaseSectionUC.ChangeButtonOrientation(orientation);

            if (orientation == Orientation.Vertical)
            {
                ButtomDock.Margin = _verticalButtomDockMargin;
            }
            else
            {
                ButtomDock.Margin = _defaultButtomDockMargin;
            }

            ButtomDock.Orientation = orientation;
        }


        /// <summary>
        /// Gives a one-element list for FlatBar and throws ArgumentException for every other type,
        /// null included.
        /// </summary>
        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            //Return the appropriate list based on the type passed
            if (_hotRolleTypeOption == type)
            {
                return [_hotRolleTypeOption];
            }

            else
                throw new ArgumentException("The provided type is not supported by this UserControl.", nameof(type));
        }

        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Whatever type is passed, no button is checked and only _IsSelectedSat is set, so the
        /// default selection runs at most once.
        /// </summary>
        protected override void SetSelectedSectionTypeRadioButton(Type sectionType)
        {


            _IsSelectedSat = true;
        }
    }
}
