/*
 * Fills the fire biaxial-shear panel for sections with stirrups and concrete. The constructor
 * loads the XAML, then sets the title and the sectional-force location for the given load
 * combination. It then renders three LaTeX equations to images: the biaxial utilization, and Eq6_9
 * of the y-axis and z-axis sub-checks. Each image takes its tooltip from the same equation object
 * that produced its LaTeX, so the picture and its hover text stay in step.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire
{
    public partial class FireBiaxialShearEquationWithStirrupConcreteUC : UserControl
    {
        public FireBiaxialShearEquationWithStirrupConcreteUC(Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire model, LoadCombination loadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // The model builds this text from the load combination, passing positions through the
            // x-axis converter and forces through the force converter.
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
                      UnitService.XAxesConverter,
                      UnitService.ForceConverter);
            string eqText0 = model.Eq_BiaxialShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(eqText0, 15);
            UtilizationImage.ToolTip = model.Eq_BiaxialShearUtilization.GetEq_BiaxialShearUtilizationToolTip();


            // y
            string vRdy_Text = model.Section6_2_3_WithStirrupsConcrete_YAxis_Fire.Eq6_9.GetEquationLatexStringWithResults(UnitService.ForceConverter, "y");

            // The factory call uses the same 15 for all three images in this control.
            VRdYImage.Source = EquationImageFactory.GetEquationsAsImage(vRdy_Text, 15);
            VRdYImage.ToolTip = model.Section6_2_3_WithStirrupsConcrete_YAxis_Fire.Eq6_9.GetToolTip_Eq6_9_Text();
            // z
            string vRdz_Text = model.Section6_2_3_WithStirrupsConcrete_ZAxis_Fire.Eq6_9.GetEquationLatexStringWithResults(UnitService.ForceConverter, "z");
            VRdZImage.Source = EquationImageFactory.GetEquationsAsImage(vRdz_Text, 15);
            VRdZImage.ToolTip = model.Section6_2_3_WithStirrupsConcrete_ZAxis_Fire.Eq6_9.GetToolTip_Eq6_9_Text();
        }
    }
}
