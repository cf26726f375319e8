/*
 * Builds a WPF panel for one shear cross-section check in its constructor. It fills the title and
 * a location line with the design shear force. It renders the utilization equation and the shear
 * resistance equation as images from LaTeX strings. Tooltips are attached to both images, and all
 * forces are formatted through the shared default unit service.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using Checker = BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_6_Shear;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CS_ShearBaseUC.xaml
    /// </summary>
    public partial class CS_ShearBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public CS_ShearBaseUC(Checker.Shear.CS_ShearBase model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            // VEd is read from the model itself, while the utilization tooltip reads VEd from the
            // equation object.
            LocationTextBlock.Text = $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.VEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";
            var equation = model.Section6_2_6.Eq6_17.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation, 15);

            // Eq_VcRd is rendered without a type check, so any resistance form the model holds is
            // shown the same way.
            var equationVcRd = model.Section6_2_6.Eq_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            VRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationVcRd, 15);

            // The resistance tooltip receives the whole shear section result, not a preformatted
            // string, so it chooses its own contents.
            VRdImage.ToolTip = new Section6_2_6Tooltip(model.Section6_2_6);
            // Lists the two inputs of the utilization ratio: the design shear and the shear
            // resistance.
            UtilizationImage.ToolTip = new SimpleToolTip(
                     model.Section6_2_6.Eq6_17.EquationNo,
                     $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_6.Eq6_17.VEd)}\n" +
                     $"V_{{c,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_6.Eq6_17.VcRd)}");

        }
    }
}
