/*
 * Maps a steel calculation result to the WPF user control that renders its equations, choosing the
 * control by the result's runtime type. GetEquationUserControl first checks whether the
 * calculation has been run, and if not it builds an error box from the calculation alone.
 * Otherwise a type-pattern switch picks a control and hands it the result, already cast to the
 * matched type, together with the load combination. Calculated results with no matching case fall
 * through to a generic fallback control, so every path returns a new control and none returns
 * null.
 */
using BelveZa.Steel.DesktopUI.Library.Equations;
using BelveZa.Steel.DesktopUI.Library.Equations.SLS;
using BelveZa.Steel.DesktopUI.Library.Equations.ULS;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Equations.Fire;

namespace BelveZa.Steel.DesktopUI.Library.Factories;

public static class EquationUserControlFactory
{
    /// <summary>
    /// Calculation must not be null, since its Calculated flag is read before anything else.
    /// LoadCombination is passed on unchecked to every control except the error box.
    /// </summary>
    public static UserControl GetEquationUserControl(ISteelCalculation Calculation, BelveZa.Library.Models.LoadCombination LoadCombination)
    {
        // Only results marked as calculated reach the type switch. An uncalculated result of any
        // type, even one with a dedicated control, ends at the error box below.
        if (Calculation.Calculated)
        {
            // Cases are tested from top to bottom and the first matching type pattern wins. A
            // result whose type fits several patterns, such as a class derived from a listed base,
            // therefore gets the earliest one, so a new case must sit above any broader case that
            // would also match it.
            switch (Calculation)
            {
                #region Cross-Section
                // Cases here match either a base type, covering every class that derives from it,
                // or a single numbered check class.
                case CS_BendingAndShearBase CS_BendingAndShear_Base:
                    return new CS_BendingAndShearBaseUC(CS_BendingAndShear_Base, LoadCombination);
                case CS_BendingMomentBase CS_BendingMoment_Base:
                    return new CS_BendingMomentBaseUC(CS_BendingMoment_Base, LoadCombination);
                case CS_ShearBase CS_ShearBase:
                    return new CS_ShearBaseUC(CS_ShearBase, LoadCombination);
                // Shear buckling results get a control separate from the plain shear case above.
                case CS1034_ShearBuckling CS1034_Shear_Buckling:
                    return new CS_ShearBucklingUC(CS1034_Shear_Buckling, LoadCombination);
                case CS_ElasticStress_Base CS_ElasticStressBase:
                    return new ElasticStressUC(CS_ElasticStressBase, LoadCombination);
                case ST_LTBBase ST_LTBBase:
                    return new ST_LTBBaseUC(ST_LTBBase, LoadCombination);
                case ST1202_LTBGeneral ST1202_LTBGeneral:
                    return new ST1202_LTBGeneralUC(ST1202_LTBGeneral, LoadCombination);
                case CS1041_TorsionAndShear CS1041_TorsionAndShear_Base:
                    return new TorsionAndShearUC(CS1041_TorsionAndShear_Base, LoadCombination);
                case CS1040_Torsion CS1040_Torsion_Base:
                    return new TorsionUC(CS1040_Torsion_Base, LoadCombination);
                case CS1000_Tension CS1000_Tension:
                    return new CS1000_TensionUC(CS1000_Tension, LoadCombination);
                // The numbered bending-and-axial-force checks 1060, 1061, 1062, 1063 and 1065 each
                // map to their own control. They can reuse one pattern variable name because each
                // switch section scopes its own variable.
                case CS1060_BendingAndAxialForce CS_BendingAndAxialForce_base:
                    return new CS1060_BendingAndAxialForceUC(CS_BendingAndAxialForce_base, LoadCombination);
                case CS1061_BendingAndAxialForce CS_BendingAndAxialForce_base:
                    return new CS1061_BendingAndAxialForceUC(CS_BendingAndAxialForce_base, LoadCombination);
                case CS1062_BendingAndAxialForce CS_BendingAndAxialForce_base:
                    return new CS1062_BendingAndAxialForceUC(CS_BendingAndAxialForce_base, LoadCombination);
                case CS1063_BiaxialBendingISections CS_BendingAndAxialForce_base:
                    return new CS1063_BiaxialBendingISectionsUC(CS_BendingAndAxialForce_base, LoadCombination);
                case CS1065_BendingAndAxialForce CS_BendingAndAxialForce_base:
                    return new CS1065_BendingAndAxialForceUC(CS_BendingAndAxialForce_base, LoadCombination);
                case CS1070_BendingShearAndAxialForce CS_BendingShearAndAxialForce:
                    return new CS1070_BendingShearAndAxialForceUC(CS_BendingShearAndAxialForce, LoadCombination);
                case CS_CompressionBase CS_CompressionBase:
                    return new CS_CompressionBaseUC(CS_CompressionBase, LoadCombination);
                #endregion
                #region Tension, buckling, LTB
                // The y-axis and z-axis bending-and-compression checks share one control class,
                // which receives the result typed by whichever case matched.
                case ST1320_BendingAndCompressionYAxis ST_BendingAndCompression_Base:
                    return new ST_BendingAndCompressionUC(ST_BendingAndCompression_Base, LoadCombination);
                case ST1321_BendingAndCompressionZAxis ST_BendingAndCompression_Base:
                    return new ST_BendingAndCompressionUC(ST_BendingAndCompression_Base, LoadCombination);
                case ST1330_LB_LTBGeneral ST1330_LB_LTBGeneral:
                    return new ST1330_LB_LTBGeneralUC(ST1330_LB_LTBGeneral, LoadCombination);
                // ST_BucklingBase and the torsional buckling base below both open
                // ST_BucklingBaseUC.
                case ST_BucklingBase ST_BucklingBase:
                    return new ST_BucklingBaseUC(ST_BucklingBase, LoadCombination);
                case ST_TorsionalBucklingBase ST_TorsionalBucklingBase:
                    return new ST_BucklingBaseUC(ST_TorsionalBucklingBase, LoadCombination);
                #endregion
                #region Serviceability limit state
                // Deflection is matched through a base type, and natural frequency through one
                // numbered class.
                case SE_DeflectionBase SE_DeflectionBase:
                    return new SE_DeflectionBaseUC(SE_DeflectionBase, LoadCombination);
                case SE2010_NaturalFrequency SE2010_NaturalFrequency:
                    return new SE2010_NaturalFrequencyUC(SE2010_NaturalFrequency, LoadCombination);
                #endregion
                #region Fire
                case FR_BendingMomentBase Fire_BendingMomentBase:
                    return new FR_BendingMomentBaseUC(Fire_BendingMomentBase, LoadCombination);
                // Every class matching FR_ElasticStress_Base opens the numbered
                // FR3100_ElasticStressUC rather than a base-named control.
                case FR_ElasticStress_Base Fire_ElasticStressCheck:
                    return new FR3100_ElasticStressUC(Fire_ElasticStressCheck, LoadCombination);
                case FR_LTBBase Fire_LTBBase:
                    return new FR_LTBBaseUC(Fire_LTBBase, LoadCombination);
                case FR_ShearBase FR_ShearBase:
                    return new FR_ShearBaseUC(FR_ShearBase, LoadCombination);
                case FR_TorsionBase FR_TorsionBase:
                    return new FR_TorsionBaseUC(FR_TorsionBase, LoadCombination);
                case FR3041_TorsionAndShear FR3041_TorsionAndShear:
                    return new FR3041_TorsionAndShearUC(FR3041_TorsionAndShear, LoadCombination);
                case FR3050_BendingAndShear FR3050_BendingAndShear:
                    return new FR3050_BendingAndShearUC(FR3050_BendingAndShear, LoadCombination);
                case FR3052_BendingShearAndTorsion FR3052_BendingShearAndTorsion:
                    return new FR3052_BendingShearAndTorsionUC(FR3052_BendingShearAndTorsion, LoadCombination);
                case FR_TensionBase FR_TensionBase:
                    return new FR_TensionBaseUC(FR_TensionBase, LoadCombination);
                // The numbered fire bending-and-compression checks 3320, 3321 and 3322 sit above
                // FR_BendingAndShearBase, FR_BucklingBase and FR_CompressionBase. If one of them
                // also derives from those bases, its own case still wins.
                case FR3320_BendingAndCompression FR_BendingAndCompression:
                    return new FR3320_BendingAndCompressionUC(FR_BendingAndCompression, LoadCombination);
                case FR3321_BendingAndCompression_Class3 FR_BendingAndCompression:
                    return new FR3321_BendingAndCompression_Class3UC(FR_BendingAndCompression, LoadCombination);
                case FR3322_BendingAndCompression_Class4 FR_BendingAndCompression:
                    return new FR3322_BendingAndCompression_Class4UC(FR_BendingAndCompression, LoadCombination);
                case FR_BendingAndShearBase FR_BendingAndShearBase:
                    return new FR_BendingAndShearBaseUC(FR_BendingAndShearBase, LoadCombination);
                case FR_BucklingBase FR_BucklingBase:
                    return new FR_BucklingBaseUC(FR_BucklingBase, LoadCombination);
                case FR_CompressionBase FR_CompressionBase:
                    return new FR_CompressionBaseUC(FR_CompressionBase, LoadCombination);
                #endregion
                #region Empty check
                // EmptyCheck results get their own control instead of the generic fallback.
                case EmptyCheck calculation:
                    return new EmptyCheckUC(calculation, LoadCombination);
                #endregion
                #region default fallback
                // Any calculated result whose type matches no case above lands here, passed as the
                // ISteelCalculation reference it arrived as.
                default:
                    return new DefaultFallBackUC(Calculation, LoadCombination);
                    #endregion
            }
        }

        // Reached only when Calculated is false. No load combination is passed, because the error
        // box shows only the calculation's description, error message and utilization.
        return new CalculationErrorBoxUC(Calculation);
    }
}
