/*
 * Builds the WPF panel for a cross-section bending-moment check from model.Section6_2_5. It shows
 * the design moment with its location, the Eq6_12 utilization image and the Eq_McRd resistance
 * image, and each image gets a tooltip. Moments are formatted with the bending-moment converter
 * and the ratio with the utilization converter.
 */
using BelveZa.Steel.Library.Models.Interfaces;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
	/// <summary>
	/// Interaction logic for CS_BendingMomentBaseUC.xaml
	/// </summary>
	public partial class CS_BendingMomentBaseUC : UserControl
	{
		private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;
		public CS_BendingMomentBaseUC(BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingMoment.CS_BendingMomentBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
		{
			InitializeComponent();
			Title.Text = model.Description;

			LocationTextBlock.Text = "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MEd, true) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

			string eq = model.Section6_2_5.Eq6_12.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
			UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);

			string eqMRD = model.Section6_2_5.Eq_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
			MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqMRD);
			// The resistance tooltip is its own control, IEq_McRdToolTip, built from the equation
			// object rather than from formatted text.
			MRdImage.ToolTip = new IEq_McRdToolTip(model.Section6_2_5.Eq_McRd);

			// The tooltip lists MEd taken from the model and McRd taken from Eq6_12, both with
			// units.
			UtilizationImage.ToolTip = new SimpleToolTip(model.Section6_2_5.Eq6_12.EquationNo, "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.MEd, true) + "\nM_{c,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_5.Eq6_12.McRd, true));
		}
	}
}
