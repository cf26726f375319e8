/*
 * Lets the user pick between HSQSection and HSQHSection. Both are loaded into the shared base
 * control, which is then filtered to whichever radio button is clicked. There is no double-section
 * mode here, so each button maps straight to one type.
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
    // Interaction logic for HSQSectionCategoryUC.xaml
    //</summary>
    public partial class HSQSectionCategoryUC : SharedSectionCategoryUserControl
    {
        private static readonly Type _hSQTypeOption = typeof(HSQSection);

        private static readonly Type _hSQHTypeOption = typeof(HSQHSection);

        public HSQSectionCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;

        /// <summary>
        /// Both kinds are loaded, and the filter picks which one is listed, starting with
        /// HSQSection.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList => [_hSQTypeOption, _hSQHTypeOption];

        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);
            SharedBaseSectionUC.SetSectionTypeFilter(_hSQTypeOption);
        }

        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            // Skips the default once a selection has been made through
            // SetSelectedSectionTypeRadioButton.
            if (_IsSelectedSat)
                return;
            SetSelectedSectionTypeRadioButton(_hSQTypeOption);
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
        /// Returns a one-element list holding the exact type passed, and throws ArgumentException
        /// for any type other than the two HSQ kinds.
        /// </summary>
        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            //Return the appropriate list based on the type passed
            if (_hSQTypeOption == type)
            {
                return [_hSQTypeOption];
            }
            else if (_hSQHTypeOption == type)
            {
                return [_hSQHTypeOption];
            }
            else
                throw new ArgumentException("The provided type is not supported by this UserControl.", nameof(type));
        }

        /// <summary>
        /// Each button sets the filter to exactly its own type; a click from any other sender
        /// leaves the filter as it was.
        /// </summary>
        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.HSQSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_hSQTypeOption);
            }
            else if (sender == this.HSQHSectionRadioButton)
            {
                SharedBaseSectionUC.SetSectionTypeFilter(_hSQHTypeOption);
            }
        }

        /// <summary>
        /// A type that is neither kind checks no button, yet _IsSelectedSat is still set, so later
        /// default calls do nothing.
        /// </summary>
        protected override void SetSelectedSectionTypeRadioButton(Type sectionType)
        {
            if (_hSQTypeOption == sectionType)
            {
                this.HSQSectionRadioButton.IsChecked = true;
            }
            else if (_hSQHTypeOption == sectionType)
            {
                this.HSQHSectionRadioButton.IsChecked = true;
            }

            _IsSelectedSat = true;
        }
    }
}
