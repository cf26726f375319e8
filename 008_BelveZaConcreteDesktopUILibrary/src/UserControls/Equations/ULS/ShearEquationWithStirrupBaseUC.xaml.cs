/*
 * Builds a card for a shear check with stirrups. The constructor takes the title and the force
 * location from the model for the given load combination. It then renders the utilization equation
 * and shear resistance equation 6.8 as LaTeX images, each with a tooltip. Utilization is formatted
 * with the utilization converter and resistance with the force converter.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class ShearEquationWithStirrupBaseUC
    {
        public ShearEquationWithStirrupBaseUC(Section6_2_3_WithStirrups_Base model, LoadCombination loadCombination)
        {
            // Must run first, because the named elements used below are only assigned inside it.
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

            var utilizationString = model.Eq_ShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);
            UtilizationImage.ToolTip = Section6_2Extension.GetToolTip_IEq_ShearUtilization(model.Eq_ShearUtilization);

            var VRdString = model.Eq6_8.GetEquationLatexStringWithResults(UnitService.ForceConverter);
            VRdImage.Source = EquationImageFactory.GetEquationsAsImage(VRdString);
            VRdImage.ToolTip = Section6_2Extension.GetToolTip_Eq6_8_Text(model.Eq6_8);
        }
    }
}
