/*
 * Shows a list of section details. SetDetails binds rows of title, property and value text to
 * ListDetails, and the row view model below carries those three read-only strings.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionDetails
{
    /// <summary>
    /// Interaction logic for SectionDetailListUC.xaml
    /// </summary>
    public partial class SectionDetailListUC : UserControl
    {
        public SectionDetailListUC()
        {
            InitializeComponent();
        }

        internal void SetDetails(List<SectionDetailListItemViewModel> sectionDetails)
        {
            // The list is assigned directly as the items source. A plain List does not raise
            // change notifications, so items added to it later are not shown until it is assigned
            // again.
            ListDetails.ItemsSource = sectionDetails;
        }
    }
    public class SectionDetailListItemViewModel
    {
        public SectionDetailListItemViewModel(string title, string property, string value)
        {
            Title = title;
            Property = property;
            Value = value;
        }

        public string Title { get; }

        public string Property { get; }

        public string Value { get; }
    }
}
