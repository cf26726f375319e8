/*
 * Computes the Eq. 6.66 interaction utilization as the sum of an axial ratio and a bending ratio,
 * each capacity reduced by χop and divided by γM1. It is evaluated once in the constructor and
 * then shown rounded or in LaTeX.
 */
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;

public class Eq6_66_GMUtilization : IEq6_3_4_GMUtilization
{
	//Latex symbolstring = Latex-symbolstring\frac....
	public string EquationLatexString { get; } = "\\frac{N_{Ed}}{\\chi_{op} \\cdot N_{Rk} / \\gamma_{M1}} + \\frac{M_{y,Ed}}{\\chi_{op} \\cdot M_{y,Rk} / \\gamma_{M1}}";
	public string EquationNo { get; } = "Eq. 6.66";

	/// <summary>
	/// Constructor with signed NEd input
	/// </summary>		
	internal Eq6_66_GMUtilization(double NEd, double NRk, double chiOp, double MyEd, double MyRk, double gammaM1)
	{
		this.NEd = NEd;
		this.NRk = NRk;
		ChiOp = chiOp;
		this.MyEd = MyEd;
		this.MyRk = MyRk;
		GammaM1 = gammaM1;
		Utilization = GetUtilization();
		UtilizationString = GetUtilizationString();
	}

	public double NEd { get; }
	public double NRk { get; }
	public double ChiOp { get; }
	public double MyEd { get; }
	public double MyRk { get; }
	public double GammaM1 { get; }
	public double Utilization { get; }
	public string UtilizationString { get; }

	public string GetEquationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null)
	{
		return $"{EquationLatexString} = {DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter)}";
	}

	private double GetUtilization()
	{
		// Only the denominator factors are guarded, so a NaN force or moment passes and makes the
		// result NaN.
		if (ChiOp > 0 &&
			NRk > 0 &&
			MyRk > 0 &&
			GammaM1 > 0)
		{
			// Math.Abs makes negative and positive actions count alike. Example: NEd = -300, NRk =
			// 1000, χop = 0.6 and γM1 = 1.0 give 0.5; MyEd = 50 and MyRk = 200 add 50 / 120 =
			// 0.417, for a total of 0.917 shown as "0.92 ≤ 1.00".
			double axialComponent = Math.Abs(NEd) / (ChiOp * NRk / GammaM1);
			double bendingComponent = Math.Abs(MyEd) / (ChiOp * MyRk / GammaM1);
			double utilization = axialComponent + bendingComponent;
			return utilization;
		}
		return double.NaN;
	}
	private string GetUtilizationString()
	{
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
