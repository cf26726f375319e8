/*
 * Shows a tooltip with a header and a body, each taken as passed in.
 */
namespace BelveZa.Steel.UI.Library.Equations.ToolTip
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SimpleToolTip.xaml
    /// </summary>
    public partial class SimpleToolTip : UserControl
    {
        public SimpleToolTip(string title, string text)
        {
            InitializeComponent();
            HeaderTextBlock.Text = title;
            MainTextBlock.Text = text;

            // Only null collapses a block so that it takes no space; an empty string stays
            // visible.
            if (title == null) 
            {
                HeaderTextBlock.Visibility = Visibility.Collapsed;
            }

            if (text == null)
            {
                MainTextBlock.Visibility = Visibility.Collapsed;
            }
        }
    }
}
