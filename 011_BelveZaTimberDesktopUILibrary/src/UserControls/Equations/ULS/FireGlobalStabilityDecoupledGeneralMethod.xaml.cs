/*
 * Fills a WPF view with the results of a fire-case stability check for one load combination, doing
 * all of its work in the constructor. It sets a title and a location line, renders each non-zero
 * design stress as a LaTeX equation image, and picks which utilization equations to show from the
 * model's non-null equation objects. Critical forces and their factors are then written into up to
 * three paired text-block slots. Tooltips for the stress images are attached last.
 */
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.Library.GlobalStability.GeneralMethod;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.ULS
{
    /// <summary>
    /// Interaction logic for FireGlobalStabilityDecoupledGeneralMethod.xaml
    /// </summary>
    public partial class FireGlobalStabilityDecoupledGeneralMethod : UserControl
    {
        /// <summary>
        /// The model supplies every value shown; the load combination is used only to build the
        /// location line.
        /// </summary>
        public FireGlobalStabilityDecoupledGeneralMethod(DecoupledGeneralMethodFire model, BelveZa.Library.Models.LoadCombination loadCombination)
        {
            // Builds the XAML element tree, so the named controls used below exist only after this
            // call.
            InitializeComponent();

            Title.Text = model.Description;

            // The location string is formatted with the unit service's x-axis, force and
            // bending-moment converters, so it follows the user's chosen units.
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

            // Stresses
            if(((Eq_SigmaMEd)model.Eq_SigmaMyd).Sigma!=0d)
            {
                // The cast exposes Sigma and the LaTeX builder; the image gets a Source only when
                // the y bending stress is non-zero, so a zero stress leaves it empty.
                string s = ((Eq_SigmaMEd)model.Eq_SigmaMyd).GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(s);
                string i_fmyd = model.Eq2_1_DesignStrengthFmyd20.GetEquationLatexStringWithResults(UnitService.StressConverter);
            }

            // Same pattern for bending about z, feeding SigmaMZdImage.
            if (((Eq_SigmaMEd)model.Eq_SigmaMzd).Sigma != 0d)
            {
                string s = ((Eq_SigmaMEd)model.Eq_SigmaMzd).GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(s);
                string i_fmzd = model.Eq2_1_DesignStrengthFmzd20.GetEquationLatexStringWithResults(UnitService.StressConverter);
            }

            
            // The axial compression stress uses Eq_SigmaNEd rather than Eq_SigmaMEd but follows
            // the same non-zero rule.
            if (((Eq_SigmaNEd)model.Eq_SigmaC0d).Sigma != 0d)
            {
                string s = ((Eq_SigmaNEd)model.Eq_SigmaC0d).GetEquationLatexStringWithResults(UnitService.StressConverter);
                SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(s);
                string i_fd0 = model.Eq2_1_DesignStrengthFc0d20.GetEquationLatexStringWithResults(UnitService.StressConverter);
            }

            // Utilization LTB

             if (model.EqNA61_LTBAndBucklingUtilization != null)
            {
                // This check stands apart from the chain below, so its image can appear together
                // with any of those results.
                string latex = model.EqNA61_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationImageEq61.Source = EquationImageFactory.GetEquationsAsImage(latex);
            }




            // NA60 takes priority; Eq6_33, then Eq6_24, then Eq6_23 are tried only when every
            // earlier one is null, so at most one of these four is rendered.
            if (model.EqNA60_LTBAndBucklingUtilization != null)
            {
                string latex = model.EqNA60_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

                // The NA60 image slot depends on the stresses: with non-zero z bending it goes to
                // Eq60_1; with compression and zero z bending (e.g. σc0d = 2, σmzd = 0) it goes to
                // Eq60_2; with both zero it is not shown.
                if (((Eq_SigmaMEd)model.Eq_SigmaMzd).Sigma != 0d)
                {
                    UtilizationImageEq60_1.Source = EquationImageFactory.GetEquationsAsImage(latex);
                }
                if (((Eq_SigmaNEd)model.Eq_SigmaC0d).Sigma != 0d && ((Eq_SigmaMEd)model.Eq_SigmaMzd).Sigma == 0d)
                {
                    UtilizationImageEq60_2.Source = EquationImageFactory.GetEquationsAsImage(latex);
                }

            }
            else if (model.Eq6_33_LTBUtilization != null)
            {
                string latex = model.Eq6_33_LTBUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationImageEq6_33.Source = EquationImageFactory.GetEquationsAsImage(latex);
                // The tooltip lists the bending stress, kCrit with three decimals via the "N3"
                // format, and the bending strength, each on its own line.
                UtilizationImageEq6_33.ToolTip = new SimpleToolTip(model.Eq6_33_LTBUtilization.Equation, "σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.sigma_md, true) + "\nk_{crit} = " + model.Eq6_33_LTBUtilization.kCrit.ToString("N3") + "\nf_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_33_LTBUtilization.fmd, true));
            }
            // Utilization Buckling
            else if (model.Eq6_24_CombinedBendingBucklingUtilization != null)
            {
                string latex = model.Eq6_24_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                // Eq6_24 and Eq6_23 both use the UtilizationImageEq60_2 slot, which is possible
                // because at most one branch of the chain runs.
                UtilizationImageEq60_2.Source = EquationImageFactory.GetEquationsAsImage(latex);
                UtilizationImageEq60_2.ToolTip = new SimpleToolTip(model.Eq6_24_CombinedBendingBucklingUtilization.Equation, "σ_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_24_CombinedBendingBucklingUtilization.SigmaC0d, true) + "\nk_{c,z} = " + model.Eq6_24_CombinedBendingBucklingUtilization.kcz.ToString("N3") + "\nf_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_24_CombinedBendingBucklingUtilization.fc0d, true));
            }
            else if (model.Eq6_23_CombinedBendingBucklingUtilization != null)
            {
                string latex = model.Eq6_23_CombinedBendingBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
                UtilizationImageEq60_2.Source = EquationImageFactory.GetEquationsAsImage(latex);
                UtilizationImageEq60_2.ToolTip = new SimpleToolTip(model.Eq6_23_CombinedBendingBucklingUtilization.Equation, "σ_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_23_CombinedBendingBucklingUtilization.SigmaC0d, true) + "\nk_{c,y} = " + model.Eq6_23_CombinedBendingBucklingUtilization.kcy.ToString("N3") + "\nf_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_23_CombinedBendingBucklingUtilization.fc0d, true));
            }

            // Critical Forces
            List<TextBlockWithSubscript> criticalForces = new() { CriticalForceBlock1TextBlock, CriticalForceBlock2TextBlock, CriticalForceBlock3TextBlock };
            // Both lists are read with the same index, so a critical force and its factor always
            // land in matching slots.
            List<TextBlockWithSubscript> criticalFactors = new() { CriticalFactorBlock1TextBlock, CriticalFactorBlock2TextBlock, CriticalFactorBlock3TextBlock };


            // Slots are filled in the order LTB, y, z, skipping null ones; with Chi_LTB null and
            // both Chi_y and Chi_z set, N_cr,y goes to slot 0 and N_cr,z to slot 1, and slot 2
            // keeps whatever the XAML gives it.
            int tbIndex = 0;
            if (model.Chi_LTB != null)
            {
                // The critical moment comes from model.Mcr, while the factor beside it comes from
                // Chi_LTB.
                criticalForces[tbIndex].SubscriptText = "M_{cr} = " + UnitService.BendingMomentConverter.GetDisplayString(model.Mcr, true);
                criticalFactors[tbIndex].SubscriptText = "k_{crit} = " + model.Chi_LTB.kCrit.ToString("N3");
                tbIndex++;
            }
            if (model.Chi_y != null)
            {
                criticalForces[tbIndex].SubscriptText = "N_{cr,y} = " + UnitService.ForceConverter.GetDisplayString(model.Ncr_y, true);
                // The value shown under the k_cy label is Chi_y.Chi.
                criticalFactors[tbIndex].SubscriptText = "k_{cy} = " + model.Chi_y.Chi.ToString("N3");
                tbIndex++;
            }
            if (model.Chi_z != null)
            {
                criticalForces[tbIndex].SubscriptText = "N_{cr,z} = " + UnitService.ForceConverter.GetDisplayString(model.Ncr_z, true);
                criticalFactors[tbIndex].SubscriptText = "k_{cz} = " + model.Chi_z.Chi.ToString("N3");
                tbIndex++;
            }

            // Tooltips
            SigmaMYdImage.ToolTip = Eq_SigmaMEdExtension.GetToolTipText(model.Eq_SigmaMyd, "y");
            // Tooltips are set even on images left without a Source when their stress is zero.
            SigmaMZdImage.ToolTip = Eq_SigmaMEdExtension.GetToolTipText(model.Eq_SigmaMzd, "z");
            SigmaC0dImage.ToolTip = Eq_SigmaNEdExtension.GetToolTipText(model.Eq_SigmaC0d);
        
        }




    }
}
