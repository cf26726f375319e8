/*
 * Builds a WPF panel for one load combination that shows the combined shear check about both
 * section axes. The constructor renders four equation images from two per-axis sub-models: the
 * design shear stress and the design shear resistance for the y axis and again for the z axis. It
 * then renders the combined utilization and sets the kmod text. The two stress tooltips are
 * assembled inline from the shear force and effective area. The resistance and utilization
 * tooltips come from helper calls and SimpleToolTip.
 */
namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using EvmeLia.Migradoc.Library.Factories;

/// <summary>
/// Interaction logic for CombinedShearEquationUC.xaml
/// </summary>
public partial class CombinedShearEquationUC : UserControl
{
    public CombinedShearEquationUC(CombinedShear model, LoadCombination loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        // Only the x-axis and force converters are passed here, without a bending moment
        // converter, so this location string shows position and forces only.
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

        // The y and z blocks are parallel. Each image must read from its own per-axis sub-model
        // (Section6_1_7YAxis or Section6_1_7ZAxis), otherwise a value would appear under the wrong
        // axis.
        string YUnityCheckCode = model.Section6_1_7YAxis.Eq_TauD.GetEquationLatexStringWithResults(UnitService.StressConverter);
        TauDYImage.Source = EquationImageFactory.GetEquationsAsImage(YUnityCheckCode, 15, "Segoe UI");

        string YDesignResistanceCode = model.Section6_1_7YAxis.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(UnitService.StressConverter);
        ResistanceYImage.Source = EquationImageFactory.GetEquationsAsImage(YDesignResistanceCode, 15, "Segoe UI");

        string ZUnityCheckCode = model.Section6_1_7ZAxis.Eq_TauD.GetEquationLatexStringWithResults(UnitService.StressConverter);
        TauDZImage.Source = EquationImageFactory.GetEquationsAsImage(ZUnityCheckCode, 15, "Segoe UI");

        string ZDesignResistanceCode = model.Section6_1_7ZAxis.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(UnitService.StressConverter);
        ResistanceZImage.Source = EquationImageFactory.GetEquationsAsImage(ZDesignResistanceCode, 15, "Segoe UI");

        // The combined result is a ratio rather than a stress, so it goes through
        // UtilizationConverter.
        string combinedShearUtilizationCode = model.Eq_CombinedShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(combinedShearUtilizationCode, 15, "Segoe UI");
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

        // A TextBlockWithSubscript is used as the tooltip so the underscore-brace markup renders
        // as subscripts. The shear force is formatted with the force converter and the effective
        // area with the area converter, and a newline places them on two lines.
        TauDYImage.ToolTip = new TextBlockWithSubscript {SubscriptText = $"V_{{y,Ed}} = {UnitService.ForceConverter.GetDisplayString(model.Section6_1_7YAxis.Eq_TauD.VEd)}" +
            $"\nA_{{ef}} = {UnitService.AreaConverter.GetDisplayString(model.Section6_1_7YAxis.Eq_TauD.Aef)}"};
        ResistanceYImage.ToolTip = model.Section6_1_7YAxis.Eq2_17_DesignResistance.GetToolTip("f_{vk}");

        TauDZImage.ToolTip = new TextBlockWithSubscript { SubscriptText = $"V_{{z,Ed}} = {UnitService.ForceConverter.GetDisplayString(model.Section6_1_7ZAxis.Eq_TauD.VEd)}" +
            $"\nA_{{ef}} = {UnitService.AreaConverter.GetDisplayString(model.Section6_1_7ZAxis.Eq_TauD.Aef)}" };
        ResistanceZImage.ToolTip = model.Section6_1_7ZAxis.Eq2_17_DesignResistance.GetToolTip("f_{vk}");

        // The utilization tooltip pairs each axis's design shear stress with that axis's design
        // shear strength, all formatted through the stress converter.
        UtilizationImage.ToolTip = new SimpleToolTip(model.Eq_CombinedShearUtilization.Equation,
            $"τ_{{y,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.tau_yd)}" +
            $"\nτ_{{z,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.tau_zd)}" +
            $"\nf_{{y,vd}} = {UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.fvd_y)}" +
            $"\nf_{{z,vd}} = {UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.fvd_z)}");
    }


}
