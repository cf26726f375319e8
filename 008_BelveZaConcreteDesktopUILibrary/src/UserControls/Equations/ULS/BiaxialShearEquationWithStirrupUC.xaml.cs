/*
 * Shows a biaxial shear check for a section with stirrups as a read-only panel, built once in the
 * constructor. It fills the title and location text, then renders three equation images with
 * tooltips. The images are the combined biaxial utilization and the Eq6_8 result of the y-axis and
 * z-axis sub-models. Its layout matches the control built from
 * Section6_2_3_WithStirrupsConcrete_BiaxialShear, but it reads Eq6_8 where that control reads
 * Eq6_9.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;
using System.Windows.Media;


namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
	/// <summary>
	/// Interaction logic for BiaxialShearEquationWithStirrupUC.xaml
	/// </summary>
	public partial class BiaxialShearEquationWithStirrupUC : UserControl
	{
		public BiaxialShearEquationWithStirrupUC(Section6_2_3_WithStirrups_BiaxialShear model, LoadCombination loadCombination)
		{
			// This creates the named XAML elements, so every assignment below depends on it
			// running first.
			InitializeComponent();

			Title.Text = model.Description;
			LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

			// Utilization values are formatted through UtilizationConverter, while the two axis
			// resistances below use ForceConverter.
			var basicEquation1 = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
			UtilizationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation1, 15, "Segoe UI");
			UtilizationImage.ToolTip = model.Eq_BiaxialShearUtilization.GetEq_BiaxialShearUtilizationToolTip();


			// Passing "y" here and "z" below labels the same Eq6_8 output for each axis. Swapping
			// the labels would put the wrong axis name on the wrong result.
			var basicEquation2 = model.Section6_2_3_WithStirrups_YAxis.Eq6_8.GetEquationLatexStringWithResults(UnitService.ForceConverter,"y");
			VRdYImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation2, 15, "Segoe UI");
			VRdYImage.ToolTip = model.Section6_2_3_WithStirrups_YAxis.Eq6_8.GetToolTip_Eq6_8_Text();

			var basicEquation3 = model.Section6_2_3_WithStirrups_ZAxis.Eq6_8.GetEquationLatexStringWithResults(UnitService.ForceConverter, "z");
			VRdZImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation3, 15, "Segoe UI");
			VRdZImage.ToolTip = model.Section6_2_3_WithStirrups_ZAxis.Eq6_8.GetToolTip_Eq6_8_Text();
		}
	}
}
