/*
 * Shows a tooltip with a plain title and one body text; the body goes to SubscriptText, so it can
 * carry the same _{...} markup as the equation tooltips.
 */
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip
{
    /// <summary>
    /// Interaction logic for SimpleToolTip.xaml
    /// </summary>
    public partial class SimpleToolTip : UserControl
    {
        public SimpleToolTip(string title, string text)
        {
            InitializeComponent();

            Title.Text = title;
            TheTextTextBlock.SubscriptText = text;
        }
    }
}
