/*
 * Fills a deflection check panel: title, a location string from the model and combination, beam
 * type, deflection and reference length. It then builds the relative-deflection LaTeX string and
 * renders it to an image.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.Models;
using System.Windows.Controls;


namespace BelveZa.Steel.DesktopUI.Library.Equations.SLS;

/// <summary>
/// Interaction logic for SE_DeflectionBaseUC.xaml
/// </summary>
public partial class SE_DeflectionBaseUC : UserControl
{

    private readonly UnitService _unitService = UnitService.Default; // Singleton instance for conversions

    public SE_DeflectionBaseUC(SE_DeflectionBase model, LoadCombination LoadCombination)
    {
        InitializeComponent();

        this.Title.Text = model.Description;
        this.LocationTextBlock.Text = EquationDetailsHelpers.GetLocationString(model, LoadCombination);

        this.BeamTypeText1.Text = $"{model.BeamSection.BeamType}";
        this.UzEdText1.Text = $"{model.GetDeflectionString(_unitService.GeometryConverter, true)}";
        // The reference length goes through the x-axis converter and is shown as "L = …".
        this.RefLengthText1.Text = $"L = {_unitService.XAxesConverter.GetDisplayString(model.ReferenceLength)}";

        string utilization = "";
        // The two calls differ only in their last argument, which is true only when a load
        // combination is present.
        if(LoadCombination == null)
        {
            utilization = model.GetRelativeDeflectionLatexStringWithResults(_unitService.RelativeDeflectionConverter, _unitService.GeometryConverter, false);
        }
        else
        {
            utilization = model.GetRelativeDeflectionLatexStringWithResults(_unitService.RelativeDeflectionConverter, _unitService.GeometryConverter, true);
        }

        UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(utilization, 15);
    }
}
