/*
 * Builds the WPF panel for an elastic stress check from model.Section6_2_1. It shows the location
 * text, the section's own utilization equation, and separate images for sigma x,Ed and tau Ed. The
 * main equation's tooltip is titled with SectionNo instead of an equation number and lists sigma
 * x,Ed, fy, gamma M0 and tau Ed.
 */
using BelveZa.Steel.Library.Models.Interfaces;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
	/// <summary>
	/// Interaction logic for ElasticStressUC.xaml
	/// </summary>
	public partial class ElasticStressUC : UserControl
	{
		private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;
		public ElasticStressUC(BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress.CS_ElasticStress_Base model, BelveZa.Library.Models.LoadCombination LoadCombination)
		{
			InitializeComponent();
			Title.Text = model.Description;
			// No force appears in this line, only the location from EquationDetailsHelpers.
			LocationTextBlock.Text = EquationDetailsHelpers.GetLocationString(model, LoadCombination);

			string eq = model.Section6_2_1.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
			EqImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);

			// Both stress images use text built here rather than text from an equation object,
			// with each value formatted by the stress converter including its unit.
			string eqSxEd = "\\sigma_{x,Ed}= " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd, true);
			xEdImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqSxEd);

			string eqTauEd = "\\tau_{Ed}= " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed, true);
			EdImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqTauEd);

			// Gamma M0 is the one value printed with N3 instead of a converter, so it carries no
			// unit.
			EqImage.ToolTip = new Equations.ToolTip.SimpleToolTip(model.Section6_2_1.SectionNo, 
				"σ_{X,Ed} = " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd, true) +
				"\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Fy, true) +
				"\nϒ_{M0} = " + model.Section6_2_1.GammaM0.ToString("N3") +
				"\nτ_{Ed} = " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed, true)
				);
		}
	}
}
