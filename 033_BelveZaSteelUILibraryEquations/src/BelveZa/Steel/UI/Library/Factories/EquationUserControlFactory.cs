/*
 * Picks the WPF user control that displays the equations of one steel design check, given a
 * finished calculation and the load combination it was run for. A calculation that has not been
 * calculated gets an error box. Otherwise a type switch maps each check family (cross-section and
 * member checks, serviceability, fire) to its own control, passing both inputs through. Any other
 * calculation type gets a generic fallback control.
 */
using System.Windows.Controls;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingShearAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.UI.Library.Equations;
using BelveZa.Steel.UI.Library.Equations.ULS;
using BelveZa.Steel.UI.Library.Equations.Fire;
using BelveZa.Steel.UI.Library.Equations.SLS;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.UI.Library.Factories;
public static class EquationUserControlFactory
{
	/// <summary>
	/// Returns a new control on each call and keeps no state, so callers can rebuild a view freely.
	/// The uncalculated check runs before the switch, so no type-specific control is handed a
	/// calculation without results.
	/// </summary>
	public static UserControl GetEquationUserControl(ISteelCalculation Calculation, LoadCombination LoadCombination)
	{
		if (!Calculation.Calculated)
			return new CalculationErrorBoxUC(Calculation);
		// Cases are tested top to bottom and the first match wins. If one calculation type derives
		// from another listed here, the derived case must stay above its base. C# rejects a case
		// that an earlier case already covers, so reordering can stop the build.
		switch (Calculation)
		{
			//Section 6.2 Cross section
			case CS_BendingAndShearBase casted:
				return new CS_BendingAndShearBaseUC(casted, LoadCombination);
			case CS_BendingMomentBase casted:
				return new CS_BendingMomentBaseUC(casted, LoadCombination);
			case CS_ShearBase casted:
				return new CS_ShearBaseUC(casted, LoadCombination);
			case CS1034_ShearBuckling casted:
				return new CS_ShearBucklingUC(casted, LoadCombination);
			case CS_ElasticStress_Base casted:
				return new ElasticStressUC(casted, LoadCombination);
			case ST_LTBBase casted:
				return new ST_LTBBaseUC(casted, LoadCombination);
			case ST1202_LTBGeneral casted:
				return new ST1202_LTBGeneralUC(casted, LoadCombination);
			case CS1041_TorsionAndShear casted:
				return new TorsionAndShearUC(casted, LoadCombination);
			case CS1040_Torsion casted:
				return new TorsionUC(casted, LoadCombination);
			case CS1000_Tension casted:
				return new CS1000_TensionUC(casted, LoadCombination);
			case CS1060_BendingAndAxialForce casted:
				return new CS1060_BendingAndAxialForceUC(casted, LoadCombination);
			case CS1061_BendingAndAxialForce casted:
				return new CS1061_BendingAndAxialForceUC(casted, LoadCombination);
			case CS1062_BendingAndAxialForce casted:
				return new CS1062_BendingAndAxialForceUC(casted, LoadCombination);
			case CS1063_BiaxialBendingISections casted:
				return new CS1063_BiaxialBendingISectionsUC(casted, LoadCombination);
			case CS1070_BendingShearAndAxialForce casted:
				return new CS1070_BendingShearAndAxialForceUC(casted, LoadCombination);
			case CS_CompressionBase casted:
				return new CS_CompressionBaseUC(casted, LoadCombination);
			// The two axis variants below share one control type. Only the calculation instance
			// passed in tells that control which axis it shows.
			case ST1320_BendingAndCompressionYAxis casted:
				return new ST_BendingAndCompressionUC(casted, LoadCombination);
			case ST1321_BendingAndCompressionZAxis casted:
				return new ST_BendingAndCompressionUC(casted, LoadCombination);
			case ST_BucklingBase casted:
				return new ST_BucklingBaseUC(casted, LoadCombination);
			// Plain buckling bases and torsional buckling bases both render through the same
			// buckling control.
			case ST_TorsionalBucklingBase casted:
				return new ST_BucklingBaseUC(casted, LoadCombination);

			//Section 7.2 SLS
			case SE_DeflectionBase casted:
				return new SE_DeflectionBaseUC(casted, LoadCombination);
			case SE2010_NaturalFrequency casted:
				return new SE2010_NaturalFrequencyUC(casted, LoadCombination);

			//Section 4 Fire
			case FR_BendingMomentBase casted:
				return new FR_BendingMomentBaseUC(casted, LoadCombination);
			case FR_ElasticStress_Base casted:
				return new FR3100_ElasticStressUC(casted, LoadCombination);
			case FR_LTBBase casted:
				return new FR_LTBBaseUC(casted, LoadCombination);
			case FR_ShearBase casted:
				return new FR_ShearBaseUC(casted, LoadCombination);
			case FR_TorsionBase casted:
				return new FR_TorsionBaseUC(casted, LoadCombination);
			case FR3041_TorsionAndShear casted:
				return new FR3041_TorsionAndShearUC(casted, LoadCombination);
			case FR3050_BendingAndShear casted:
				return new FR3050_BendingAndShearUC(casted, LoadCombination);
			case FR3052_BendingShearAndTorsion casted:
				return new FR3052_BendingShearAndTorsionUC(casted, LoadCombination);
			case FR_TensionBase casted:
				return new FR_TensionBaseUC(casted, LoadCombination);
			case FR3320_BendingAndCompression casted:
				return new FR3320_BendingAndCompressionUC(casted, LoadCombination);
			case FR3321_BendingAndCompression_Class3 casted:
				return new FR3321_BendingAndCompression_Class3UC(casted, LoadCombination);
			case FR3322_BendingAndCompression_Class4 casted:
				return new FR3322_BendingAndCompression_Class4UC(casted, LoadCombination);
			case FR_BendingAndShearBase casted:
				return new FR_BendingAndShearBaseUC(casted, LoadCombination);
			case FR_BucklingBase casted:
				return new FR_BucklingBaseUC(casted, LoadCombination);
			case FR_CompressionBase casted:
				return new FR_CompressionBaseUC(casted, LoadCombination);

			// Any calculation type not matched above still gets a control, including new types
			// added later. Such a calculation is shown through the fallback instead of throwing.
			default:
				return new DefaultFallBackUC(Calculation, LoadCombination);
		}
	}
}
