/*
 * Derives the general-method slenderness λop = √(αult,k / αcr,op) once, in the constructor, and
 * the LaTeX method appends it with two decimals.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;

public class Eq6_64_LambdaOp
{
	//Latex symbolstring = Latex-symbolstring\frac....
	public string EquationRtfString { get; } = "λop = √(αult,k / αcr,op)";
	public string EquationLatexString { get; } = "\\overline{\\lambda}_{op} = \\sqrt{ \\frac{\\alpha_{ult,k}}{\\alpha_{cr,op}}}";
	public string EquationNo { get; } = "Eq. 6.64";
	internal Eq6_64_LambdaOp(double alphaUltk, double alphaCrOp)
	{
		AlphaUltk = alphaUltk;
		AlphaCrOp = alphaCrOp;
		LambdaOp = getLambdaOp();
	}

	public double AlphaUltk { get; }
	public double AlphaCrOp { get; }
	public double LambdaOp { get; }

	public string GetEquationLatexStringWithResults()
	{
		return $"{EquationLatexString} = {LambdaOp.ToString("N2")}";
	}

	private double getLambdaOp()
	{
		// Both values must be positive and not NaN, otherwise NaN is returned, which also keeps
		// the square root away from a negative ratio. Example: 1.5 / 6.0 = 0.25, so λop = 0.5.
		if (!double.IsNaN(AlphaUltk) && AlphaUltk > 0 &&
			!double.IsNaN(AlphaCrOp) && AlphaCrOp > 0)
		{
			double chiOp = Math.Sqrt(AlphaUltk / AlphaCrOp);
			return chiOp;
		}
		return double.NaN;
	}
}
