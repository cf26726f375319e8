/*
 * Shows a biaxial shear check for a section with stirrups as a read-only panel, all built once in
 * the constructor. It first fills the title and force-location text from the model. It then turns
 * three LaTeX strings into images: the combined biaxial utilization, and the Eq6_9 result of the
 * y-axis and z-axis sub-models. Each image gets a tooltip from an extension method. Later changes
 * to the model are not shown, because nothing here reads it again.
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
	/// Interaction logic for BiaxialShearEquationWithStirrupConcreteUC.xaml
	/// </summary>
	public partial class BiaxialShearEquationWithStirrupConcreteUC : UserControl
	{
		public BiaxialShearEquationWithStirrupConcreteUC(Section6_2_3_WithStirrupsConcrete_BiaxialShear model, LoadCombination loadCombination)
		{
			// This must run first, because it creates the named elements (Title, LocationTextBlock
			// and the three images) that the lines below assign to.
			InitializeComponent();

			Title.Text = model.Description;
			LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

			var basicEquation1 = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
			// The cast to ImageSource throws InvalidCastException if the factory returns a
			// different type. Size 15 and "Segoe UI" are repeated for every equation image in
			// these controls.
			UtilizationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation1, 15, "Segoe UI");
			UtilizationImage.ToolTip = model.Eq_BiaxialShearUtilization.GetEq_BiaxialShearUtilizationToolTip();


			// The y and z calls use the same Eq6_9 type on different sub-models. The axis label
			// passed as the last argument is the only other difference between them.
			var basicEquation2 = model.Section6_2_3_WithStirrupsConcrete_YAxis.Eq6_9.GetEquationLatexStringWithResults(UnitService.ForceConverter,"y");
			VRdYImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation2, 15, "Segoe UI");
			VRdYImage.ToolTip = model.Section6_2_3_WithStirrupsConcrete_YAxis.Eq6_9.GetToolTip_Eq6_9_Text();

			var basicEquation3 = model.Section6_2_3_WithStirrupsConcrete_ZAxis.Eq6_9.GetEquationLatexStringWithResults(UnitService.ForceConverter, "z");
			VRdZImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation3, 15, "Segoe UI");
			VRdZImage.ToolTip = model.Section6_2_3_WithStirrupsConcrete_ZAxis.Eq6_9.GetToolTip_Eq6_9_Text();
		}
	}
}
