/*
 * Shows a calculation that could not be evaluated, putting its description in the title block and
 * its error message in the error text block.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations
{
    /// <summary>
    /// Interaction logic for CalculationErrorBoxUC.xaml
    /// </summary>
    public partial class CalculationErrorBoxUC : UserControl
    {
        public CalculationErrorBoxUC(ITimberCalculation Model)
        {
            InitializeComponent();
            Title.Text = Model.Description;
            ErrorText.Text = Model.ErrorMessage;
        }
    }
}
