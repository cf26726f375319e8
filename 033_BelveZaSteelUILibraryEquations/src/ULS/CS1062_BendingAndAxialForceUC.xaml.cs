/*
 * Shows the detail view for the Class 4 axial-and-bending check, built entirely in the
 * constructor. Every value is read from the model's
 * Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization object. The location line lists both
 * moments and the axial force. Only the utilization equation is rendered as an image; no separate
 * resistance images are drawn. Instead, the inputs of that equation are collected into the image's
 * tooltip, each converted with the unit converter that matches its quantity.
 */
namespace BelveZa.Steel.UI.Library.Equations.ULS {
    using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
    using BelveZa.Steel.Library.Models;
    using BelveZa.Steel.UI.Library.Equations.ToolTip;
    using BelveZa.Steel.DesktopUI.Library.Services;
    using BelveZa.Library.Services;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// CS1062_BendingAndAxialForceUC kullanıcı denetimi için etkileşim mantığı
    /// </summary>
    public partial class CS1062_BendingAndAxialForceUC : UserControl {
        private readonly UnitService _unitService;

        public CS1062_BendingAndAxialForceUC(CS1062_BendingAndAxialForce model, LoadCombination LoadCombination) {
            InitializeComponent();
            // The default unit service is fetched after InitializeComponent and held in a readonly
            // field, so it cannot be replaced once the constructor ends.
            _unitService = UnitService.Default;

            Title.Text = model.Description;

            // Unlike the Class 3 control above, N_Ed is shown here next to M_y,Ed and M_z,Ed,
            // ahead of the location string.
            LocationTextBlock.Text = $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MyEd, true)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MzEd, true)}, N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.NEd, true)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            var utilizationEquationString = model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString, 15);
            // The tooltip order is forces, the eccentricities eNy and eNz (geometry converter),
            // A_eff (area), W_eff (section modulus) and f_y (stress). GammaM0 bypasses the
            // converters and is printed with the N3 format, so a value of 1.0 shows as "1.000"
            // with the current culture's separator.
            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.EquationNo,
                $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.NEd, true)}\nM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MyEd, true)}\nM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.MzEd, true)}\ne_{{Ny}} = {_unitService.GeometryConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.eNy, true)}\ne_{{Nz}} = {_unitService.GeometryConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.eNz, true)}\nA_{{eff}} = {_unitService.AreaConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Aeff, true)}\nW_{{eff,Y}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Weff_Y, true)}\nW_{{eff,Z}} = {_unitService.SectionModulusConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Weff_Z, true)}\nf_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.Fy, true)}\nϒ_{{M0}} = {model.Section6_2_9_3_Class4.Eq6_44_AxialAndBendingUtilization.GammaM0:N3}"
            );
        }
    }
}
