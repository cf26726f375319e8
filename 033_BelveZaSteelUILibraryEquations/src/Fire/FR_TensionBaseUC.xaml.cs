/*
 * Builds the detail panel for a fire tension check from a tension model and a load combination. It
 * sets a title and a location line, then renders two equations from LaTeX strings to images: the
 * utilization and the tension resistance. Each image gets a tooltip listing its input values, and
 * every quantity passes through a converter from the shared unit service.
 */
using BelveZa.Steel.Library;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;


namespace BelveZa.Steel.UI.Library.Equations.Fire;
public partial class FR_TensionBaseUC : UserControl
{
    /// <summary>
    /// Taken from UnitService.Default, so each value shown uses the units that default service
    /// currently holds.
    /// </summary>
    private readonly UnitService _unitService = UnitService.Default;
    public FR_TensionBaseUC(FR_TensionBase model, LoadCombination LoadCombination)
    {
        // Must run first, because it creates Title, LocationTextBlock and the image elements that
        // the lines below assign to.
        InitializeComponent();
        Title.Text = model.Description;        

        // Joins the force converter's string for NEd and the helper's location string for this
        // load combination, separated by a comma.
        LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.NEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
        var eq1_4_1_Latex = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq1_4_1_Latex);


        // The force converter is used here because this equation's result is a force, while the
        // utilization above uses the utilization converter.
        var input3_25_11_1_Latex = model.Eq_TensionResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
        EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(input3_25_11_1_Latex);
        // The two partial factors are plain numbers, formatted to three decimals rather than
        // passed through a converter.
        EquationImage.ToolTip = new SimpleToolTip(model.Eq_TensionResistance.EquationNo,
            $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Eq_TensionResistance.Fy)}\n" +
            $"ϒ_{{M0}} = {model.Eq_TensionResistance.GammeM0:N3}\n" +
            $"N_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq_TensionResistance.NRd)}\n" +
            $"ϒ_{{M,Fi}} = {model.Eq_TensionResistance.GammeMFi:N3}\n" +
            $"A = {_unitService.AreaConverter.GetDisplayString(model.Eq_TensionResistance.A)}");

        // Efid and Rfid appear under the axial-force labels and are formatted as forces.
        UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo,
            $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid)}\n" +
            $"N_{{fi,θ,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid)}");
    }
}
