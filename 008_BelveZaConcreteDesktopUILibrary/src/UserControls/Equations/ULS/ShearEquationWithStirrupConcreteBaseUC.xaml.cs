/*
 * Builds the same card as the stirrup shear control, but for a concrete-governed model, so it
 * shows equation 6.9 instead of 6.8 for the resistance. The title, force location and utilization
 * are filled the same way from the model and load combination. Each equation is turned into LaTeX
 * with its results, rendered to an image and given a matching tooltip.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class ShearEquationWithStirrupConcreteBaseUC
    {
        public ShearEquationWithStirrupConcreteBaseUC(Section6_2_3_WithStirrupsConcrete_Base model, LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

            var utilizationString = model.Eq_ShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);
            UtilizationImage.ToolTip = Section6_2Extension.GetToolTip_IEq_ShearUtilization(model.Eq_ShearUtilization);

            // Resistance values are formatted with the force converter, while the utilization
            // above uses the utilization converter.
            var VRdString = model.Eq6_9.GetEquationLatexStringWithResults(UnitService.ForceConverter);
            VRdImage.Source = EquationImageFactory.GetEquationsAsImage(VRdString);
            VRdImage.ToolTip = Section6_2Extension.GetToolTip_Eq6_9_Text(model.Eq6_9);
        }
    }
}
