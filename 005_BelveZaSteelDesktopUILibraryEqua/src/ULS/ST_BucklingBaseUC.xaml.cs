/*
 * Fills the buckling resistance view for flexural or torsional buckling. Each public constructor
 * first chains to the private one. That constructor initializes the controls and sets the title,
 * then either writes N_Ed with its location or shows the model's message and collapses the results
 * Grid. The public body then returns early unless buckling applies and its section result exists.
 * Otherwise it calls SetResults for the N_b,Rd and utilization images and fills the N_cr and χ
 * text blocks, plus L_s in the flexural case.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;

using BelveZa.Steel.Library.Models.Interfaces;
using System;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS;
public partial class ST_BucklingBaseUC
{
    /// <summary>
    /// Field initializers run before the chained private constructor's body, so the converters are
    /// ready when that body writes the location text.
    /// </summary>
    private readonly UnitService _unitService = UnitService.Default;

    /// <summary>
    /// Flexural buckling: N_b,Rd, the utilization, then N_cr, L_s and χ.
    /// </summary>
    public ST_BucklingBaseUC(ST_BucklingBase model, LoadCombination LoadCombination)
        : this(model, LoadCombination, model.IsProneToBuckling, model.GetMessage)
    {
        // This repeats the private constructor's condition. If buckling applies but Section6_3_1
        // is null, the location line and the visible Grid remain while the result controls stay
        // empty.
        if (!model.IsProneToBuckling || model.Section6_3_1 == null) return;
        SetResults(model.Section6_3_1.Eq_NbRd, model.Section6_3_1.Eq6_46_BucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
        NcrTextBlock.Text = "N_{cr} = " + _unitService.ForceConverter.GetDisplayString(model.Ncr);
        LsTextBlock.Text = "L_{s} = " + _unitService.XAxesConverter.GetDisplayString(model.Ls);
        chiTextBlock.Text = "χ = " + model.Section6_3_1.Eq6_49_Chi.Chi.ToString("N3");
    }

    /// <summary>
    /// Torsional buckling: as flexural buckling but with N_cr,T and χ_T, and no L_s.
    /// </summary>
    public ST_BucklingBaseUC(ST_TorsionalBucklingBase model, LoadCombination LoadCombination)
        : this(model, LoadCombination, model.IsProneToBuckling, model.GetMessage)
    {
        if (!model.IsProneToBuckling || model.Section6_3_1_4 == null) return;
        SetResults(model.Section6_3_1_4.Eq_NbRd, model.Section6_3_1_4.Eq6_46_BucklingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter));
        NcrTextBlock.Text = "N_{cr,T} = " + _unitService.ForceConverter.GetDisplayString(model.Ncr_T);
        chiTextBlock.Text = "χ_{T} = " + model.Section6_3_1_4.Eq6_49_Chi.Chi.ToString("N3");
    }

    /// <summary>
    /// Renders N_b,Rd with forces formatted by ForceConverter and adds a tooltip with f_y and γ_M1
    /// in N3, so 1.0 shows as 1.000. It then sets the already built utilization LaTeX as the second
    /// image.
    /// </summary>
    private void SetResults(IEq_NbRd eq_NbRd, string utilizationLatex)
    {
        EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq_NbRd.GetEquationLatexStringWithResults(_unitService.ForceConverter));
        EquationImage.ToolTip = new SimpleToolTip(eq_NbRd.EquationNo,
            "f_{y} = " + _unitService.StressConverter.GetDisplayString(eq_NbRd.Fy) + "\nϒ_{M1} = " + eq_NbRd.GammaM1.ToString("N3"));
        UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationLatex);
    }
  
    private ST_BucklingBaseUC(ISteelCalculation model, LoadCombination LoadCombination, bool isProneToBuckling, Func<GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Force>, string> GetMessage)
    {
        InitializeComponent();
        Title.Text = model.Description;
        if (isProneToBuckling)
        {
            LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)}, " +

                $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";
        }
        else
        {
            // The method group from the public constructor is called with the force converter, so
            // any force in the message uses the same units as the rest of the view.
            LocationTextBlock.Text = GetMessage(_unitService.ForceConverter);
            Grid.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
