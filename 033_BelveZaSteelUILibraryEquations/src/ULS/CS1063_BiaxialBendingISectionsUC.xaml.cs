/*
 * Displays the biaxial-bending check for Class 1 and 2 I-sections in a detail view built in its
 * constructor. All values come from the model's
 * BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization object. The control
 * renders the utilization equation with results, plus the two bending resistances M_y,Rd and
 * M_z,Rd, as separate equation images. A tooltip on the utilization image lists the design moments
 * and the resistances. No axial force is shown anywhere in this control.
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
    /// CS1063_BiaxialBendingISectionsUC kullanıcı denetimi için etkileşim mantığı
    /// </summary>
    public partial class CS1063_BiaxialBendingISectionsUC : UserControl {
        private readonly UnitService _unitService;

        public CS1063_BiaxialBendingISectionsUC(CS1063_BiaxialBendingISections model, LoadCombination LoadCombination) {
            InitializeComponent();

            _unitService = UnitService.Default;

            Title.Text = model.Description;
            // Only the two design moments precede the location string; both pass through the
            // bending-moment converter.
            LocationTextBlock.Text = $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyEd, true)}, M_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzEd, true)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            var utilizationEquationString = model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(utilizationEquationString, 15);

            // Eq 6.41_BiAxial_Bending
            string Eq1String = $"M_{{y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyRd, true)}";
            // The y-axis resistance goes to the first equation image and the z-axis resistance to
            // the second, matching the order of the named images.
            Equation1Image.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(Eq1String, 15);

            // Eq 6.41_BiAxial_Bending
            string Eq2String = $"M_{{z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzRd, true)}";
            Equation2Image.Source = (ImageSource)CalculationDetailsHelper.GetEquationAsImage(Eq2String, 15);

            // The first argument, which the other controls in this document fill with EquationNo,
            // is null here. The text lists the two design moments first and then the two
            // resistances.
            UtilizationImage.ToolTip = new SimpleToolTip(
                null,
                $"M_{{y,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyEd, true)}\nM_{{z,Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzEd, true)}\nM_{{y,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MyRd, true)}\nM_{{z,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BiaxialBending_Class1And2_ISection.Eq_BiAxialBendingISectionUtilization.MzRd, true)}"
            );
        }
    }
}
