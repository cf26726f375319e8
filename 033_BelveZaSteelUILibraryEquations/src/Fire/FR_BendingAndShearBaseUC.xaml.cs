/*
 * Shows the fire-design check for combined bending and shear: the constructor writes the title and
 * a location line with M_y,Ed and V_z,Ed, renders the utilization equation with results as an
 * image, and renders one line holding the reduced moment resistance M_{Rd,Reduced,Fy}.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire;

public partial class FR_BendingAndShearBaseUC : UserControl
{
    private readonly UnitService _unitService = UnitService.Default;
    public FR_BendingAndShearBaseUC(FR_BendingAndShearBase model, LoadCombination LoadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.Text = "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) +
            ", V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd) +
            ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

        string equation4_1 = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation4_1);

        // MRdReducedFy is joined by plain string conversion, with no unit converter and no fixed
        // number of decimals.
        string equation_Mv_Rd = "M_{Rd,Reduced,Fy} = " + model.Eq_BendingAndShearCapacity.MRdReducedFy;
        EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Mv_Rd);
    }

}
