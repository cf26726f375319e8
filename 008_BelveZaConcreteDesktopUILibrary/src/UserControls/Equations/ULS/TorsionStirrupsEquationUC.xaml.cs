/*
 * Builds a card for the torsion check on stirrups, showing the utilization plus two resistance
 * equations. The TRds equation goes in the top image and the TRdmax limit in the bottom one. All
 * moment values go through the bending moment converter. The tooltips for both resistance images
 * come from calls on the model.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class TorsionStirrupsEquationUC
    {
        public TorsionStirrupsEquationUC(Section6_3_TorsionStirrups model, LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter);
            var utilizationString = model.Eq_TorsionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);

            // Uses the same two-line design torsion versus resistance tooltip as the longitudinal
            // torsion card.
            UtilizationImage.ToolTip = new TextBlockWithSubscript()
            {
                SubscriptText =
                    $@"T_{{Ed}}=" + UnitService.BendingMomentConverter.GetDisplayString(model.TEd) + "\n" +
                    $@"T_{{Rd}}=" + UnitService.BendingMomentConverter.GetDisplayString(model.TRd)
            };

            var eqTRds = model.GetTRdsEquationLatexStringWithResults(UnitService.BendingMomentConverter);
            TopImage.Source = EquationImageFactory.GetEquationsAsImage(eqTRds);
            TopImage.ToolTip = model.GetToolTip_TRd_Text();

            // The bottom image pairs the TRdmax equation with the tooltip named for equation 30.
            var eqTRdmax = model.GetTRdMaxEquationLatexStringWithResults(UnitService.BendingMomentConverter);
            BottomImage.Source = EquationImageFactory.GetEquationsAsImage(eqTRdmax);
            BottomImage.ToolTip = model.GetToolTip_30_Text();
        }
    }
}
