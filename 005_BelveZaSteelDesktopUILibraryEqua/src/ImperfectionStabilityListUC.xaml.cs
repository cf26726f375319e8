/*
 * Shows the equation breakdown for one imperfection and stability check, using a steel
 * calculation, its Section5_3_2_e0 imperfection result and a load combination.
 * SetImperfectionStabilityEquationList rebuilds the StackList panel on each call. It picks an
 * equation view by the calculation's runtime type and wraps it in a single EquationTypeExpanderUC.
 * The expander's header shows the governing utilization, and it keeps the expanded state of the
 * previous expander for the same equation type.
 */
using BelveZa.Library.Extensions;
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Fire;
using BelveZa.Steel.DesktopUI.Library.Equations.ULS;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using System;
using System.Linq;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations
{
    /// <summary>
    /// Interaction logic for ImperfectionStabilityListUC.xaml
    /// </summary>
    public partial class ImperfectionStabilityListUC : UserControl
    {

        /// <summary>
        /// Builds the list at once from the tuple: calculation, imperfection result, load
        /// combination, then three strings that are passed unchanged to the equation view.
        /// </summary>
        public ImperfectionStabilityListUC((ISteelCalculation, Section5_3_2_e0, LoadCombination, string, string, string) values)
        {
            InitializeComponent();
            SetImperfectionStabilityEquationList(values);
        }


        /// <summary>
        /// Leaves StackList empty until SetImperfectionStabilityEquationList is called.
        /// </summary>
        public ImperfectionStabilityListUC()
        {
            InitializeComponent();
        }


        public void SetImperfectionStabilityEquationList((ISteelCalculation, Section5_3_2_e0, LoadCombination, string, string, string) equationsList)
        {
            // Existing expanders are copied before Clear, because after Clear their IsExpanded
            // state could no longer be read for the new expander.
            var expanders = StackList.Children.OfType<EquationTypeExpanderUC>().ToList();
            StackList.Children.Clear();
            var panel = new StackPanel();
            // Both ULS lateral-torsional buckling types share ST_ImperfectionStabilityEquations,
            // and the fire type uses FR_ImperfectionStabilityEquations; any other type throws.
            switch (equationsList.Item1)
            {
                case ST1202_LTBGeneral a:
                    panel.Children.Add(new ST_ImperfectionStabilityEquations(a, equationsList.Item2, equationsList.Item3, equationsList.Item4, equationsList.Item5, equationsList.Item6));
                    break;
                case ST1330_LB_LTBGeneral b:
                    panel.Children.Add(new ST_ImperfectionStabilityEquations(b, equationsList.Item2, equationsList.Item3, equationsList.Item4, equationsList.Item5, equationsList.Item6));
                    break;
                case FR3203_LTBGeneral c:
                    panel.Children.Add(new FR_ImperfectionStabilityEquations(c, equationsList.Item2, equationsList.Item3, equationsList.Item4, equationsList.Item5, equationsList.Item6));
                    break;
                default:
                    throw new NotSupportedException("Calculation type " + equationsList.Item1.GetType().Name + " is not supported for imperfection stability equations.");
            }

            // The header shows the larger of the two utilizations, so a calculation at 0.82 with
            // an imperfection check at 0.91 shows 0.91.
            double conditionUtilization = 0;
            if (equationsList.Item1 is not null && equationsList.Item2 is not null)
                conditionUtilization = Math.Max(equationsList.Item1.Utilization, equationsList.Item2.Utilization);
            else if (equationsList.Item1 is not null && equationsList.Item2 is null)
                conditionUtilization = equationsList.Item1.Utilization;
            else if (equationsList.Item1 is null && equationsList.Item2 is not null)
                conditionUtilization = equationsList.Item2.Utilization;

            // The utilization text is rendered as an image at size 50. The new expander opens only
            // if a previous expander with the same EquationType was expanded.
            EquationTypeExpanderUC expander = new(equationsList.Item1.EquationType,
                CalculationDetailsHelper.GetEquationAsImage(DisplayStringHelpers.GetUtilizationString(conditionUtilization, UnitService.Default.UtilizationConverter), 50),
                panel, expanders.Any(item => item.EquationType == equationsList.Item1.EquationType && item.IsExpanded));

            // Each call adds exactly one expander, so StackList holds a single entry.
            StackList.Children.Add(expander);
        }


    }
}
