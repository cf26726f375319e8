/*
 * Lists serviceability results for a concrete beam: an optional parameters panel built from the
 * creep and shrinkage models, followed by one equation control per calculation result. SetModel
 * clears the stack, adds the panel and then calls SetEquations. SetEquations picks a control by
 * the result's runtime type, shows an error box for a result that was not calculated, and uses a
 * generic fallback for types it does not list.
 */
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.SLS;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_NaturalFrequency;
using BelveZa.Concrete.Library.Models;
using System.Collections.Generic;
using System.Windows.Controls;
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.ResultTabs
{
    /// <summary>
    /// Interaction logic for ConcreteBeamDesignSLSTabUC.xaml
    /// </summary>
    public partial class ConcreteBeamDesignSLSTabUC : UserControl
    {
        public ConcreteBeamDesignSLSTabUC()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each call replaces all earlier content; the parameters panel comes first, and only when
        /// both finalModel and ShrinkageModel are non-null.
        /// </summary>
        public void SetModel(IEnumerable<(IConcreteCalculation calculation, BelveZa.Library.Models.LoadCombination loadCombinations)>? resultDetails, AnnexB? finalModel, Section3_1_4_ShrinkageStrain? ShrinkageModel)
        {
            CalsculationStack.Children.Clear();

            if (finalModel is not null && ShrinkageModel is not null)
                CalsculationStack.Children.Add(new ParametersEquationUC(finalModel, ShrinkageModel));
            SetEquations(resultDetails);
        }

        private void SetEquations(IEnumerable<(IConcreteCalculation calculation, BelveZa.Library.Models.LoadCombination loadCombinations)>? resultDetails)
        {
            // With null results, the stack holds only the parameters panel, if one was added.
            if (resultDetails is null)
                return;
            foreach (var item in resultDetails)
            {

                // A result that was not calculated gets an error box regardless of its type.
                if (item.calculation.Calculated)
                {
                    // The first matching case wins; any calculated type not listed goes to the
                    // fallback control.
                    switch (item.calculation)
                    {
                        case Section7_2 ac:
                            CalsculationStack.Children.Add(new StressLimitationChecksEquationUC(ac, item.loadCombinations));
                            break;
                        case Section7_3_4 o:
                            CalsculationStack.Children.Add(new CrackWidthChecksEquationUC(o, item.loadCombinations));
                            break;
                        case SLS_NaturalFrequency s:
                            // This is the only control here that is built without the load
                            // combination.
                            CalsculationStack.Children.Add(new NaturalFrequencyEquationUC(s));
                            break;
                        case SE_DeflectionBase dd:
                            CalsculationStack.Children.Add(new DeflectionChecksEquationUC(dd, item.loadCombinations));
                            break;
                        default:
                            CalsculationStack.Children.Add(new UserControls.Equations.DefaultFallBackUC(item.calculation));
                            break;
                    }
                }
                else
                {
                    CalsculationStack.Children.Add(new UserControls.Equations.CalculationErrorBoxUC(item.calculation));
                }


            }
        }
    }

}
