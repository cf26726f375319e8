/*
 * Builds a card for the torsion check on longitudinal reinforcement. It shows the title, the force
 * location, a utilization image and a resistance image from the model's TRd equation. Torsional
 * moments are formatted with the bending moment converter throughout, both in the location string
 * and in the tooltip that compares design torsion with resistance.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class TorsionLongitudinalEquationUC
    {
        public TorsionLongitudinalEquationUC(Section6_3_TorsionLongitudinal model, LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter);
            var utilizationString = model.Eq_TorsionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);

            // The tooltip lists design torsion and resistance on two lines, in the same moment
            // units as the location string.
            UtilizationImage.ToolTip = new TextBlockWithSubscript() {SubscriptText =
                $@"T_{{Ed}}=" + UnitService.BendingMomentConverter.GetDisplayString(model.TEd) + "\n" +
                $@"T_{{Rd}}=" + UnitService.BendingMomentConverter.GetDisplayString(model.TRd)};

            var eqTRd = model.GetTRdEquationLatexStringWithResults(UnitService.BendingMomentConverter);
            TRdImage.Source = EquationImageFactory.GetEquationsAsImage(eqTRd);
            // The tooltip text comes from the longitudinal torsion extension, not from the model
            // itself.
            TRdImage.ToolTip = Section6_3_TorsionLongitudinalExtension.GetToolTipText(model);
        }
    }
}
