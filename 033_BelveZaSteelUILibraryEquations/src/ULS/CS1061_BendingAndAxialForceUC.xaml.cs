/*
 * Builds a read-only WPF detail view for one bending-and-axial-force check. All the work happens
 * once, in the constructor. It reads every value from the model's
 * Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization object and converts quantities to display
 * units through the converters on UnitService.Default. It then fills a title, writes a location
 * line with both design moments, and renders the utilization equation and the three resistances
 * N_Rd, M_y,Rd and M_z,Rd as equation images. Nothing is recalculated; the control only formats
 * results the model already holds.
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
    /// CS1061_BendingAndAxialForceUC kullanıcı denetimi için etkileşim mantığı
    /// </summary>
    public partial class CS1061_BendingAndAxialForceUC : UserControl {
        /// <summary>
        /// Assigned once in the constructor and reused for every display string, so all quantities
        /// in the control share one set of unit settings.
        /// </summary>
        private readonly UnitService _unitService;

        public CS1061_BendingAndAxialForceUC(CS1061_BendingAndAxialForce model, LoadCombination LoadCombination) {
            // Must run before anything else, because it creates the XAML-named elements such as
            // Title and UtilizationImage; touching them earlier would throw a
            // NullReferenceException.
            InitializeComponent();

            _unitService = UnitService.Default;

            Title.Text = model.Description;
            // Doubled braces in the interpolated string produce single literal braces, so the text
            // carries LaTeX-style subscripts such as M_{y,Ed}; the load-combination location comes
            // after the two moments.
            LocationTextBlock.Text = $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyEd, true)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzEd, true)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            var utilizationEquationString = model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            // The helper's result is cast to ImageSource, so a result of any other type throws an
            // InvalidCastException here rather than leaving the image blank.
            UtilizationImage.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString, 15);

            // Eq 6.2 PART1: N_Rd Calculation
            string Eq1String = $"N_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.NRd, true)}";
            Equation1Image.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(Eq1String, 15);

            // Eq 6.2 PART2: M_y,Rd Calculation
            string Eq2String = $"M_{{y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyRd, true)}";
            Equation2Image.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(Eq2String, 15);

            // Eq 6.2 PART3: M_z,Rd Calculation
            string Eq3String = $"M_{{z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzRd, true)}";
            Equation3Image.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(Eq3String, 15);

            // Set tooltips
            UtilizationImage.ToolTip = new SimpleToolTip(
                model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.EquationNo,
                $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.NEd, true)}\nN_{{Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.NRd, true)}\nM_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyEd, true)}\nM_{{y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MyRd, true)}\nM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzEd, true)}\nM_{{z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Section6_2_9_2_Class3.Eq6_2AxialAndBendingUtilization.MzRd, true)}"
            );
        }
    }
}
