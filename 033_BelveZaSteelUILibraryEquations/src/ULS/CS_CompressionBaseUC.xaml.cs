/*
 * Builds the WPF panel for a cross-section compression check from model.Section6_2_4. It shows the
 * design axial force with its location, the Eq6_9 utilization image and the resistance image from
 * Eq_NcRd. The resistance tooltip depends on which class Eq_NcRd is at runtime: Eq6_10_NcRd lists
 * A, and Eq6_11_NcRd lists A_eff.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
	/// <summary>
	/// Interaction logic for CS_CompressionBaseUC.xaml
	/// </summary>
	public partial class CS_CompressionBaseUC : UserControl
	{
		private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;
		public CS_CompressionBaseUC(BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Compression.CS_CompressionBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
		{
			InitializeComponent();
			Title.Text = model.Description;
			// The force is formatted with ForceConverter, and the location suffix comes from
			// EquationDetailsHelpers using the load combination.
			LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_4.NEd, true) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

			string eq = model.Section6_2_4.Eq6_9.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
			UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);

			// The resistance equation is formatted with the force converter, since N_c,Rd is a
			// force.
			string eqMRD = model.Section6_2_4.Eq_NcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
			EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eqMRD);

			// Each case builds a tooltip with fy through the stress converter, the area through
			// the area converter, and gamma M0 as a plain number with three decimals, so 1.0 shows
			// as 1.000.
			switch (model.Section6_2_4.Eq_NcRd)
            {
				case Eq6_10_NcRd Eq6_10_NcRd:
					EquationImage.ToolTip = new Equations.ToolTip.SimpleToolTip(Eq6_10_NcRd.EquationNo, 
							"f_{y} = " + _unitService.StressConverter.GetDisplayString(Eq6_10_NcRd.Fy, true) +
							"\nϒ_{M0} = " + Eq6_10_NcRd.GammaM0.ToString("N3") +
							"\nA = " + _unitService.AreaConverter.GetDisplayString(Eq6_10_NcRd.A, true)
					);
					break;
				case Eq6_11_NcRd Eq6_11_NcRd:
					EquationImage.ToolTip = new Equations.ToolTip.SimpleToolTip(Eq6_11_NcRd.EquationNo,
							"f_{y} = " + _unitService.StressConverter.GetDisplayString(Eq6_11_NcRd.Fy, true) +
							"\nϒ_{M0} = " + Eq6_11_NcRd.GammaM0.ToString("N3") +
							"\nA_{eff} = " + _unitService.AreaConverter.GetDisplayString(Eq6_11_NcRd.Aeff, true)
					);
					break;
				// Any other resistance type leaves EquationImage without a tooltip and raises no
				// error.
				default:
					break;
			}

			// The tooltip lists the two inputs of Eq6_9, NEd and NcRd, as forces with units.
			UtilizationImage.ToolTip = new Equations.ToolTip.SimpleToolTip(model.Section6_2_4.Eq6_9.EquationNo,
				"N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_4.Eq6_9.NEd, true) +
				"\nN_{c,Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_4.Eq6_9.NcRd, true)
				);
		}
	}
}
