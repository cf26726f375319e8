/*
 * A tooltip body with a title line and a text block; callers join several values with newlines
 * into one string.
 */
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips
{
    /// <summary>
    /// Interaction logic for SimpleToolTip.xaml
    /// </summary>
    public partial class SimpleToolTip : UserControl
    {
        public SimpleToolTip(string title, string variableValues)
        {
            InitializeComponent();

            Title.Text = title;
            TheTextTextBlock.SubscriptText = variableValues;
        }
    }
}
