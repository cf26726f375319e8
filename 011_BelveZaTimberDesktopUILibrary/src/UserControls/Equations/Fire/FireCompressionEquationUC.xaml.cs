/*
 * Builds a WPF panel that shows a fire-situation compression check. It renders the axial-stress
 * and utilization equations as LaTeX images through EquationImageFactory, using UnitService
 * converters. Each image gets a tooltip. The constructor fills every element once.
 */
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Compression;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire;

public partial class FireCompressionEquationUC : UserControl
{
    public FireCompressionEquationUC(Section6_1_4_Compression_Fire model, LoadCombination loadCombination)
    {
        this.InitializeComponent();
        Title.Text = model.Description;
        // Only the x-axis and force converters are passed, since a compression location is
        // described by position and axial force alone.
        LocationTextBlock.SubscriptText = SectionalForceLocationStringExtensions.GetSectionalForceLocationString(model, loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

        // The stress result is rendered into the element named SigmaMYdImage, which holds the
        // compression stress here.
        var sigmaCString= ((Eq_SigmaNEd)model.Eq_SigmaC0d).GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(sigmaCString);

        // The cast makes the LaTeX call resolve against Eq_UtilizationBase instead of the concrete
        // compression utilization type.
        var utilizationString= ((Eq_UtilizationBase)model.Eq6_2_CompressionUtilization).GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);

        SigmaMYdImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
        // The tooltip lists the design compressive stress and the fire compressive strength on two
        // newline-separated lines, both formatted by the stress converter.
        UtilizationImage.ToolTip =new SimpleToolTip(model.Eq6_2_CompressionUtilization.Equation, "σ_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_2_CompressionUtilization.SigmaC0d)
                                                                                         + "\nf_{c,0,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_2_CompressionUtilization.fC0d));
        
    }
    
}
