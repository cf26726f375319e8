/*
 * Fills the ULS tension panel from a tension check model. The design tensile stress, the design
 * resistance and the Eq 6.1 utilization are rendered from LaTeX into images, kmod is shown as
 * text, and each image gets a tooltip. There is no branching, so every element is filled for every
 * model, unlike the bending and shear panels.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_2_Tension;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    /// <summary>
    /// Interaction logic for TensionEquationUC.xaml
    /// </summary>
    public partial class TensionEquationUC
    {

        public TensionEquationUC(Section6_1_2 model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            // Sectional Force Location
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);


            // σ
            string latexString = model.Eq_SigmaT0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaImage.Source = EquationImageFactory.GetEquationsAsImage(latexString, fontName: "Segoe UI");

            // fₜ
            string latexString2 = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceImage.Source = EquationImageFactory.GetEquationsAsImage(latexString2, fontName: "Segoe UI");

            // Utilization
            string latexString3 = model.Eq6_1_TensionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(latexString3, fontName: "Segoe UI");

            // kMod
            KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

            // Tooltips
            SigmaImage.ToolTip = model.Eq_SigmaT0d.GetToolTipText();

            // The passed symbol labels the characteristic strength in the resistance tooltip; the
            // shear and torsion panels pass f_{vk} here instead.
            var fT0dToolTipText = model.Eq2_17_DesignResistance.GetToolTip("f_{t,0,k}");
            ResistanceImage.ToolTip = fT0dToolTipText; ;

            // σt,0,d and ft,0,d are read from the utilization equation itself rather than from the
            // stress and resistance equations, each formatted by the stress converter and
            // separated by a newline.
            var utilizationToolTipText = new SimpleToolTip(model.Eq6_1_TensionUtilization.Equation, variableValues: $"σ_{{t,0,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_1_TensionUtilization.SigmaT0d)}" + "\n" + $"f_{{t,0,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_1_TensionUtilization.fT0d)}");
            UtilizationImage.ToolTip = utilizationToolTipText;
        }
    }
}
