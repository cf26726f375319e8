/*
 * Renders a fire-situation shear check for one load combination: the design shear stress and the
 * shear utilization as equation images, plus kcr and the force location. The constructor finds the
 * axis from the model's concrete type through GetDescriptions and uses that axis letter and stress
 * symbol in both tooltips.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Timber.Library.EN1995_1_1;
using BelveZa.Timber.Library.EN1995_1_1.Section6_1_7_Shear;
using BelveZa.Timber.DesktopUI.Library.Services;
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FireShearEquationUC.xaml
    /// </summary>
    public partial class FireShearEquationUC : UserControl
    {
        public FireShearEquationUC(Section6_1_7ShearBase_Fire model, LoadCombination loadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            (string description, string tooltipText) = GetDescriptions(model);

            // Only the position and force converters are passed here; shear needs no bending
            // moment.
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination
                , UnitService.XAxesConverter
                , UnitService.ForceConverter);

            string tau_D_EqLatex = model.Eq_TauD.GetEquationLatexStringWithResults(UnitService.StressConverter);
            TauDImage.Source = EquationImageFactory.GetEquationsAsImage(tau_D_EqLatex, 15, "Segoe UI");

            string shearUtilization_EqLatex = model.Eq6_13_ShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(shearUtilization_EqLatex, 15, "Segoe UI");

            // Two decimals are shown, so 0.6666 displays as 0.67.
            kcrTextBlock.SubscriptText = "k_{cr} = " + model.kcr.ToString("N2");

            TauDImage.ToolTip = model.Eq_TauD.GetToolTipText(description);

            // The tooltip body has two lines: the axis-specific shear stress and the fire design
            // shear strength, both formatted with the stress converter.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Eq6_13_ShearUtilization.Equation, tooltipText + " = " + UnitService.StressConverter.GetDisplayString(model.Eq6_13_ShearUtilization.tau_d) + "\n" + "f_{vd,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_13_ShearUtilization.fvd));
        }

        /// <summary>
        /// Maps the z and y subclasses to their axis letter and τ symbol. Any other subclass of
        /// Section6_1_7ShearBase_Fire raises an exception naming its runtime type, which aborts the
        /// constructor.
        /// </summary>
        private (string description, string tooltipText) GetDescriptions(Section6_1_7ShearBase_Fire model)
        {
            if (model is Section6_1_7ShearZAxis_Fire)
                return ("z", "τ_{z,d}");
            else if (model is Section6_1_7ShearYAxis_Fire)
                return ("y", "τ_{y,d}");
            else
                throw new Exception($"Unknown Shear check type - {model.GetType()}");
        }
    }
}
