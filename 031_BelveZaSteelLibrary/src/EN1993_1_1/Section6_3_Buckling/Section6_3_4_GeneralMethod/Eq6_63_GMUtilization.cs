/*
 * Computes the general-method buckling utilization γM1 / (χop · αult,k) once, in the constructor,
 * and stores it with a two-decimal display string. The getters and the LaTeX method only read
 * those stored results.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;

public class Eq6_63_GMUtilization : IEq6_3_4_GMUtilization
{
	//Latex symbolstring = Latex-symbolstring\frac....
	public string EquationRtfString { get; } = "u = γM1 / (χop * αult,k) ≤ 1.00";
	public string EquationLatexString { get; } = "\\frac{\\gamma_{M1}}{\\chi_{op} \\cdot \\alpha_{ult,k}}";
	public string EquationNo { get; } = "Eq. 6.63";
	internal Eq6_63_GMUtilization(double chiOp, double alphaUltk, double gammaM1)
	{
		ChiOp = chiOp;
		AlphaUltk = alphaUltk;
		GammaM1 = gammaM1;
		// Utilization must be set before UtilizationString, because the string is built from it.
		Utilization = getUtilization();
		UtilizationString = getUtilizationString();
	}

	public double ChiOp { get; }
	public double AlphaUltk { get; }
	public double GammaM1 { get; }
	public double Utilization { get; }
	public string UtilizationString { get; }

	public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
	{
		return $"{EquationLatexString} = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
	}

	private double getUtilization()
	{
		// Any NaN or non-positive factor gives NaN instead of a result. Example: γM1 = 1.0, χop =
		// 0.8 and αult,k = 1.5 give 1.0 / 1.2 = 0.833.
		if (!double.IsNaN(ChiOp) && ChiOp>0 && 
			!double.IsNaN(AlphaUltk) && AlphaUltk>0 &&
			!double.IsNaN(GammaM1) && GammaM1>0)
		{
			double utilization = GammaM1 / (ChiOp * AlphaUltk);
			return utilization;
		}
		return double.NaN;
	}
	private string getUtilizationString()
	{
		// A NaN utilization yields an empty string, while 0.833 becomes "0.83 ≤ 1.00".
		if (!double.IsNaN(Utilization))
		{
			double utilizationRounded = Math.Round(Utilization, 2);
			return $"{utilizationRounded} ≤ 1.00";
		}
		else
		{
			return "";
		}
	}
}
