/*
 * Offers tapered and welded T-sections, and a radio button narrows the shared base control to one
 * of the two types. Both types are loaded into the base control. GetRelevantTypeOptionList maps a
 * section type to the one-type filter that the base class applies when a section is selected. The
 * _IsSelectedSat flag records that a button has been set, so the default choice made on load does
 * not replace an explicit selection.
 */
using MiviZo.Steel.Library.Models.Sections;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    public partial class TaperedTSectionCategoryUC : SharedSectionCategoryUserControl
    {
        private static readonly Type _taperedTypeOption = typeof(TaperedTSection);
        private static readonly Type _weldedTypeOption = typeof(WeldedTSection);


        public TaperedTSectionCategoryUC()
        {
            InitializeComponent();
        }

        internal override BaseSectionCategoryUC SharedBaseSectionUC => BaseSectionUC;
        /// <summary>
        /// The full list of both types, used by the base class to load sections and to match event
        /// sources by type.
        /// </summary>
        internal override IEnumerable<Type> TypeOptionList => [_taperedTypeOption, _weldedTypeOption];

        public override void SetUpDefaultSections()
        {
            SharedBaseSectionUC.SetSections(TypeOptionList);
            // Sections of both types are loaded, but only tapered ones are shown at first, which
            // matches the default radio button.
            SharedBaseSectionUC.SetSectionTypeFilter(_taperedTypeOption);
        }

        public override void SetDefaultSelectedSectionTypeRadioButton()
        {
            // Skipped once a type has been chosen, for example when SetSelectedSection runs before
            // the Loaded handler calls this method.
            if (_IsSelectedSat) return;
            SetSelectedSectionTypeRadioButton(_taperedTypeOption);
        }

        public override void ChangeButtonOrientation(Orientation orientation)
        {
            BaseSectionUC.ChangeButtonOrientation(orientation);
            
            if(orientation == Orientation.Vertical) 
            { 
                // Vertical layout uses a larger top margin; any other orientation uses the default
                // margin.
                ButtomDock.Margin = _verticalButtomDockMargin;
            }
            else
            {
                ButtomDock.Margin = _defaultButtomDockMargin;
            }

            ButtomDock.Orientation = orientation;
        }

        public override IEnumerable<Type> GetRelevantTypeOptionList(Type type)
        {
            // Types are compared exactly, so a subclass of either type reaches the exception
            // branch.
            if (_taperedTypeOption == type)
            {
                return [_taperedTypeOption];
            }
            else if (_weldedTypeOption == type)
            {
                return [_weldedTypeOption];
            }
            else
            {
                throw new ArgumentException($"The provided type is not supported by this UserControl.", nameof(type));
            }
        }


        /// <summary>
        /// Sets the filter for tapered and welded T-sections to the corresponding collections of the sections types provided,
        /// based on which RadioButton is checked.
        /// </summary>
        private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == TaperedSectionRadioButton)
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
            if(_taperedTypeOption == sectionType)
            {
                // Setting IsChecked here does not raise Click, so the filter is not changed; the
                // base SetSelectedSection sets the filter itself.
                TaperedSectionRadioButton.IsChecked = true;
            }
            else if(_weldedTypeOption == sectionType) 
            {
                WeldedSectionRadioButton.IsChecked = true;
            }

            // Set even when the type matches neither button, which still blocks the default
            // selection.
            _IsSelectedSat = true;
        }
    }
}
