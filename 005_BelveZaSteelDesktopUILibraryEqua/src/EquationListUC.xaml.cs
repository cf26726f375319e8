/*
 * Builds the equation list for a member. Calculations are grouped by equation type, and each group
 * becomes an EquationTypeExpanderUC that holds one control per calculation and shows the group's
 * utilization. A second path handles imperfection stability results, which have one model and an
 * optional e0 calculation, and picks the ULS or fire control from the model's runtime type. Both
 * paths rebuild StackList from scratch, but first read which equation types were expanded, so a
 * refresh keeps the user's open groups open.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Factories;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1;
using BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelveZa.Steel.DesktopUI.Library.Equations.ULS;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.DesktopUI.Library.Equations.Fire;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;

namespace BelveZa.Steel.DesktopUI.Library.Equations
{
    /// <summary>
    /// Interaction logic for EquationListUC.xaml
    /// </summary>
    public partial class EquationListUC : UserControl
    {
        /// <summary>
        /// Takes pairs of a calculation and a load combination; within each type group, controls
        /// appear in input order.
        /// </summary>
        public EquationListUC(IEnumerable<(ISteelCalculation, LoadCombination)> values)
        {
            InitializeComponent();
            SetEquationList(values);
        }

        /// <summary>
        /// The tuple carries the model, the e0 result and the load combination, plus the strings
        /// loc, deltaMz and deltaMy, which are forwarded unchanged to the equation control.
        /// </summary>
        public EquationListUC((ISteelCalculation? model, Section5_3_2_e0? e0, LoadCombination LoadCombination, string loc, string deltaMz, string deltaMy) values)
        {
            InitializeComponent();
            SetImperfectionStabilityEquationList(values);
        }

        /// <summary>
        /// Leaves the list empty until SetEquationList or SetImperfectionStabilityEquationList is
        /// called.
        /// </summary>
        public EquationListUC()
        {
            InitializeComponent();
        }

        public void SetEquationList(IEnumerable<(ISteelCalculation, LoadCombination)> equationsList)
        {
            // The current expanders are captured before Clear so their expanded state can be
            // copied to the rebuilt ones.
            var list = StackList.Children.OfType<EquationTypeExpanderUC>().ToList();
            StackList.Children.Clear();

            // Groups appear in the order their type is first seen. For example, inputs typed
            // cross-section, stability, cross-section give two expanders: cross-section first with
            // two controls, then stability.
            foreach (var equations in equationsList.GroupBy(item => item.Item1.EquationType))
            {
                var stack = new StackPanel();
                foreach (var equation in equations)
                {
                    // The factory chooses the control for each calculation, and the load
                    // combination travels with it.
                    stack.Children.Add(EquationUserControlFactory.GetEquationUserControl(equation.Item1, equation.Item2));
                }

                // The group's utilization comes from the GetUtilization extension applied to that
                // group's calculations only.
                var util = equations.Select(item => item.Item1).GetUtilization();

                var expanderTypeUC = new EquationTypeExpanderUC(equations.Key, CalculationDetailsHelper.GetEquationAsImage(
                    DisplayStringHelpers.GetUtilizationString(util, UnitService.Default.UtilizationConverter)), stack, list.Any(item => item.EquationType == equations.Key && item.IsExpanded));
                StackList.Children.Add(expanderTypeUC);
            }
        }

        public void SetImperfectionStabilityEquationList((ISteelCalculation? model, Section5_3_2_e0? e0, LoadCombination LoadCombination, string loc, string deltaMz, string deltaMy) equationsList)
        {
            var list = StackList.Children.OfType<EquationTypeExpanderUC>().ToList();
            StackList.Children.Clear();

            var stack = new StackPanel();

            // ST1202_LTBGeneral and ST1330_LB_LTBGeneral share the ULS control, and
            // FR3203_LTBGeneral uses the fire control; any other runtime type throws
            // NotSupportedException.
            switch (equationsList.model)
            {
                case ST1202_LTBGeneral model1202:
                    stack.Children.Add(new ST_ImperfectionStabilityEquations(model1202, equationsList.e0, equationsList.LoadCombination, equationsList.loc, equationsList.deltaMz, equationsList.deltaMy));
                    break;
                case ST1330_LB_LTBGeneral model1330:
                    stack.Children.Add(new ST_ImperfectionStabilityEquations(model1330, equationsList.e0, equationsList.LoadCombination, equationsList.loc, equationsList.deltaMz, equationsList.deltaMy));
                    break;
                case FR3203_LTBGeneral model3203:
                    stack.Children.Add(new FR_ImperfectionStabilityEquations(model3203, equationsList.e0, equationsList.LoadCombination, equationsList.loc, equationsList.deltaMz, equationsList.deltaMy));
                    break;
                default:
                    throw new NotSupportedException($"Calculation type {equationsList.model.GetType().Name} is not supported for imperfection stability equations.");
            }

            // Imperfection calculations do not have an equation type, so we create it here
            var util = 0.0;
            // When both results exist the larger one is shown, so model 0.72 and e0 0.85 give
            // 0.85. With only one present, its value is used; with neither, util stays 0.
            if (equationsList.model is not null && equationsList.e0 is not null)
                util = Math.Max(equationsList.model.Utilization, equationsList.e0.Utilization);
            else if (equationsList.model is not null && equationsList.e0 is null)
                util = equationsList.model.Utilization;
            else if (equationsList.model is null && equationsList.e0 is not null)
                util = equationsList.e0.Utilization;
            // The group takes the model's equation type for its label, and it reopens if an
            // expander of that type was open before the rebuild.
            var expanderTypeUC = new EquationTypeExpanderUC(equationsList.model.EquationType, CalculationDetailsHelper.GetEquationAsImage(
                DisplayStringHelpers.GetUtilizationString(util, UnitService.Default.UtilizationConverter)), stack, list.Any(item => item.EquationType == equationsList.model.EquationType && item.IsExpanded));
            StackList.Children.Add(expanderTypeUC);
        }
    }
}
