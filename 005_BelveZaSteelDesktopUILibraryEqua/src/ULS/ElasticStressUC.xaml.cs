/*
 * Builds a WPF panel for the elastic stress check in its constructor. It shows the location and
 * renders the combined stress criterion as an image. It also renders the normal stress and the
 * shear stress as two separate images. A tooltip on the criterion image lists the stresses, the
 * yield strength and the partial factor. All stresses are formatted through the shared default
 * unit service.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using Checker = BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ElasticStressUC.xaml
    /// </summary>
    public partial class ElasticStressUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public ElasticStressUC(Checker.ElasticStress.CS_ElasticStress_Base model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;


            // Unlike the compression and shear panels, this line names only the location, because
            // the stresses get their own images.
            LocationTextBlock.Text = $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";
            var equation = model.Section6_2_1.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            EqImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation, 15);

            // The string is passed to the LaTeX renderer, so "\\sigma" yields the Greek letter and
            // the doubled braces yield a literal subscript group.
            string xEd = $"\\sigma_{{x,Ed}}= " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd);
            xEdImage.Source = CalculationDetailsHelper.GetEquationAsImage(xEd, 15);

            // The shear stress is formatted with the same stress converter as the normal stress,
            // so both images use one unit.
            string Ed = $"\\tau_{{Ed}}= " + _unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed);
            EdImage.Source = CalculationDetailsHelper.GetEquationAsImage(Ed, 15);


            // The tooltip is keyed by the section number because this check is a whole clause
            // rather than a numbered equation. The tooltip is plain text, so it uses Unicode σ and
            // τ instead of LaTeX commands.
            EqImage.ToolTip = new Equations.ToolTip.SimpleToolTip(
                                     model.Section6_2_1.SectionNo,
                                     $"σ_{{X,Ed}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Sigma_XEd)}\n" +
                                     $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Fy)}\n" +
                                     $"ϒ_{{M0}} = {model.Section6_2_1.GammaM0:N3}\n" +
                                     $"τ_{{Ed}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_1.Tau_Ed)}");


        }
    }
}
