/*
 * Builds the fire-situation check for combined bending and compression by linear summation. The
 * constructor sets the title and a location subscript built from the load combination and three
 * unit converters. It renders the bending stresses about y and z only when they are nonzero,
 * always renders the axial compression stress, and then renders the utilization. After that it
 * attaches tooltips. GetUtilizationToolTip builds the utilization tooltip from only the nonzero
 * stress terms.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;

/// <summary>
/// Interaction logic for FireCombinedBendingCompressionLinearSummationEquationUC.xaml
/// </summary>
public partial class FireCombinedBendingCompressionLinearSummationEquationUC : UserControl
{
    public FireCombinedBendingCompressionLinearSummationEquationUC(LinearSummationFire model, LoadCombination loadCombination)
    {
        InitializeComponent();

        Title.Text = model.Description;
        // The location string is formatted with the x-axis, force and bending-moment converters
        // from UnitService.
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

        string sigmaC0dImage;
        string ultilizationImage;

        // A zero bending stress skips rendering, so the y image keeps its XAML default source. Its
        // tooltip is still assigned further down.
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var latex = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(latex, 15, "Segoe UI");
            var latex2 = model.Eq2_1_DesignStrengthFmyd20.GetEquationLatexStringWithResults(UnitService.StressConverter);
        }
        // The same zero test is applied to bending about z.
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var latex = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(latex, 15, "Segoe UI");
            var latex2 = model.Eq2_1_DesignStrengthFmzd20.GetEquationLatexStringWithResults(UnitService.StressConverter);
        }

        // The compression stress image is rendered on every call, even when its stress is zero.
        sigmaC0dImage = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaC0dImage, 15, "Segoe UI");

        var latexFc0d = model.Eq2_1_DesignStrengthFc0d20.GetEquationLatexStringWithResults(UnitService.StressConverter);

        ultilizationImage = model.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(ultilizationImage, 15, "Segoe UI");

        // The tooltips are attached after all the images are set, and the bending tooltips are set
        // whether or not their image was rendered.
        UtilizationImage.ToolTip = GetUtilizationToolTip(model);
        SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
        SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
        SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
    }

    /// <summary>
    /// Each nonzero stress is paired with its fire design strength fdfi, in the order compression,
    /// bending y, bending z. For example, nonzero compression and y-bending with zero z-bending
    /// give four lines.
    /// </summary>
    private SimpleToolTip GetUtilizationToolTip(LinearSummationFire model)
    {
        List<string> utilizationToolTipText = new List<string>();
        if (model.Eq_SigmaC0d.Sigma != 0)
        {
            utilizationToolTipText.Add($"σ_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq_SigmaC0d.Sigma, true)}");
            utilizationToolTipText.Add($"f_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq2_1_DesignStrengthFc0d20.fdfi, true)}");
        }
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            utilizationToolTipText.Add($"σ_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq_SigmaMyd.Sigma, true)}");
            utilizationToolTipText.Add($"f_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq2_1_DesignStrengthFmyd20.fdfi, true)}");
        }
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            utilizationToolTipText.Add($"σ_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq_SigmaMzd.Sigma, true)}");
            utilizationToolTipText.Add($"f_{{m,z,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq2_1_DesignStrengthFmzd20.fdfi, true)}");
        }

        // The collected lines are joined with newlines under the model's equation label.
        return new SimpleToolTip(model.Equation, utilizationToolTipText.CombineStrings("\n"));
    }
}
