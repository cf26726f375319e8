/*
 * Builds a WPF panel that shows a fire-situation check of combined torsion and shear by rendering
 * each result equation of the model as an image, with a hover tooltip on each. The constructor
 * does all the work once: it fills the title and location text, then the y-shear, z-shear, torsion
 * and utilization images, then the factor labels, then the tooltips. All equation strings are
 * LaTeX produced with the shared UnitService converters and rasterised by EquationImageFactory. A
 * shear component whose design stress is zero gets no image. When the y-shear is zero, the z-shear
 * image also moves into its slot.
 */
using System.Windows;
using System.Windows.Controls;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_8_Torsion;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using GarveZa.Library;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire;


public partial class FireCombinedTorsionShearEquationUC : UserControl
{
    public FireCombinedTorsionShearEquationUC(CombinedTorsionShear_Fire model, LoadCombination loadCombination)
    {
        // InitializeComponent creates the named XAML elements, so it must run before any of them
        // is assigned below.
        this.InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = SectionalForceLocationStringExtensions.GetSectionalForceLocationString(model, loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter,UnitService.BendingMomentConverter);

        // A zero y-direction shear stress means there is no y-shear term to show, so its image
        // stays empty.
        if (model.Eq_TauYD.tau_d != 0)
        {
            var tauDString = model.Eq_TauYD.GetEquationLatexStringWithResults(UnitService.StressConverter);
            TauDImage.Source = EquationImageFactory.GetEquationsAsImage(tauDString);
        }
        else
        {
            // With the y-shear image unused, the z-shear image moves into the first grid column
            // and aligns left, so no empty gap is left where the y image would be.
            Grid.SetColumn(TauDZImage, 0);
            TauDZImage.HorizontalAlignment = HorizontalAlignment.Left;
        }

        if (model.Eq_TauZD.tau_d != 0)
        {
            var tauDZString = model.Eq_TauZD.GetEquationLatexStringWithResults(UnitService.StressConverter);
            TauDZImage.Source = EquationImageFactory.GetEquationsAsImage(tauDZString);
        }

        var tauTorString= model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(UnitService.StressConverter);
        TauTorImage.Source = EquationImageFactory.GetEquationsAsImage(tauTorString);
        // The "n2" format gives two decimals with culture group separators, so a kShape of 1.234
        // displays as "1.23".
        KShapeTextBox.SubscriptText = "k_{Shape} = " + model.Eq6_15_KShape.kShape.ToString("n2");



        // The cast fixes the static type to Eq_UtilizationBase, so the LaTeX call resolves against
        // that type rather than the concrete utilization class.
        var utilizationString = ((Eq_UtilizationBase)model.Eq_CombinedTorsionShearUtilization).GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);

        // k2 exists only on the rectangular-section torsion equation, so for any other section
        // type K2TextBlock keeps whatever its XAML sets.
        if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection rectangularModel)
        {
            K2TextBlock.SubscriptText = "k_{2} = " + rectangularModel.k2.ToString("n2");
        }
        KcrTextBlock.SubscriptText = "k_{cr} = " + model.kcr.ToString("N2");

        TauTorImage.ToolTip = model.Eq_Tau_tor_d.GetToolTipText();
        TauDImage.ToolTip=model.Eq_TauYD.GetToolTipText("y");
        TauDZImage.ToolTip = model.Eq_TauZD.GetToolTipText("z");
        UtilizationImage.ToolTip = GetUtilizationToolTip(model.Eq_CombinedTorsionShearUtilization);


    }

    /// <summary>
    /// Builds the utilization tooltip one line per value, joined with newlines. The shape factor
    /// and both fire shear strengths always appear, while each stress appears only when it is
    /// non-zero. For example, a torsion stress of 0, a nonzero y-shear and a zero z-shear give four
    /// lines: kShape, the y strength, the z strength and the y stress.
    /// </summary>
    private SimpleToolTip GetUtilizationToolTip(Eq_CombinedTorsionShearUtilization model)
    {
        var toolTipParts = new List<string>();
        if (model.tau_tor_d!=0)toolTipParts.Add("τ_{tor,d} = " + UnitService.StressConverter.GetDisplayString(model.tau_tor_d));
        toolTipParts.Add("k_{shape} = " + model.kShape.ToString("n2"));
        toolTipParts.Add("f_{y,vd,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fvd));
        toolTipParts.Add("f_{z,vd,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fvd_z));
        if (model.tau_yd!= 0) toolTipParts.Add("τ_{y,d} = " + UnitService.StressConverter.GetDisplayString(model.tau_yd));
        if (model.tau_zd != 0) toolTipParts.Add("τ_{z,d} = " + UnitService.StressConverter.GetDisplayString(model.tau_zd));
        return new SimpleToolTip(model.Equation, toolTipParts.CombineStrings("\n"));
    }

  
}
