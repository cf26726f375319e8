/*
 * Builds the equation list as a vertical stack of expanders, one per equation type, each holding
 * the rendered equation controls and a heading image that shows the utilization. Every rebuild
 * first snapshots the existing expanders and then clears StackList, so an expander whose type was
 * open before opens again. The imperfection path always shows a single open expander. The overload
 * that takes a reduced-section calculator shows an error box instead of equations when that
 * calculator has not calculated.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Factories;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using System.Linq;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations
{
    /// <summary>
    /// Interaction logic for EquationListUC.xaml
    /// </summary>
    public partial class EquationListUC : UserControl
    {
        /// <summary>
        /// Fills the list straight away, so the control shows its equations as soon as it is built.
        /// </summary>
        public EquationListUC(IEnumerable<(ITimberCalculation model, LoadCombination loadCombination)> values)
        {
            InitializeComponent();
            SetEquationList(values);
        }

        /// <summary>
        /// Builds the single-expander imperfection view; the tuple's model may be null.
        /// </summary>
        public EquationListUC((Imperfection_e0? model, LoadCombination loadCombination, string section, string force) values)
        {
            InitializeComponent();
            SetImperfectionEquationList(values);
        }

        /// <summary>
        /// Leaves StackList empty until one of the Set methods or Clear is called.
        /// </summary>
        public EquationListUC()
        {
            InitializeComponent();
        }

        public void SetEquationList(IEnumerable<(ITimberCalculation model, LoadCombination loadCombination)> equationsList)
        {
            //read settings for current space from UI
            var previousExpanderList = StackList.Children.OfType<EquationTypeExpanderUC>().ToList();
            // Must run after the snapshot above, since clearing first would leave no expanders to
            // read the open state from.
            StackList.Children.Clear();

            // Each distinct EquationType gets one expander, in order of first appearance; for
            // input types Cross, Stability, Cross the result is a Cross expander holding two
            // controls, then a Stability expander holding one.
            foreach (var equations in equationsList.GroupBy(item => item.model.EquationType))
            {
                //create new stackpanel that contains equation 
                var stack = new StackPanel();
                foreach (var (model, LoadCombination) in equations)
                {
                    // The factory picks the concrete equation control that matches the model and
                    // its load combination.
                    stack.Children.Add(EquationUserControlFactory.GetEquationUserControl(model, LoadCombination));
                }

                //get average utilization of all equation of the same EquationType
                double averageUtilization = equations.Select(item => item.model).GetUtilization();

                //create expander from the stack and the average utilization
                var expander = new EquationTypeExpanderUC(equations.Key, 
                    EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(new DisplayStringHelpers().GetUtilizationString(averageUtilization, UnitService.UtilizationConverter), 20, "Segoe UI"),
                    stack,
                    previousExpanderList.Any(item => item.EquationType == equations.Key && item.IsExpanded));

                // The expander is reopened only if an expander of the same type was open before
                // the rebuild; new types start closed.
                StackList.Children.Add(expander);
            }
        }

        public void SetImperfectionEquationList((Imperfection_e0? model, LoadCombination loadCombination, string section, string force) equationsList)
        {
            //read settings for current space from UI
            var previousExpanderList = StackList.Children.OfType<EquationTypeExpanderUC>().ToList();
            // Drops all previous content, including any expanders or error box from an earlier
            // call.
            StackList.Children.Clear();

            var stack = new StackPanel();
                
            // The imperfection control is added even when model is null.
            stack.Children.Add(new Imperfections.EUGLI_Imperfection_e0(equationsList.model, equationsList.loadCombination, equationsList.section, equationsList.force));

            // A null model shows 0 as the utilization and falls back to the StabilityCheck
            // heading.
            double utilization = 0;
            if (equationsList.model != null)
                utilization = equationsList.model.Utilization;

            //create expander from the stack and the utilization
            var expander = new EquationTypeExpanderUC(equationsList.model?.EquationType ?? EquationType.StabilityCheck,
                EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(new DisplayStringHelpers().GetUtilizationString(utilization, UnitService.UtilizationConverter), 20, "Segoe UI"),
                stack,
                true);

            StackList.Children.Add(expander);
        }

        public void Clear()
        {
            StackList.Children.Clear();
        }

        /// <summary>
        /// Used where the checks depend on a reduced cross-section calculation that may have
        /// failed.
        /// </summary>
        public void SetEquationList(IEnumerable<(ITimberCalculation model, LoadCombination loadCombination)> equationsList, BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Section4_2_2Base reducedSectionCalculater)
        {
            if (reducedSectionCalculater.Calculated)
            {
                SetEquationList(equationsList);
            }
            else
            {
                StackList.Children.Clear();
                // The error box replaces the whole list, so no equations are shown beside it.
                StackList.Children.Add(new CalculationErrorBoxUC(reducedSectionCalculater));
            }
        }
    }
}
