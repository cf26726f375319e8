/*
 * Builds a WPF panel for one load combination that shows the check combining lateral-torsional
 * buckling with axial buckling. The constructor does all the work. It asks the model for the LaTeX
 * of each sub-equation with its results filled in, using the shared UnitService converters to
 * format the values. It then renders each string as an image at size 15 in Segoe UI and fills text
 * blocks with kmod, kcrit and kc,z. Tooltips then expose the inputs behind each image. No
 * reference to the model is kept, so the panel shows the values as they were at construction.
 */
namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_3_3_LTB;
using EvmeLia.Migradoc.Library.Factories;

/// <summary>
/// Interaction logic for CombinedLtbAndBucklingEquationUC.xaml
/// </summary>
public partial class CombinedLTBAndBucklingEquationUC : UserControl
{
    public CombinedLTBAndBucklingEquationUC(Section6_3_3_CombinedLTBAndBuckling model, LoadCombination loadCombination)
    {
        // InitializeComponent must run first because it creates the named XAML elements; assigning
        // Title or any image before it would hit null fields.
        InitializeComponent();
        Title.Text = model.Description;
        // The location string receives the x-axis, force and bending moment converters, so the
        // position and the sectional forces appear in the units the user chose.
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

        string sigmamydCode = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmamydCode, 15, "Segoe UI");
        string sigmac0dCode = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(sigmac0dCode, 15, "Segoe UI");

        // Both design strengths are stresses, so they use the stress converter, not the
        // utilization converter used further down.
        string RmdCode = model.Eq2_17_DesignResistanceFmd.GetEquationLatexStringWithResults(UnitService.StressConverter);
        ResistanceYImage.Source = EquationImageFactory.GetEquationsAsImage(RmdCode, 15, "Segoe UI");
        string Rc0dCode = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
        Resistance0Image.Source = EquationImageFactory.GetEquationsAsImage(Rc0dCode, 15, "Segoe UI");

        string utilizationCode = model.Eq6_35_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationCode, 15, "Segoe UI");
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();
        // Doubled braces in the interpolated string produce literal braces for the subscript
        // markup, and N3 keeps three decimals. For example, a kCrit of 0.87341 displays as
        // k_{crit} = 0.873.
        KCritTextBlock.SubscriptText = $"k_{{crit}} = {model.Eq6_34_Kcrit.kCrit:N3}";
        KczTextBlock.SubscriptText = $"k_{{c,z}} = {model.Eq6_26_Kcz.kcz:N3}";

        SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
        SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
        ResistanceYImage.ToolTip = model.Eq2_17_DesignResistanceFmd.GetToolTip("f_{mk}");
        Resistance0Image.ToolTip = model.Eq2_17_DesignResistanceFc0d.GetToolTip("f_{c,0,d}");
        // The utilization tooltip lists the six inputs of the combined check, one per line. The
        // four stresses go through the stress converter, and kcrit and kc,z use three decimals,
        // matching the text blocks above.
        UtilizationImage.ToolTip = new SimpleToolTip(model.Eq6_35_LTBAndBucklingUtilization.Equation,
            $"σ_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.sigma_md)}" +
            $"\nf_{{m,y,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.fmd)}" +
            $"\nk_{{crit}} = {model.Eq6_34_Kcrit.kCrit:N3}" +
            $"\nσ_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.sigma_cd)}" +
            $"\nf_{{c,0,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.fc0d)}" +
            $"\nk_{{c,z}} = {model.Eq6_26_Kcz.kcz:N3}");
    }
}
