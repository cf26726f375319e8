/*
 * Builds a WPF panel for the CS1062_BendingAndAxialForce check, taking every value from
 * Eq6_44_AxialAndBendingUtilization under Section6_2_9_3_Class4. The location line is assembled
 * here from the design moments, the axial force and EquationDetailsHelpers.GetLocationString. Only
 * the utilization equation is rendered as an image. The eccentricities, effective section values,
 * yield strength and partial factor go into the tooltip. The subscript of the partial factor
 * depends on whether the model is used as a stability check.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_9_BendingAndAxialForce;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for CS1062_BendingAndAxialForceUC.xaml
    /// </summary>
    public partial class CS1062_BendingAndAxialForceUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public CS1062_BendingAndAxialForceUC(CS1062_BendingAndAxialForce model, LoadCombination LoadCombination)
        {
            // This must come first so the named XAML elements exist before they are written to.
            InitializeComponent();

            Title.Text = model.Description;
            // The values are joined with ", " and the location text comes last, with each value
            // passed through the converter for its quantity.
            LocationTextBlock.Text = "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MyEd) + ", " +
                                     "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MzEd) + ", " +
                                     "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.NEd) + ", " +
                                     EquationDetailsHelpers.GetLocationString(model, LoadCombination);
            var utilizationEquationString = model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString);

            // The label defaults to M0 and becomes M1 when IsUsedAsStabilityCheck is true; only
            // the subscript changes, and the number still comes from GammaM0.
            string m = "M0";
            if (model.IsUsedAsStabilityCheck) m = "M1";

            var toolTip = new SimpleToolTip(
                model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.EquationNo,
                "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.NEd) + "\n" +
                "M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MyEd) + "\n" +
                "M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MzEd) + "\n" +
                "e_{Ny} = " + _unitService.GeometryConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.eNy) + "\n" +
                "e_{Nz} = " + _unitService.GeometryConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.eNz) + "\n" +
                "A_{eff} = " + _unitService.AreaConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Aeff) + "\n" +
                "W_{eff,Y} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Weff_Y) + "\n" +
                "W_{eff,Z} = " + _unitService.SectionModulusConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Weff_Z) + "\n" +
                "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Fy) + "\n" +
                "ϒ_{" + m + "} = " + model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.GammaM0.ToString("N3"));

            UtilizationImage.ToolTip = toolTip;
        }
    }
}
