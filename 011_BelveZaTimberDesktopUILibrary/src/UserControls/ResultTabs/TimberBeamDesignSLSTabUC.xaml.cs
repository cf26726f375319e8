/*
 * Shows serviceability results. Each calculation, paired with its load combination, is turned into
 * a control by the equation user-control factory and stacked in input order.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Services;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.ResultTabs
{
    /// <summary>
    /// Interaction logic for TimberBeamDesignSLSTabUC.xaml
    /// </summary>
    public partial class TimberBeamDesignSLSTabUC : UserControl
    {
        public TimberBeamDesignSLSTabUC()
        {
            InitializeComponent();
        }


        public void SetModel(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> calculations)
        {
            SetEquations(calculations);
        }

        private void SetEquations(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> resultDetails)
        {
            // The stack is emptied first, so each SetModel call replaces the earlier controls
            // instead of appending to them, and an empty sequence leaves the stack blank.
            CalsculationStack.Children.Clear();
            foreach (var calculation in resultDetails)
            {
                CalsculationStack.Children.Add(Factories.EquationUserControlFactory.GetEquationUserControl(calculation.calculation, calculation.loadCombination));
            }
        }
    }
}
