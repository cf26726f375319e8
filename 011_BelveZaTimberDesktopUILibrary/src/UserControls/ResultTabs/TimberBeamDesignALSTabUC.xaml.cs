/*
 * Shows calculation results for a set of load combinations. SetModel takes each calculation paired
 * with its load combination and passes the whole sequence, in its given order, to
 * CalsculationStack through SetEquationList.
 */
using BelveZa.Timber.Library.Models.TimberSection;
using System.Windows.Controls;

using BelveZa.Timber.Library.Models;
using BelveZa.Library.Models;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.ResultTabs
{
    /// <summary>
    /// Interaction logic for TimberBeamDesignALSTabUC.xaml
    /// </summary>
    public partial class TimberBeamDesignALSTabUC : UserControl
    {
       

        public TimberBeamDesignALSTabUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the only public entry point, and it forwards the pairs through SetEquations
        /// without filtering or reordering them.
        /// </summary>
        public void SetModel(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> calculations)
        {
            SetEquations(calculations);
        }
        private void SetEquations(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> resultDetails)
        {
            CalsculationStack.SetEquationList(resultDetails);
        }
    }

}
