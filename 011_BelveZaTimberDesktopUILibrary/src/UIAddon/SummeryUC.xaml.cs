/*
 * Shows a list of title, value and color rows; SetResults binds the given sequence as the list's
 * items source, replacing any earlier one.
 */
using System.Collections;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UIAddon
{
    /// <summary>
    /// Interaction logic for SummeryUC.xaml
    /// </summary>
    public partial class SummeryUC : UserControl
    {
        public SummeryUC()
        {
            InitializeComponent();
        }

        public void SetResults(IEnumerable<SummeryViewModel> results)
        {
            SummeriesDataList.ItemsSource = results;
        }
    }

    public class SummeryViewModel
    {
        public string Title { get; }
        public string Value { get; }
        public string Color { get; }

        /// <summary>
        /// Color is "Black" when none is given.
        /// </summary>
        public SummeryViewModel(string title, string value, string color = "Black")
        {
            Title = title;
            Value = value;
            Color = color;
        }
    }
}
