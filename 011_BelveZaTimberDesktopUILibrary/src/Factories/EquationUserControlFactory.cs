/*
 * Picks the WPF control that shows the equations of a design check. It matches the calculation's
 * runtime type to a dedicated equation control. The groups are ultimate limit state checks, fire
 * checks, serviceability checks, global stability checks and an empty check. A new control is
 * built on every call and is usually given the load combination along with the calculation.
 */
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.SLS;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_6_Bending;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_4_CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using BelveZa.Timber.Library.EN1995_1_1.Section6_4_2_SingleTaperedBeams;
using BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
using BelveZa.Timber.Library.EN1995_1_1.Section7_NaturalFrequency;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Bending;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingCompression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Tension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Buckling;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using BelveZa.Timber.Library.Models;


namespace BelveZa.Timber.DesktopUI.Library.Factories
{
    public static class EquationUserControlFactory
    {
        public static UserControl GetEquationUserControl(ITimberCalculation Calculation, LoadCombination LoadCombination)
        {
            // Only calculated checks get an equation view. Any check that is not calculated goes
            // to CalculationErrorBoxUC, whatever its type.
            if (Calculation.Calculated)
            {
                // Cases are tested from top to bottom and the first matching type wins. A subtype
                // must therefore sit above its base type, and the compiler rejects any case
                // already covered by an earlier one.
                switch (Calculation)
                {
                    case Section6_1_6 bending: return new BendingEquationUC(bending, LoadCombination);
                    // Plain bending and single tapered bending share BendingEquationUC.
                    case Section6_4_2 taperedBending: return new BendingEquationUC(taperedBending, LoadCombination);
                    // Matching the base type sends every shear variant derived from it to
                    // ShearEquationUC.
                    case Section6_1_7Base shear: return new ShearEquationUC(shear, LoadCombination);
                    case Section6_1_8 torsion: return new TorsionEquationUC(torsion, LoadCombination);
                    case CombinedTorsionShear torsionShear: return new CombinedTorsionShearEquationUC(torsionShear, LoadCombination);
                    case Section6_3_3 ltb: return new LTBEquationUC(ltb, LoadCombination);
                    case Section6_1_4 compression: return new CompressionEquationUC(compression, LoadCombination);
                    case CombinedShear combinedShear: return new CombinedShearEquationUC(combinedShear, LoadCombination);
                    case Section6_2_4 bendingCompression: return new CombinedBendingCompressionBaseEquationUC(bendingCompression, LoadCombination);
                    case Section6_3_2 buckling: return new CombinedBendingAndBucklingBaseEquationUC(buckling, LoadCombination);
                    case Section6_3_3_CombinedLTBAndBuckling ltbBuckling: return new CombinedLTBAndBucklingEquationUC(ltbBuckling, LoadCombination);
                    case Section6_3_3_GermanNA ltbGermanNA: return new LTBGermanNABaseEquationUC(ltbGermanNA, LoadCombination);
                    case Section6_1_2 tension: return new TensionEquationUC(tension, LoadCombination);
                    case Section6_2_3 bendingTension: return new CombinedBendingTensionEquationUC(bendingTension, LoadCombination);

                    //Fire
                    case Section6_1_6Bending_Fire bendingFire: return new BendingMomentEquationUC(bendingFire, LoadCombination);
                    case Section6_1_7ShearBase_Fire shearFire: return new FireShearEquationUC(shearFire, LoadCombination);
                    case Section6_1_8_Torsion_Fire torsionFire: return new FireTorsionEquationUC(torsionFire, LoadCombination);
                    case CombinedTorsionShear_Fire torsionShearFire: return new FireCombinedTorsionShearEquationUC(torsionShearFire, LoadCombination);
                    case Section6_3_3_LTB_Fire ltbFire: return new FireLTBEquationUC(ltbFire, LoadCombination);
                    case Section6_3_2_Fire bucklingFire: return new FireBucklingBaseEquationUC(bucklingFire, LoadCombination);
                    case Section6_2_4Fire bendingCompressionFire: return new FireCombinedBendingCompressionEquationUC(bendingCompressionFire, LoadCombination);
                    case Section6_2_3Fire bendingTensionFire: return new FireCombinedBendingTensionEquationUC(bendingTensionFire, LoadCombination);
                    case Section6_1_4_Compression_Fire compressionFire: return new FireCompressionEquationUC(compressionFire, LoadCombination);
                    case Section6_3_3_GermanNAFire ltbGermanNAFire: return new FireLTBGermanNABaseEquationUC(ltbGermanNAFire, LoadCombination);
                    case Section6_3_3CombinedLTBAndBuckling_Fire ltbBucklingFire: return new FireCombinedLTBAndBucklingEquationUC(ltbBucklingFire,LoadCombination);
                    case CombinedShear_Fire combinedShearFire: return new FireCombinedShearEquationUC(combinedShearFire, LoadCombination);
                    case Section6_1_2_Tension_Fire tensionFire: return new FireTensionEquationUC(tensionFire, LoadCombination);


                    //SLS
                    case SE_DeflectionBase deflection: return new DeformationEquationUC(deflection, LoadCombination);
                    // Natural frequency is the only check here built without the load combination.
                    case SLS_NaturalFrequency naturalFrequency: return new NaturalFrequencyEquationUC(naturalFrequency);

                    //Stability
                    case DecoupledGeneralMethod generalMethod: return new GlobalStabilityDecoupledGeneralMethod(generalMethod, LoadCombination);
                    case LinearSummation linearSummation: return new CombinedBendingCompressionLinearSummationEquationUC(linearSummation, LoadCombination);
                    case DecoupledGeneralMethodFire generalMethodFire: return new FireGlobalStabilityDecoupledGeneralMethod(generalMethodFire, LoadCombination);
                    case LinearSummationFire linearSummationFire: return new FireCombinedBendingCompressionLinearSummationEquationUC(linearSummationFire, LoadCombination);

                    //EmptyCheck
                    case EmptyCheck emptyCheck: return new EmptyCheckUC(emptyCheck, LoadCombination);

                    // A calculated check of any type not listed above goes to DefaultFallBackUC,
                    // which gets only the calculation.
                    default: return new DefaultFallBackUC(Calculation);
                }
            }
            return new CalculationErrorBoxUC(Calculation);
        }
    }
}
