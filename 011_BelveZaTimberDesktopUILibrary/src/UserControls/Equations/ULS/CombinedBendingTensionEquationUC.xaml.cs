/*
 * Builds the display of the section 6.2.3 check for combined bending and axial tension for one
 * load combination. For each bending axis with a nonzero design stress, the constructor renders
 * that stress, its design resistance and one utilization equation: 6.17 in the y branch, 6.18 in
 * the z branch. These are rendered from LaTeX strings produced via the UnitService converters. The
 * axial tension pair is always rendered. The k_m factor appears only when both bending stresses
 * are present. GetUtilizationToolTip builds each equation's tooltip from the values held by that
 * utilization object.
 */
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.StressCalculators;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;

/// <summary>
///     Interaction logic for CombinedBendingTensionEquationUC.xaml
/// </summary>
public partial class CombinedBendingTensionEquationUC : UserControl
{
    public CombinedBendingTensionEquationUC(Section6_2_3 model, LoadCombination loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter,
            UnitService.ForceConverter, UnitService.BendingMomentConverter);

        // When σ_m,y,d is exactly zero, the y images and the whole Eq 6.17 image stay empty, and
        // UtilizationEq6_17Image gets no tooltip.
        if (model.Eq_SigmaMyd.Sigma != 0)
        {
            var sigmaMyd = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMYdImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(sigmaMyd, fontName: "Segoe UI");

            var rmyd = model.Eq2_17_DesignResistanceFmyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceYImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(rmyd, fontName: "Segoe UI");

            var eq617 =
                model.Eq6_17_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(UnitService
                    .UtilizationConverter);
            UtilizationEq6_17Image.Source =
                EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(eq617,
                    fontName: "Segoe UI");
            // The tooltip is built from the 6.17 object itself, not the section model, so it
            // reflects that equation's own stored stresses, resistances and km.
            UtilizationEq6_17Image.ToolTip = GetUtilizationToolTip(model.Eq6_17_CombinedBendingTensionUtilization);
        }

        // Mirrors the y branch for z: a zero σ_m,z,d leaves the z images and the Eq 6.18 image
        // empty and without a tooltip.
        if (model.Eq_SigmaMzd.Sigma != 0)
        {
            var sigmaMzd = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaMZdImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(sigmaMzd, fontName: "Segoe UI");

            var rmzd = model.Eq2_17_DesignResistanceFmzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
            ResistanceZImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
                .GetEquationsAsImage(rmzd, fontName: "Segoe UI");

            var eq618 =
                model.Eq6_18_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(UnitService
                    .UtilizationConverter);
            UtilizationEq6_18Image.Source =
                EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(eq618,
                    fontName: "Segoe UI");
            UtilizationEq6_18Image.ToolTip = GetUtilizationToolTip(model.Eq6_18_CombinedBendingTensionUtilization);
        }

        // The axial tension stress is shown in SigmaC0dImage and Resistance0Image and is rendered
        // whatever its value. The cast requires Eq_SigmaT0d's runtime type to be Eq_SigmaNEd, or
        // it throws InvalidCastException.
        var sigma0d = ((Eq_SigmaNEd)model.Eq_SigmaT0d).GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaC0dImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
            .GetEquationsAsImage(sigma0d, fontName: "Segoe UI");

        var r0d = model.Eq2_17_DesignResistanceFt0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
        Resistance0Image.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory
            .GetEquationsAsImage(r0d, fontName: "Segoe UI");

        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();
        // The km row shows only when both bending stresses are nonzero; otherwise it is collapsed,
        // so it takes no layout space. Doubled braces escape to literal braces and N2 gives two
        // decimals: km = 0.7 displays as k_{m} = 0.70, with the decimal separator of the current
        // culture.
        if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        {
            KmTextBlock.SubscriptText = $"k_{{m}} = {model.km:N2}";
        }
        else
        {
            KmTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }

        SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
        SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
        SigmaC0dImage.ToolTip = ((Eq_SigmaNEd)model.Eq_SigmaT0d).GetToolTipText();
        ResistanceYImage.ToolTip = model.Eq2_17_DesignResistanceFmyd.GetToolTip("f_{mk}");
        ResistanceZImage.ToolTip = model.Eq2_17_DesignResistanceFmzd.GetToolTip("f_{mk}");
        Resistance0Image.ToolTip = model.Eq2_17_DesignResistanceFt0d.GetToolTip("f_{t,0,k}");
    }

    /// <summary>
    /// Lists design stress and design resistance pairs for the tension, y-bending and z-bending
    /// terms that are nonzero, in that order, reading only the values stored on the given
    /// utilization equation. An all-zero equation yields no lines.
    /// </summary>
    private SimpleToolTip GetUtilizationToolTip(IEq_CombinedBendingTensionUtilization model)
    {
        List<string> toolt = [];

        if (model.SigmaT0d != 0)
        {
            toolt.Add("σ_{t,0,d} = " + UnitService.StressConverter.GetDisplayString(model.SigmaT0d));
            toolt.Add("f_{t,0,d} = " + UnitService.StressConverter.GetDisplayString(model.fT0d));
        }

        if (model.SigmaMyd != 0)
        {
            toolt.Add("σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.SigmaMyd));
            toolt.Add("f_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.fMyd));
        }

        if (model.SigmaMzd != 0)
        {
            toolt.Add("σ_{m,z,d} = " + UnitService.StressConverter.GetDisplayString(model.SigmaMzd));
            toolt.Add("f_{m,z,d} = " + UnitService.StressConverter.GetDisplayString(model.fMzd));
        }

        // Because && binds tighter than ||, km is added for Eq 6.17 when σ_m,z,d is nonzero, or
        // for Eq 6.18 when σ_m,y,d is nonzero. These are the bending terms that km scales in those
        // equations. Example: a 6.17 object with σ_m,y,d = 5 and σ_m,z,d = 0 fails both tests and
        // gets no km line.
        if (model.SigmaMzd != 0 && model is Eq6_17_CombinedBendingTensionUtilization ||
            model.SigmaMyd != 0 && model is Eq6_18_CombinedBendingTensionUtilization)
        {
            toolt.Add($"k_{{m}} = {model.km:N2}");
        }

        return new SimpleToolTip(model.Equation, toolt.CombineStrings());
    }
}
