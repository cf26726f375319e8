/*
 * Shows a timber compression check as a read-only panel. The constructor takes values from the
 * model and the given load combination. It fills in the title and the location text, and renders
 * the compression stress, design resistance and utilization as equation images built from LaTeX
 * strings formatted through the shared unit converters. It then attaches tooltips. All of this
 * runs once, after InitializeComponent has created the named XAML elements.
 */
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_4_Compression;
using BelveZa.Library.Models;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS;

public partial class CompressionEquationUC : UserControl {
    public CompressionEquationUC(Section6_1_4 model, LoadCombination loadCombination) {
        InitializeComponent();

        // Title
        Title.Text = model.Description;

        // Location
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, Services.UnitService.XAxesConverter, Services.UnitService.ForceConverter);

        // SigmaC0d
        var SigmaC0String = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
        // The σ_{c,0,d} stress equation goes into the element named SigmaMYdImage, and its tooltip
        // is set on the same element further down.
        SigmaMYdImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
            SigmaC0String, 15);

        // Resistance
        var Fc0dString = model.Eq2_17_DesignResistance.GetEquationLatexStringWithResults(Services.UnitService.StressConverter);
        ResistanceImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
            Fc0dString, 15);

        // Utilization
        var Eq6_2String = model.Eq6_2_CompressionUtilization.GetEquationLatexStringWithResults(Services.UnitService.UtilizationConverter);
        UtilizationImage.Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(
            Eq6_2String, 15);

        // KMod
        KModTextBlock.SubscriptText = model.Eq_kMod.GetkModString();

        // Tooltip
        SigmaMYdImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
        // The resistance tooltip is labelled with the characteristic compressive strength symbol
        // f_{c,0,k}.
        ResistanceImage.ToolTip = model.Eq2_17_DesignResistance.GetToolTip(@"f_{c,0,k}");
        // This tooltip is built here and not by an extension method. It lists the two inputs of
        // the utilization equation, each formatted by the stress converter, one per line.
        UtilizationImage.ToolTip = new Tooltips.SimpleToolTip(
            model.Eq6_2_CompressionUtilization.Equation,
            "σ_{c,0,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_2_CompressionUtilization.SigmaC0d) +
            "\n" + @"f_{c,0,d} = " + Services.UnitService.StressConverter.GetDisplayString(model.Eq6_2_CompressionUtilization.fC0d));
    }
}
