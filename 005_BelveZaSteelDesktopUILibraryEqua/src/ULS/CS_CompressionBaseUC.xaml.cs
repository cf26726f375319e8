/*
 * Builds a read-only WPF panel for one compression cross-section check, all inside the
 * constructor. It fills a title and a location line with the design axial force. It turns two
 * LaTeX strings into images: the utilization equation and whichever resistance equation the model
 * holds. Tooltips on both images list the input values. The only state is the shared unit service,
 * which formats every value so the units agree across the text, images and tooltips.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using Checker = BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_4_Compression;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CS_CompressionBaseUC.xaml
    /// </summary>
    public partial class CS_CompressionBaseUC : UserControl
    {
        /// <summary>
        /// One converter source formats force, stress, area and utilization values for every string
        /// below.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;
        public CS_CompressionBaseUC(Checker.Compression.CS_CompressionBase model, LoadCombination LoadCombination)
        {
            // Must run first, because the named elements such as Title and LocationTextBlock are
            // only assigned inside InitializeComponent.
            InitializeComponent();
            Title.Text = model.Description;
            // The doubled braces in the interpolated string become literal braces, so the text
            // reads N_{Ed} in subscript notation.
            LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_4.NEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            // Main Equation (6.9) for display
            var mainEquationLatex = model.Section6_2_4.Eq6_9.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(mainEquationLatex, 15);

            // Resistance Equation (6.10 or 6.11) for display and details
            var resistanceEquationLatex = model.Section6_2_4.Eq_NcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(resistanceEquationLatex, 15);

            // Set tooltip based on which equation was used for resistance
            if (model.Section6_2_4.Eq_NcRd is Eq6_10_NcRd eq610)
            {
                // GammaM0 uses N3 formatting, so 1.0 shows as 1.000.
                EquationImage.ToolTip = new Equations.ToolTip.SimpleToolTip(
                    eq610.EquationNo,
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq610.Fy)}\n" +
                    $"ϒ_{{M0}} = {eq610.GammaM0:N3}\n" +
                    $"A = {_unitService.AreaConverter.GetDisplayString(eq610.A)}");
            }
            else if (model.Section6_2_4.Eq_NcRd is Eq6_11_NcRd eq611)
            {
                EquationImage.ToolTip = new Equations.ToolTip.SimpleToolTip(
                    eq611.EquationNo,
                    $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(eq611.Fy)}\n" +
                    $"ϒ_{{M0}} = {eq611.GammaM0:N3}\n" +
                    $"A_{{eff}} = {_unitService.AreaConverter.GetDisplayString(eq611.Aeff)}");
            }

            // Set main equation tooltip
            UtilizationImage.ToolTip = new Equations.ToolTip.SimpleToolTip(
                model.Section6_2_4.Eq6_9.EquationNo,
                $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_4.Eq6_9.NEd)}\n" +
                $"N_{{c,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_4.Eq6_9.NcRd)}");
        }
    }
}
