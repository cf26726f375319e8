/*
 * Builds the fire-design detail view for a class 4 section under combined bending and axial
 * compression from the two interaction checks held by the model, Eq4_21cClass4 and Eq4_21dClass4.
 * The constructor fills the title and a location line from the section forces, renders each
 * check's LaTeX string with results as an image, and attaches a tooltip listing that check's
 * inputs, all formatted through the default UnitService. It then shows k_y, k_z and k_LT, and ends
 * by comparing k_z across the two checks, throwing if they disagree.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire;

public partial class FR3322_BendingAndCompression_Class4UC : UserControl
{
    private readonly UnitService _unitService = UnitService.Default;
    public FR3322_BendingAndCompression_Class4UC(FR3322_BendingAndCompression_Class4 model, LoadCombination LoadCombination)
    {
        // InitializeComponent must run first because it creates the named XAML elements (Title,
        // the images, the text blocks) that the rest of the constructor assigns.
        InitializeComponent();
        Title.Text = model.Description;
        // Location line shows the axial force and both bending moments of the section, each
        // through its own converter, then appends the helper's location text for this load
        // combination.
        LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) +
            ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) +
            ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd) +
            ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

        // Each check returns a LaTeX string already filled with its results, with utilization
        // formatted by the utilization converter, and the helper turns it into the image source.
        string equation4_21c = model.Eq4_21cClass4.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(equation4_21c);
        
        string equation4_21d = model.Eq4_21dClass4.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
        UtilizationImage2.Source = CalculationDetailsHelper.GetEquationAsImage(equation4_21d);
        
        // Tooltip lists one input per line: dimensioned values pass through unit converters, while
        // dimensionless factors such as χ, k and γ use the N3 format, three decimals in the
        // current culture.
        UtilizationImage1.ToolTip = new SimpleToolTip(model.Eq4_21cClass4.EquationNo, "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21cClass4.NfiEd) +
            "\nχ_{min,Fi} = " + model.Eq4_21cClass4.ChiMinFi.ToString("N3") +
            "\nA_{eff} = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21cClass4.Aeff) +
            "\nk_{y} = " + model.Eq4_21cClass4.ky.ToString("N3") +
            "\nM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.MyfiEd) +
            "\nΔM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.DeltaMyEd) +
            "\nW_{eff,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21cClass4.Weffy) +
            "\nk_{z} = " + model.Eq4_21cClass4.kz.ToString("N3") +
            "\nM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.MzfiEd) +
            "\nΔM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21cClass4.DeltaMzEd) +
            "\nW_{eff,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21cClass4.Weffz) +
            "\nk_{p,02,θ} = " + model.Eq4_21cClass4.kp02_Theta.ToString("N3") +
            "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21cClass4.fy) +
            "\nϒ_{M,fi} = " + model.Eq4_21cClass4.GammaMfi.ToString("N3"));
        
        // Same layout as the first tooltip, but it lists the lateral-torsional inputs χ_z, k_LT
        // and χ_LT of the second check in place of χ_min.
        UtilizationImage2.ToolTip = new SimpleToolTip(model.Eq4_21dClass4.EquationNo, "N_{fi,Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_21dClass4.NfiEd) +
            "\nχ_{z,Fi} = " + model.Eq4_21dClass4.ChiZFi.ToString("N3") +
            "\nA = " + _unitService.AreaConverter.GetDisplayString(model.Eq4_21dClass4.Aeff) +
            "\nk_{LT} = " + model.Eq4_21dClass4.kLT.ToString("N3") +
            "\nM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.MyfiEd) +
            "\nΔM_{y,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.DeltaMyEd) +
            "\nW_{eff,y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21dClass4.Weffy) +
            "\nχ_{LTz,fi} = " + model.Eq4_21dClass4.ChiLTfi.ToString("N3") + 
            "\nk_{z} = " + model.Eq4_21dClass4.kz.ToString("N3") +
            "\nM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.MzfiEd) +
            "\nΔM_{z,fi,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_21dClass4.DeltaMzEd) +
            "\nW_{eff,z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Eq4_21dClass4.Weffz) +
            "\nk_{p,02,θ} = " + model.Eq4_21dClass4.kp02_Theta.ToString("N3") +
            "\nf_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq4_21dClass4.fy) +
            "\nϒ_{M,fi} = " + model.Eq4_21dClass4.GammaMfi.ToString("N3"));

        // k_y and k_z are read from Eq4_21cClass4 and k_LT from Eq4_21dClass4, so k_z shown here
        // relies on the check below.
        KyTextBlock.Text = "k_{y} = " + model.Eq4_21cClass4.ky.ToString("N3");
        KzTextBlock.Text = "k_{z} = " + model.Eq4_21cClass4.kz.ToString("N3");
        KltTextBlock.Text = "k_{LT} = " + model.Eq4_21dClass4.kLT.ToString("N3");

        // check if kz values are different
        if (model.Eq4_21cClass4.kz.ToString("N3") != model.Eq4_21dClass4.kz.ToString("N3"))
        {
            // The comparison is on N3 strings, so 1.2341 and 1.2344 both give 1.234 and pass,
            // while values that differ after rounding stop construction with a plain
            // System.Exception.
            throw new System.Exception("Variable Kz on BendingAndCompression");
        }
    }

}
