/*
 * Builds the read-only display of the linear-summation check for combined bending and compression
 * for one load combination. The constructor fills the XAML elements in a fixed order. First come
 * the title and the force location text. Next, equation images are rendered from LaTeX strings
 * that the model's equation objects produce with the UnitService converters. Tooltips are attached
 * last. GetUtilizationToolTip condenses the stress and resistance values behind the utilization
 * image into one tooltip.
 */
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.GlobalStability.Imperfections.CombinedBendingCompresison;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;

/// <summary>
///     Interaction logic for CombinedBendingCompressionLinearSummationEquationUC.xaml
/// </summary>
public partial class CombinedBendingCompressionLinearSummationEquationUC : UserControl
{
    public CombinedBendingCompressionLinearSummationEquationUC(LinearSummation model, LoadCombination loadCombination)
    {
        // InitializeComponent must run first, because it creates the named elements (Title, the
        // images, the text blocks) used below; referencing them earlier would hit null.
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter,
            UnitService.ForceConverter, UnitService.BendingMomentConverter);
        // The y-bending stress and its resistance are rendered only when that stress is nonzero;
        // when it is exactly zero, both images keep no Source and show nothing.
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var sigmaMyd = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMYdImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(sigmaMyd, fontName: "Segoe UI");
            var rmyd = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceYImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(rmyd, fontName: "Segoe UI");
        }

        // The same rule applies about z: a zero σ_m,z,d leaves SigmaMZdImage and ResistanceZImage
        // empty.
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var sigmaMzd = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMZdImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(sigmaMzd, fontName: "Segoe UI");
            var rmzd = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceZImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(rmzd, fontName: "Segoe UI");
        }

        // The axial compression pair is always rendered, even for zero stress. The cast requires
        // Eq_SigmaC0d to be an Eq_SigmaNEd at run time; any other type throws InvalidCastException
        // here.
        var sigma0d = ((Eq_SigmaNEd)model.Eq_SigmaC0d).GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaC0dImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
            .GetEquationsAsImage(sigma0d, fontName: "Segoe UI");
        var r0d = model.Eq2_17_DesignResistanceFc0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
        Resistance0Image.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
            .GetEquationsAsImage(r0d, fontName: "Segoe UI");
        UtilizationImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
            .GetEquationsAsImage(
                model.GetEquationLatexStringWithResults(UnitService.UtilizationConverter),
                fontName: "Segoe UI");
        UtilizationImage.ToolTip = GetUtilizationToolTip(model);
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();
        // Tooltips are set unconditionally, so an image left empty by a zero stress still carries
        // one.
        SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
        SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
        SigmaC0dImage.ToolTip = ((Eq_SigmaNEd)model.Eq_SigmaC0d).GetToolTipText();
        ResistanceYImage.ToolTip = model.Eq2_17_DesignResistanceFmyd.GetToolTip("f_{mk}");
        ResistanceZImage.ToolTip = model.Eq2_17_DesignResistanceFmzd.GetToolTip("f_{mk}");
        Resistance0Image.ToolTip = model.Eq2_17_DesignResistanceFc0d.GetToolTip("f_{c,0,k}");
    }


    /// <summary>
    /// Adds one pair of lines (design stress, design resistance) for each nonzero stress, in the
    /// order compression, y-bending, z-bending, with values formatted by StressConverter. Example:
    /// nonzero σ_c,0,d, zero σ_m,y,d and nonzero σ_m,z,d give four lines, the compression pair then
    /// the z pair. If all three stresses are zero, the list stays empty. The lines are joined by
    /// CombineStrings and passed with model.Equation to SimpleToolTip.
    /// </summary>
    private SimpleToolTip GetUtilizationToolTip(LinearSummation model)
    {
        List<string> toolt = new();
        if (((Eq_SigmaNEd)model.Eq_SigmaC0d).Sigma != 0)
        {
            toolt.Add("σ_{c,0,d} = " +
                      UnitService.StressConverter.GetDisplayString(((Eq_SigmaNEd)model.Eq_SigmaC0d).Sigma));
            toolt.Add("f_{c,0,d} = " +
                      UnitService.StressConverter.GetDisplayString(model.Eq2_17_DesignResistanceFc0d.Rd));
        }

        if (((Eq_SigmaMEd)model.Eq_SigmaMyd).Sigma != 0)
        {
            toolt.Add("σ_{m,y,d} = " +
                      UnitService.StressConverter.GetDisplayString(((Eq_SigmaMEd)model.Eq_SigmaMyd).Sigma));
            toolt.Add("f_{m,y,d} = " +
                      UnitService.StressConverter.GetDisplayString(model.Eq2_17_DesignResistanceFmyd.Rd));
        }

        if (((Eq_SigmaMEd)model.Eq_SigmaMzd).Sigma != 0)
        {
            toolt.Add("σ_{m,z,d} = " +
                      UnitService.StressConverter.GetDisplayString(((Eq_SigmaMEd)model.Eq_SigmaMzd).Sigma));
            toolt.Add("f_{m,z,d} = " +
                      UnitService.StressConverter.GetDisplayString(model.Eq2_17_DesignResistanceFmzd.Rd));
        }

        return new SimpleToolTip(model.Equation, toolt.CombineStrings());
    }
}
