/*
 * Fills the fire biaxial-shear panel for sections with stirrups. The constructor loads the XAML,
 * then sets the title and a load-combination-dependent location line. It then renders the biaxial
 * utilization equation followed by Eq6_8 for the y-axis and z-axis sub-checks as images. Each
 * image's tooltip comes from the same equation object as its LaTeX.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire
{
    public partial class FireBiaxialShearEquationWithStirrupUC : UserControl
    {

        public FireBiaxialShearEquationWithStirrupUC(Section6_2_3_WithStirrups_BiaxialShear_Fire model, LoadCombination loadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // The location text comes from the model, with positions formatted by the x-axis
            // converter and forces by the force converter.
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
                      UnitService.XAxesConverter,
                      UnitService.ForceConverter);
            string eqText0 = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(eqText0, 15);
            UtilizationImage.ToolTip = model.Eq_BiaxialShearUtilization.GetEq_BiaxialShearUtilizationToolTip();


            // y
            string vRdy_Text = model.Section6_2_3_WithStirrups_YAxis_Fire.Eq6_8.GetEquationLatexStringWithResults(UnitService.ForceConverter,"y");

            VRdYImage.Source = EquationImageFactory.GetEquationsAsImage(vRdy_Text, 15);
            VRdYImage.ToolTip = model.Section6_2_3_WithStirrups_YAxis_Fire.Eq6_8.GetToolTip_Eq6_8_Text();
            // z
            string vRdz_Text = model.Section6_2_3_WithStirrups_ZAxis_Fire.Eq6_8.GetEquationLatexStringWithResults(UnitService.ForceConverter,"z");
            VRdZImage.Source = EquationImageFactory.GetEquationsAsImage(vRdz_Text, 15);
            VRdZImage.ToolTip = model.Section6_2_3_WithStirrups_ZAxis_Fire.Eq6_8.GetToolTip_Eq6_8_Text();
        }
    }
}
