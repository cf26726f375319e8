/*
 * Builds the WPF panel for a cross-section shear check from model.Section6_2_6. It shows the
 * design shear with its location, the Eq6_17 utilization image and the Eq_VcRd resistance image.
 * Forces go through the force converter and the ratio through the utilization converter. The
 * resistance tooltip is a Section6_2_6Tooltip that receives the whole section object, not only
 * Eq_VcRd.
 */
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
	/// <summary>
	/// Interaction logic for CS_ShearBaseUC.xaml
	/// </summary>
	public partial class CS_ShearBaseUC : UserControl
	{
		private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;
		public CS_ShearBaseUC(BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear.CS_ShearBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
		{
			InitializeComponent();
			Title.Text = model.Description;

			LocationTextBlock.Text = "V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.VEd, true) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

			string eq = model.Section6_2_6.Eq6_17.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
			UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);
			string eqVRD = model.Section6_2_6.Eq_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
			VRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqVRD);
			VRdImage.ToolTip = new Section6_2_6Tooltip(model.Section6_2_6);
			// The tooltip reads VEd and VcRd from Eq6_17, while the location line above reads VEd
			// from the model.
			UtilizationImage.ToolTip = new SimpleToolTip(model.Section6_2_6.Eq6_17.EquationNo, "V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_6.Eq6_17.VEd, true) + "\nV_{c,Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_6.Eq6_17.VcRd, true));
		}
	}
}
