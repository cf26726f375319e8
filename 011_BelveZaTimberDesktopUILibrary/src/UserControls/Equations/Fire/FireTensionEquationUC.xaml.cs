/*
 * Renders a fire-situation tension check for one load combination: the design tensile stress and
 * the tension utilization as equation images, each with a tooltip, plus the sectional force
 * location. Unlike the shear and buckling panels it has no conditional parts, so every element is
 * filled on each construction.
 */
using System.Windows;
using System.Windows.Controls;
using BelveZa.Timber.Library.EN1995_1_1;
using BelveZa.Timber.DesktopUI.Library.Services;
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Tension;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FireTensionEquationUC.xaml
    /// </summary>
    public partial class FireTensionEquationUC : UserControl
    {
        public FireTensionEquationUC(Section6_1_2_Tension_Fire model, LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            // Only the position and force converters are used for the location.
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination
                , UnitService.XAxesConverter
                , UnitService.ForceConverter);

            string sigma_EqLatex = model.Eq_SigmaT0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
            SigmaImage.Source = EquationImageFactory.GetEquationsAsImage(sigma_EqLatex, 15, "Segoe UI");

            string tensionUtilization_EqLatex = model.Eq6_1_TensionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(tensionUtilization_EqLatex, 15, "Segoe UI");

            SigmaImage.ToolTip = model.Eq_SigmaT0d.GetToolTipText();

            // The tooltip lists the tensile stress and the fire design tensile strength, both read
            // from the utilization equation object, on two newline-separated lines in the current
            // stress unit.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Eq6_1_TensionUtilization.Equation,
                "σ_{t,0,d} = "
                + UnitService.StressConverter.GetDisplayString(model.Eq6_1_TensionUtilization.SigmaT0d)
                + "\n" + "f_{t,0,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_1_TensionUtilization.fT0d));
        }
    }
}
