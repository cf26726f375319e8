/*
 * Fills a tooltip with the inputs of the torsion longitudinal-reinforcement check, set once in the
 * constructor. It totals the perimeter bar areas itself. It reads the remaining values from the
 * nested Eq6_28_TRd model, formatting them through the unit service converters.
 */
using System.Linq;
using System.Windows.Controls;
using BelveZa.Concrete.Library.Models.Reinforcement;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;

public partial class Section6_3_Eq6_28_TRdToolTip
{
    public Section6_3_Eq6_28_TRdToolTip(BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion.Section6_3_TorsionLongitudinal model)
    {
        InitializeComponent();
        // The header uses the model's description and section number, not an equation number.
        HeaderTextBlock.Text = $"{model.Description} - {model.SectionNo}";
        // Adds Rebar.As over all perimeter bars; an empty list gives zero.
        var sum = model.PerimeterReinforcement.Sum<LongitudinalReinforcement>(item => item.Rebar.As);
        sumAslTextBlock.SubscriptText = "ΣA_{sl} = " + AreaConverter.GetDisplayString(sum, showUnits: true);
        // Doubled braces in the interpolated string emit a literal "f_{yd}"; the value text comes
        // from the model's own method using the stress converter.
        FydTextBlock.SubscriptText = $"f_{{yd}} = {model.Eq6_28_TRd.GetFydString(StressConverter)}";
        UkTextBlock.SubscriptText = "u_{k} = " + GeometryConverter.GetDisplayString(model.Eq6_28_TRd.uk, showUnits: true);
        AkTextBlock.SubscriptText = "A_{k} = " + AreaConverter.GetDisplayString(model.Eq6_28_TRd.Ak, showUnits: true);
        CotThetaTextBlock.SubscriptText = "cot(θ) = " + model.Eq6_28_TRd.CotTheta.ToString("N2");
    }
}
