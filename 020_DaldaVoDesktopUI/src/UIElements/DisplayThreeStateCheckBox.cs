/*
 * A three-state check box that a user's click never leaves indeterminate; only code sets the null
 * state.
 */
using System.Windows.Controls;

namespace DaldaVo.DesktopUI.UIElements;

internal class DisplayThreeStateCheckBox : CheckBox
{
    public DisplayThreeStateCheckBox()
    {
        IsThreeState = true;
        Click += new(DisplayThreeStateCheckBox_Click);
    }

    private void DisplayThreeStateCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        // WPF's click cycle moves from checked to null, so that step becomes false.
        if (!IsChecked.HasValue)
            IsChecked = false;
    }
}
