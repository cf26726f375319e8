/*
 * Builds a WPF panel for one load combination that shows the combined torsion and shear check. The
 * y-axis shear stress image is filled only when that stress is nonzero, and the y-axis resistance
 * image only when its Rd is nonzero. When a y-side value is zero, the matching z image is moved
 * into grid column 0 and left-aligned, so the row does not start with an empty slot. The torsional
 * stress, kshape, utilization, kmod and kcr are always shown, while k2 is shown only for
 * rectangular sections. GetUtilizationToolTip assembles the utilization tooltip and leaves out
 * zero stress terms.
 */
namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;
using System.Collections.Generic;
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;

/// <summary>
/// Interaction logic for CombinedTorsionShearEquationUC.xaml
/// </summary>
public partial class CombinedTorsionShearEquationUC : UserControl
{
    public CombinedTorsionShearEquationUC(CombinedTorsionShear model, LoadCombination loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

        // This is an exact comparison with zero, so any nonzero stress, however small, still
        // renders. If tau_d is 0, TauDImage keeps no source and TauDZImage takes column 0.
        if (model.Eq_TauYD.tau_d != 0)
        {
            string tauDForceCode = model.Eq_TauYD.GetEquationLatexStringWithResults(UnitService.StressConverter);
            TauDImage.Source = EquationImageFactory.GetEquationsAsImage(tauDForceCode, 15, "Segoe UI");
        }
        else
        {
            Grid.SetColumn(TauDZImage, 0);
            TauDZImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        }

        // If both shear stresses are zero, neither image gets a source, although TauDZImage has
        // already been moved to column 0.
        if (model.Eq_TauZD.tau_d != 0)
        {
            string tauDForceCode = model.Eq_TauZD.GetEquationLatexStringWithResults(UnitService.StressConverter);
            TauDZImage.Source = EquationImageFactory.GetEquationsAsImage(tauDForceCode, 15, "Segoe UI");
        }

        string tauDSectionPotentialCode = model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(UnitService.StressConverter);
        TauTorImage.Source = EquationImageFactory.GetEquationsAsImage(tauDSectionPotentialCode, 15, "Segoe UI");

        // The resistances use the same layout rule, keyed on Rd instead of the stress.
        if (model.Eq2_17_DesignResistance.Rd != 0)
        {
            string designResistanceCode = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceImage.Source = EquationImageFactory.GetEquationsAsImage(designResistanceCode, 15, "Segoe UI");
        }
        else
        {
            Grid.SetColumn(ResistanceZImage, 0);
            ResistanceZImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        }

        // The null test comes first so that the && short-circuits before Rd is read on a missing
        // z-axis resistance.
        if (model.Eq2_17_DesignResistance_ZAxis != null && model.Eq2_17_DesignResistance_ZAxis.Rd != 0)
        {
            string designResistanceCode = model.Eq2_17_DesignResistance_ZAxis.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceZImage.Source = EquationImageFactory.GetEquationsAsImage(designResistanceCode, 15, "Segoe UI");
        }
        // The n2 format rounds to two decimals, so a kShape of 1.15 displays as k_{Shape} = 1.15.
        KShapeTextBox.SubscriptText = $"k_{{Shape}} = {model.Eq6_15_KShape.kShape:n2}";

        string combinedShearUtilizationCode = model.Eq_CombinedTorsionShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(combinedShearUtilizationCode, 15, "Segoe UI");
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

        // K2TextBlock is set only when the torsion equation is the rectangular-section type; for
        // any other section it keeps whatever the XAML gives it.
        if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection sectionQ)
        {
            K2TextBlock.SubscriptText = $"k_{{2}} = {sectionQ.k2:n2}";
        }

        KcrTextBlock.SubscriptText = $"k_{{cr}} = {model.kcr:N2}";
        TauTorImage.ToolTip = model.Eq_Tau_tor_d.GetToolTipText();
        // The shear tooltips are assigned even when their image received no source. The letter
        // passed in identifies the axis.
        TauDImage.ToolTip = model.Eq_TauYD.GetToolTipText("y");
        TauDZImage.ToolTip = model.Eq_TauZD.GetToolTipText("z");

        ResistanceImage.ToolTip = model.Eq2_17_DesignResistance.GetToolTip("f_{vk}");
        // A z-axis tooltip is attached only when a z-axis resistance object exists.
        if (model.Eq2_17_DesignResistance_ZAxis != null)
            ResistanceZImage.ToolTip = model.Eq2_17_DesignResistance_ZAxis.GetToolTip("f_{vk}");
        UtilizationImage.ToolTip = GetUtilizationToolTip(model.Eq_CombinedTorsionShearUtilization);
    }

    /// <summary>
    /// Collects the tooltip lines in a fixed order: tau_tor_d, kshape, fy,vd, fz,vd, tau_yd,
    /// tau_zd. Stress terms equal to zero are skipped, while kshape and both strengths are always
    /// added. For example, with tau_tor_d = 0, tau_yd ≠ 0 and tau_zd = 0, the list is kshape,
    /// fy,vd, fz,vd, tau_yd.
    /// </summary>
    private SimpleToolTip GetUtilizationToolTip(Eq_CombinedTorsionShearUtilization model)
    {
        List<string> sb = new List<string>();
        if (model.tau_tor_d != 0)
            sb.Add($"τ_{{tor,d}} = {UnitService.StressConverter.GetDisplayString(model.tau_tor_d)}");
        sb.Add($"k_{{shape}} = {model.kShape:n2}");
        sb.Add($"f_{{y,vd}} = {UnitService.StressConverter.GetDisplayString(model.fvd)}");
        sb.Add($"f_{{z,vd}} = {UnitService.StressConverter.GetDisplayString(model.fvd_z)}");
        if (model.tau_yd != 0)
            sb.Add($"τ_{{y,d}} = {UnitService.StressConverter.GetDisplayString(model.tau_yd)}");
        if (model.tau_zd != 0)
            sb.Add($"τ_{{z,d}} = {UnitService.StressConverter.GetDisplayString(model.tau_zd)}");

        // The lines are passed to CombineStrings with a newline separator, and the result becomes
        // the text shown alongside the equation.
        return new SimpleToolTip(model.Equation, sb.CombineStrings("\n"));
    }
}
