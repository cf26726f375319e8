/*
 * Builds a card for a shear check without stirrups, showing the utilization and the two resistance
 * equations 6.2a and 6.2b as rendered LaTeX images with tooltips. When the model also carries the
 * national annex interface and its Beta is above 1, a third row shows the arch effect text.
 * Otherwise that row is collapsed, so the card has no empty gap.
 */
using System.Windows.Controls;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class ShearEquationWithoutStirrupsBaseUC : UserControl
    {
        public ShearEquationWithoutStirrupsBaseUC(Section6_2_2_WithoutStirrups_Base model, LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

            var utilizationString = model.Eq_ShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);
            UtilizationImage.ToolTip = Section6_2Extension.GetToolTip_IEq_ShearUtilization(model.Eq_ShearUtilization);

            var VRd1String = model.Eq6_2a.GetEquationLatexStringWithResults(UnitService.ForceConverter);
            VRd1Image.Source = EquationImageFactory.GetEquationsAsImage(VRd1String);
            VRd1Image.ToolTip = Section6_2Extension.GetToolTip_2a_Text(model.Eq6_2a);

            var VRd2String = model.Eq6_2b.GetEquationLatexStringWithResults(UnitService.ForceConverter);
            VRd2Image.Source = EquationImageFactory.GetEquationsAsImage(VRd2String);
            VRd2Image.ToolTip = Section6_2Extension.GetToolTip_2b_Text(model.Eq6_2b);

            //6.2.2(5) First dashed arch effect.
            if (model is ISection6_2_2_WithoutStirrups_DKNA modelDKNA && modelDKNA.Beta > 1)
            {
                LeftText.SubscriptText = Section6_2Extension.GetArchEffectBetaString(modelDKNA, UnitService.XAxesConverter);
            }
            else
            {
                // A zero height hides the row instead of leaving an empty arch text in it.
                row3.Height = new System.Windows.GridLength(0);
            }
        }
    }
}
