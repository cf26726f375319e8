/*
 * Shows ultimate limit state results by passing the calculations and their load combinations to
 * the SetEquationList extension, which fills the calculation stack.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.ResultTabs
{
    /// <summary>
    /// Interaction logic for TimberBeamDesignULSTabUC.xaml
    /// </summary>
    public partial class TimberBeamDesignULSTabUC : UserControl
    {
        public TimberBeamDesignULSTabUC()
        {
            InitializeComponent();
        }


        public void SetModel(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> calculations)
        {
            SetEquations(calculations);
        }

        private void SetEquations(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> resultDetails)
        {
            // Unlike the fire tab, this call passes no reduced-section calculator.
            CalsculationStack.SetEquationList(resultDetails);
        }
    }
}
