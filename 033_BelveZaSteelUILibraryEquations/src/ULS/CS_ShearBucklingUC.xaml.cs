/*
 * Builds the WPF panel for a shear-buckling check on model.Eq6_22: the description as title, the
 * equation's comment text, and the equation image with a tooltip of hw, tw, epsilon and eta.
 * Unlike the other panels it keeps no unit service, so the equation string is built without a
 * converter. The tooltip values are plain numbers with three decimals and no units.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
	/// <summary>
	/// Interaction logic for CS_ShearBucklingUC.xaml
	/// </summary>
	public partial class CS_ShearBucklingUC : UserControl
	{
		public CS_ShearBucklingUC(CS1034_ShearBuckling model, BelveZa.Library.Models.LoadCombination LoadCombination)
		{
			InitializeComponent();
			Title.Text = model.Description;

			CommentTextBlock.Text = model.Eq6_22.Comment;

			string eq = model.Eq6_22.GetEquationLatexStringWithResults();
			UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq);

			UtilizationImage.ToolTip = new SimpleToolTip(model.Eq6_22.EquationNo, "h_{w} = " + model.Eq6_22.hw.ToString("N3")+ "\nt_{w} = " + model.Eq6_22.tw.ToString("N3") + "\nε = " + model.Eq6_22.Epsilon.ToString("N3")+ "\nη = " + model.Eq6_22.eta.ToString("N3"));
		}


	}
}
