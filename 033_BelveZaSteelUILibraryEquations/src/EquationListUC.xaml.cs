/*
 * Builds a stack of collapsible groups, one per equation type, from pairs of a steel calculation
 * and its load combination. Each group holds a panel of controls made by the factory, one per
 * calculation, plus a header image showing the group's utilization. A rebuild keeps the open state
 * of groups that were expanded before.
 */
using BelveZa.Steel.Library.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Factories;
using BelveZa.Library.Services;

namespace BelveZa.Steel.UI.Library.Equations
{
    /// <summary>
    /// Interaction logic for EquationListUC.xaml
    /// </summary>
    public partial class EquationListUC : UserControl
    {
        #region Constructors
        /// <summary>
        /// Fills the list straight away from the given pairs.
        /// </summary>
        public EquationListUC(IEnumerable<(ISteelCalculation calculation, LoadCombination loadCombination)> values)
        {
            InitializeComponent();
            SetEquationList(values);
        }
        /// <summary>
        /// Starts with an empty list; SetEquationList fills it later.
        /// </summary>
        public EquationListUC()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Set list based on inputs that hold both the calculation and loadcombination.
        /// </summary>
        /// <param name="equationsList"></param>
        public void SetEquationList(IEnumerable<(ISteelCalculation calculation, LoadCombination loadCombination)> equationsList)
        {
            // The old expanders are captured before clearing, so their open state can be read
            // after the rebuild.
            var expanders = StackList.Children.OfType<EquationTypeExpanderUC>().ToList();
            StackList.Children.Clear();
            //ADD THE INDIVIDUAL CALCULATIONS
            var groupedEquations = equationsList.GroupBy(item => item.calculation.EquationType);
            foreach (var equations in groupedEquations)
            {
                var stackPanel = new StackPanel();
                foreach (var item in equations)
                {
                    stackPanel.Children.Add(EquationUserControlFactory.GetEquationUserControl(item.calculation, item.loadCombination));
                }
                // Utilization is computed from this group's calculations only.
                double util = (equations.Select(item => item.calculation)).GetUtilization();
                // The group opens only if an earlier expander of the same type was expanded; new
                // types start collapsed.
                EquationTypeExpanderUC expander = new EquationTypeExpanderUC(equations.Key,
                                                                             CalculationDetailsHelper.GetEquationAsImage(DisplayStringHelpers.GetUtilizationString(util, UnitService.Default.UtilizationConverter),50),
                                                                             stackPanel,
                                                                             expanders.Any(item => item.EquationType == equations.Key && item.IsExpanded));
                StackList.Children.Add(expander);
            }
        }
        #endregion
    }
}
