/*
 * Builds a WPF panel for a combined bending-and-shear cross-section check: a title, a text line
 * with the design moment, design shear and location, then equation images for the utilization, the
 * reduced moment resistance and rho. The constructor picks what to show from the runtime type of
 * model.BendingAndShearCalculator, which it tests twice: once for the utilization image and once
 * for the resistance and rho images. Section6_2_8 and Section6_2_8_5 are the two types it handles.
 * Every equation string built here is passed to CalculationDetailsHelper.GetEquationAsImage, and
 * the result is set as an image source.
 */
using BelveZa.Steel.Library.Models.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_8_BendingAndShear;
using BelveZa.Steel.UI.Library.Equations.ToolTip;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
	/// <summary>
	/// Interaction logic for CS_BendingAndShearBaseUC.xaml
	/// </summary>
	public partial class CS_BendingAndShearBaseUC : UserControl
	{
		private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;
		public CS_BendingAndShearBaseUC(BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear.CS_BendingAndShearBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
		{
			// InitializeComponent has to run first, because Title, LocationTextBlock and the image
			// elements declared in the XAML are null until it does.
			InitializeComponent();
			Title.Text = model.Description;

			// Only MyEd and VzEd are read from the section's sectional force, through the moment
			// and force converters. The location suffix comes from EquationDetailsHelpers using
			// the load combination.
			LocationTextBlock.Text =
				"M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true) +
				", V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd, true) +
				", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
			
			// For Section6_2_8 the utilization comes from Eq6_12 on its reduced-yield bending
			// calculator, while Section6_2_8_5 exposes Eq6_12 directly. In both cases the tooltip
			// lists that equation's MEd and McRd.
			if (model.BendingAndShearCalculator is Section6_2_8 section6_2_8)
			{
				string eq = section6_2_8.BendingMomentCalculatorReducedFy.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
				UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);
				UtilizationImage.ToolTip = new SimpleToolTip(section6_2_8.BendingMomentCalculatorReducedFy.Eq6_12.EquationNo, "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(section6_2_8.BendingMomentCalculatorReducedFy.Eq6_12.MEd, true) + "\nM_{c,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(section6_2_8.BendingMomentCalculatorReducedFy.Eq6_12.McRd, true));
			}
			else if (model.BendingAndShearCalculator is Section6_2_8_5 section6_2_8_5)
			{
				string eq = section6_2_8_5.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
				UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);
				UtilizationImage.ToolTip = new SimpleToolTip(section6_2_8_5.Eq6_12.EquationNo, "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(section6_2_8_5.Eq6_12.MEd, true) + "\nM_{c,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(section6_2_8_5.Eq6_12.McRd, true));
			}
			else
			{
				// Any other calculator type falls back to the model's own utilization string and
				// gets no tooltip; the switch below then throws for that type.
				string eq = model.GetUtilizationLatexStringWithResults(_unitService.UtilizationConverter);
				UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);
			}

			// The case order here puts Section6_2_8_5 before Section6_2_8, the reverse of the
			// if-chain above.
			switch (model.BendingAndShearCalculator)
			{
				case Section6_2_8_5 reducedSection6_2_8_5:
					string eqMRD_5 = reducedSection6_2_8_5.Eq6_30.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
					// N3 prints three decimals, so a rho of 0.25 shows as 0.250.
					string eqP_5 = "\\rho = " + reducedSection6_2_8_5.Eq_Rho.rho.ToString("N3");

					MRdImage.ToolTip = new Equations.ToolTip.Eq6_30_MyVRdToolTip(reducedSection6_2_8_5.Eq6_30);
					MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqMRD_5);
					PImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqP_5);
					break;
				case Section6_2_8 reducedSection6_2_8:
					// This reduced-moment text is written out by hand and only its final value,
					// McRd from the reduced-yield calculator, is converted. The tooltip is a plain
					// string rather than a tooltip control.
					string eqMRD = "M_{Rd,red} = M_{Rd}\\cdot (1-\\rho) = " + _unitService.BendingMomentConverter.GetDisplayString(reducedSection6_2_8.BendingMomentCalculatorReducedFy.McRd, true);
					string eqP = "\\rho = " + reducedSection6_2_8.Eq_Rho.rho.ToString("N3");

					MRdImage.ToolTip = "ρ = " + reducedSection6_2_8.rho.ToString("N3");
					MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqMRD);
					PImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqP);
					break;
				default:
					// Reached for any calculator type other than the two handled ones, including
					// null, since null matches no type pattern.
					throw new Exception("Unknown Type");
			}
		}
	}
}
