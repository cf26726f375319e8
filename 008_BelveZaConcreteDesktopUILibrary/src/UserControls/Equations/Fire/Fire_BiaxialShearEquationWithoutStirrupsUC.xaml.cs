/*
 * Fills the fire biaxial-shear panel for sections without stirrups. The constructor loads the
 * XAML, sets the title, and sets the sectional-force location for the given load combination. It
 * then renders five LaTeX equations to images: the biaxial utilization, then Eq6_2a and Eq6_2b for
 * each of the y and z axes. The VRd1 images always hold Eq6_2a and the VRd2 images hold Eq6_2b.
 * Every tooltip is taken from the same equation object that produced its image.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire
{
    public partial class FireBiaxialShearEquationWithoutStirrupsUC : UserControl
    {
        
        public FireBiaxialShearEquationWithoutStirrupsUC(Section6_2_2_WithoutStirrups_BiaxialShear_Fire model, LoadCombination loadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
                      UnitService.XAxesConverter,
                      UnitService.ForceConverter);


            // The utilization equation is formatted with the utilization converter, while the four
            // resistance equations below use the force converter.
            string eqText = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(eqText,
                                                                               15);
            UtilizationImage.ToolTip = model.Eq_BiaxialShearUtilization.GetEq_BiaxialShearUtilizationToolTip();
            // y axis
            string vRdy_2aText = model.Section6_2_2_WithoutStirrups_YAxis_Fire.Eq6_2a.GetEquationLatexStringWithResults(UnitService.ForceConverter, "y");

            VRd1YImage.Source = EquationImageFactory.GetEquationsAsImage(vRdy_2aText,
                                                                         15);
            VRd1YImage.ToolTip = model.Section6_2_2_WithoutStirrups_YAxis_Fire.Eq6_2a.GetToolTip_2a_Text();

            // Eq6_2b of the same y-axis sub-check fills the second y image, and its tooltip comes
            // from GetToolTip_2b_Text.
            string vRdy_2bText = model.Section6_2_2_WithoutStirrups_YAxis_Fire.Eq6_2b.GetEquationLatexStringWithResults(UnitService.ForceConverter, "y");

            VRd2YImage.Source = EquationImageFactory.GetEquationsAsImage(vRdy_2bText,
                                                                         15);
            VRd2YImage.ToolTip = model.Section6_2_2_WithoutStirrups_YAxis_Fire.Eq6_2b.GetToolTip_2b_Text();

            // z axis
            string vRdz_2aText = model.Section6_2_2_WithoutStirrups_ZAxis_Fire.Eq6_2a.GetEquationLatexStringWithResults(UnitService.ForceConverter, "z");


            VRd1ZImage.Source = EquationImageFactory.GetEquationsAsImage(vRdz_2aText,
                                                                         15);
            VRd1ZImage.ToolTip = model.Section6_2_2_WithoutStirrups_ZAxis_Fire.Eq6_2a.GetToolTip_2a_Text();


            // This is the last of the five images. Every image in this control uses 15 as the
            // second factory argument.
            string vRdz_2bText = model.Section6_2_2_WithoutStirrups_ZAxis_Fire.Eq6_2b.GetEquationLatexStringWithResults(UnitService.ForceConverter, "z");

            VRd2ZImage.Source = EquationImageFactory.GetEquationsAsImage(vRdz_2bText,
                                                                         15);
            VRd2ZImage.ToolTip = model.Section6_2_2_WithoutStirrups_ZAxis_Fire.Eq6_2b.GetToolTip_2b_Text();
        }
    }
}
