/*
 * Builds the in-plane imperfection panel for a frame. It fills a title and a description, then
 * either explains why no imperfection is needed and hides the equation grid, or fills that grid
 * with LaTeX equations rendered as images, with tooltips. The constructor must call
 * InitializeComponent before SetEugliModel, because the named text blocks and images exist only
 * after the XAML loads. SetEugliModel applies three early exits in a fixed order: a null model,
 * then alpha_cr above 10, then lambda at or below 0.2. Each exit adds one line to the description.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.GlobalStability;
using BelveZa.Timber.Library.GlobalStability.Imperfections;
using BelveZa.Timber.Library.GlobalStability.Imperfections.EquivalentImperfections;
using EvmeLia.Migradoc.Library.Factories;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Imperfections;

/// <summary>
/// Interaction logic for EUGLI_Imperfection_e0.xaml
/// </summary>
public partial class EUGLI_Imperfection_e0 : UserControl
{
    public EUGLI_Imperfection_e0(Imperfection_e0 model, LoadCombination loadCombination, string criticalElement, string criricalCrossSectionX)
    {
        InitializeComponent();
        SetEugliModel(model, criticalElement, criricalCrossSectionX, loadCombination);
    }

    private void SetEugliModel(Imperfection_e0? eugliModel, string criricalElement, string criricalCrossSectionX, LoadCombination loadCombination)
    {
        // With a null model the fixed EN 1993-1-1 5.3.2 title is used; otherwise the model's
        // Description is shown as it is.
        EUGLITitle.Text = eugliModel?.Description ?? "In-Plane Buckling – Imperfections for Global Analysis of Frames (EN 1993-1-1 5.3.2)";
        EUGLIDescription.Text = "Global and local imperfection is based on the first critical buckling mode according to EN 1993-1-1 5.3.2(11).";


        if (eugliModel == null)
        {
            //Add text to grid
            EUGLIDescription.Text += "\nNo compression elements => No in-plane imperfection required.";
            this.EUGLIGrid.Visibility = Visibility.Hidden;
            return;
        }

        // The test is strict, so alpha_cr of exactly 10 still gets the full display. For a value
        // such as 12.34, the message shows 12.3.
        if (eugliModel.AlphaCr > 10)
        {
            //Add text to grid
            EUGLIDescription.Text += $"\nThe in-plane critical load factor {Math.Round(eugliModel.AlphaCr, 1)} is larger than 10, first order analysis is used - EN 1993-1-1 5.2.1.";
            this.EUGLIGrid.Visibility = Visibility.Hidden;
            return;
        }
        // If Lambda is null, the lifted comparison is false, so the code falls through to
        // rendering. A lambda of exactly 0.2 hides the grid.
        if (eugliModel.Lambda?.Lambda <= 0.2)
        {
            EUGLIDescription.Text += $"\nλ<0,2 => No in-plane imperfection required.";
            this.EUGLIGrid.Visibility = Visibility.Hidden;
            return;
        }

        // The location line is set only on the path that shows the equations, so hidden panels
        // keep the XAML default.
        EUGLILocationTextBlock.Text = $"Critical cross section: {criricalElement}, x = {criricalCrossSectionX}, {loadCombination.Name}";

        // EUGLI Equation image 
        var euglieq = eugliModel.GetEquationLatexStringWithResults(UnitService.GeometryConverter);
        // Each equation image here is rendered at size 15 in Segoe UI, so all the images in the
        // panel match.
        ImperfectionImage.Source = EquationImageFactory.GetEquationsAsImage(euglieq, 15, "Segoe UI");
        // The tooltip lists gamma_M1 to two decimals, with N_Rk and M_y,Rk formatted through the
        // force and moment converters.
        ImperfectionImage.ToolTip = new SimpleToolTip(eugliModel.EquationNo,
            $"ϒ_{{M1}} = {eugliModel.GammaM.ToString("N2")}\nN_{{Rk}} = {UnitService.ForceConverter.GetDisplayString(eugliModel.NRk, true)}\nM_{{y,Rk}} = {UnitService.BendingMomentConverter.GetDisplayString(eugliModel.MRk, true)}");
        //Alpha image
        var alpha = $"\\beta_C = {eugliModel.BetaC.ToString("N2")}";
        AlphaImage.Source = EquationImageFactory.GetEquationsAsImage(alpha, 15, "Segoe UI");
        //Lambda equation image
        var lambdaEq = eugliModel.GetLambdaEquationLatexStringWithResults();
        // Its tooltip reads AlphaUltk and AlphaCr from the Lambda object, not from the model's own
        // values shown further down.
        LambdaImage.Source = EquationImageFactory.GetEquationsAsImage(lambdaEq, 15, "Segoe UI");
        //Lambda tooltip
        LambdaImage.ToolTip = new SimpleToolTip(eugliModel.Lambda?.EquationNo,
            $"α_{{ult, k}} = {eugliModel.Lambda?.AlphaUltk.ToString("F2")}\nα_{{cr}} = {eugliModel.Lambda?.AlphaCr.ToString("F2")}");
        //Chi equation image
        var chi = $"\\chi = {Math.Round(eugliModel.Chi.Chi, 2).ToString()}";
        // Math.Round uses banker's rounding by default, so a chi of 0.125 shows as 0.12 and 0.8567
        // shows as 0.86.
        chiImageEUGLI.Source = EquationImageFactory.GetEquationsAsImage(chi, 15, "Segoe UI");

        //Utilization equation image        
        string ulimateUtilizationGauge = eugliModel.GetStabilityCheckEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImageEUGLI.Source = EquationImageFactory.GetEquationsAsImage(ulimateUtilizationGauge, 15, "Segoe UI");


        //ult lambda equation image
        var ultLambda = $"\\alpha_{{ult,k}} = {eugliModel.AlphaUltk.ToString("N2")}";
        AlphaUltEUGLIImage.Source = EquationImageFactory.GetEquationsAsImage(ultLambda, 15, "Segoe UI");
        //cr lambda equation image
        var crLambda = $"\\alpha_{{cr}} = {eugliModel.AlphaCr.ToString("N2")}";
        // Here alpha_cr is shown with two decimals, while the description message above rounds it
        // to one.
        AlphaCrEUGLIImage.Source = EquationImageFactory.GetEquationsAsImage(crLambda, 15, "Segoe UI");
    }
}
