/*
 * Shows a failed concrete calculation as a box holding the calculation's description as title and
 * its error message as body text.
 */
using System.Windows.Controls;
using BelveZa.Concrete.Library.Models;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations;

/// <summary>
///     Interaction logic for CalculationErrorBoxUC.xaml
/// </summary>
public partial class CalculationErrorBoxUC : UserControl
{
    public CalculationErrorBoxUC(IConcreteCalculation Model)
    {
        InitializeComponent();

        Title.Text = Model.Description;
        ErrorText.Text = Model.ErrorMessage;
    }
}
