/*
 * Lists section detail rows of title, property and value; SetDetails binds the given sequence
 * directly as the list's item source.
 */
using BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.SectionDetails;
/// <summary>
/// Interaction logic for SectionDetailListUC.xaml
/// </summary>
public partial class SectionDetailListUC : UserControl
{
    public SectionDetailListUC()
    {
        InitializeComponent();
    }

    internal void SetDetails(IEnumerable<SectionDetailListItemViewModel> sectionDetails)
    {
        // No copy is made; the list enumerates the caller's sequence.
        ListDetails.ItemsSource = sectionDetails;
    }
}
