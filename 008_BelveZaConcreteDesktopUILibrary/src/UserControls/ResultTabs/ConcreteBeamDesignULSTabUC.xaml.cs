/*
 * Builds the ULS results tab as a vertical stack of equation controls, one for each calculation
 * paired with its load combination. SetModel clears the stack and then SetEquations walks the
 * pairs in input order, so the stack keeps that order. A calculation that was not calculated gets
 * an error box. Any other is matched by its runtime type to an equation control, and a type with
 * no match gets a fallback control.
 */
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using LoadCombination = BelveZa.Library.Models.LoadCombination;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.ResultTabs
{
    public partial class ConcreteBeamDesignULSTabUC : UserControl
    {
        public ConcreteBeamDesignULSTabUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call replaces the earlier content instead of adding to it.
        /// </summary>
        public void SetModel(IEnumerable<(IConcreteCalculation calculation, LoadCombination loadCombination)> resultDetails)
        {
            // Cleared before the null check in SetEquations, so passing null leaves an empty tab.
            CalsculationStack.Children.Clear();
            SetEquations(resultDetails);
        }

        private void SetEquations(IEnumerable<(IConcreteCalculation calculation, LoadCombination loadCombination)> resultDetails)
        {
            // A null sequence adds nothing.
            if (resultDetails == null) return;

            foreach (var calculationResult in resultDetails)
            {
                // Checked before the type match, so a failed calculation shows the error box
                // whatever its type and never reaches an equation control.
                if (!calculationResult.calculation.Calculated)
                {
                    CalsculationStack.Children.Add(new CalculationErrorBoxUC(calculationResult.calculation));
                    continue;
                }

                // Passes the whole pair, since every equation control except the fallback also
                // takes the load combination.
                AddCalculationControl(calculationResult);
            }
        }

        private void AddCalculationControl((IConcreteCalculation calculation, LoadCombination loadCombination) calculationResult)
        {
            // Cases are tried top to bottom and the first match wins; the compiler rejects a case
            // after one for its base type, so derived types must come before their bases.
            switch (calculationResult.calculation)
            {
                case Section6_2_2_WithoutStirrups_Base calc:
                    CalsculationStack.Children.Add(new ShearEquationWithoutStirrupsBaseUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_2_2_WithoutStirrups_BiaxialShear calc:
                    CalsculationStack.Children.Add(new BiaxialShearEquationWithoutStirrupsUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_2_3_WithStirrups_Base calc:
                    CalsculationStack.Children.Add(new ShearEquationWithStirrupBaseUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_2_3_WithStirrups_BiaxialShear calc:
                    CalsculationStack.Children.Add(new BiaxialShearEquationWithStirrupUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_2_3_WithStirrupsConcrete_Base calc:
                    CalsculationStack.Children.Add(new ShearEquationWithStirrupConcreteBaseUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_2_3_WithStirrupsConcrete_BiaxialShear calc:
                    CalsculationStack.Children.Add(new BiaxialShearEquationWithStirrupConcreteUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_3_TorsionStirrups calc:
                    CalsculationStack.Children.Add(new TorsionStirrupsEquationUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_3_TorsionLongitudinal calc:
                    CalsculationStack.Children.Add(new TorsionLongitudinalEquationUC(calc, calculationResult.loadCombination));
                    break;
                // Both combined torsion and shear variants use the same control type.
                case Section6_3_CombinedTorsionShearStirrup calc:
                    CalsculationStack.Children.Add(new CombinedTorsionShearEquationUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_3_CombinedTorsionShearStirrupConcrete calc:
                    CalsculationStack.Children.Add(new CombinedTorsionShearEquationUC(calc, calculationResult.loadCombination));
                    break;
                case Section6_3_CombinedTorsionBending calc:
                    CalsculationStack.Children.Add(new CombinedTorsionBendingEquationUC(calc, calculationResult.loadCombination));
                    break;
                case BiaxialBendingAndAxialForce calc:
                    CalsculationStack.Children.Add(new BiaxialBendingAndAxialForceEquationUC(calc, calculationResult.loadCombination));
                    break;
                case BiaxialBendingAndAxialForce_5_8_9 calc:
                    CalsculationStack.Children.Add(new BiaxialBendingAndAxialForce5_8_9EquationUC(calc, calculationResult.loadCombination));
                    break;
                case BiaxialBendingAndAxialForceMinimumCapacity calc:
                    CalsculationStack.Children.Add(new BiaxialBendingAndAxialForceMinimumCapacityUC(calc, calculationResult.loadCombination));
                    break;
                case TensionCalculation calc:
                    CalsculationStack.Children.Add(new TensionCalculationEquationUC(calc, calculationResult.loadCombination));
                    break;
                case CompressionCalculation calc:
                    CalsculationStack.Children.Add(new CompressionCalculatorEquationUC(calc, calculationResult.loadCombination));
                    break;
                // Catches any calculation type with no case above; the fallback gets only the
                // calculation, without the load combination.
                default:
                    CalsculationStack.Children.Add(new DefaultFallBackUC(calculationResult.calculation));
                    break;

            }


        }
    }
}
