/*
 * Fills the fire panel for combined torsion and bending. The constructor loads the XAML and sets
 * the title. It then sets a location line for the load combination, formatted with x-axis,
 * bending-moment and force converters. Finally it renders the bending utilization equation as an
 * image and shows the reduced moment resistance as text.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire
{
    public partial class FireCombinedTorsionBendingEquationUC : UserControl
    {
        public FireCombinedTorsionBendingEquationUC(Section6_3_CombinedTorsionBending_Fire model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(LoadCombination, 
                                                                                    UnitService.XAxesConverter,
                                                                                    UnitService.BendingMomentConverter,
                                                                                    UnitService.ForceConverter);

            string eqText = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(eqText, 15);
            // The tooltip is built here rather than by the model. It holds two subscripted lines,
            // M_{Ed} and M_{Rd,Reduced}, joined by "\n", with both values formatted by the
            // bending-moment converter.
            UtilizationImage.ToolTip = new UIAddon.TextBlockWithSubscript { SubscriptText = @"M_{Ed}=" + UnitService.BendingMomentConverter.GetDisplayString(model.MEd, true) + "\n" +
                                                                                    @"M_{Rd,Reduced}=" + UnitService.BendingMomentConverter.GetDisplayString(model.MRd_Reduced, true) };
            
            // This is the same M_{Rd,Reduced} string as the tooltip's second line. It is placed in
            // LeftText so the value shows without hovering.
            string textRight = @"M_{Rd,Reduced}=" + UnitService.BendingMomentConverter.GetDisplayString(model.MRd_Reduced, true);
            LeftText.SubscriptText = textRight;
        }
    }
}
