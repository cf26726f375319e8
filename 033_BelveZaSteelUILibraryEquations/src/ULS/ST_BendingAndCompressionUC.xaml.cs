/*
 * Shows the result of the combined bending and axial compression check about one axis. One
 * constructor takes the y-axis model and reads Eq6_61CombinedUtilization; the other takes the
 * z-axis model and reads Eq6_62CombinedUtilization. Both follow the same steps. When the member is
 * prone to buckling, they show the forces and location, the rendered utilization equation with a
 * tooltip listing every input, and the two interaction factors k. Otherwise they show the model's
 * message and collapse the detail grid.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ST_BendingAndCompressionUC.xaml
    /// </summary>
    public partial class ST_BendingAndCompressionUC : UserControl
    {

        /// <summary>
        /// Every constructor reads display converters for force, bending moment and utilization
        /// from this shared default instance.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;
        /// <summary>
        /// Y-axis variant. The k-factor blocks are filled with k_yy and k_yz.
        /// </summary>
        public ST_BendingAndCompressionUC(ST1320_BendingAndCompressionYAxis model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            
            // When the member is not prone to buckling, none of the Eq6_61 values are read. Only
            // Message and Description are used.
            if(model.IsProneToBuckling)
            {
                // The location line starts with N_Ed, M_y,Ed and M_z,Ed, each formatted by its
                // unit converter, then adds the shared location string after a comma.
                LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.NEd) + ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MyEd) + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MzEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
                string equation;

                // The equation is rendered as LaTeX with results, and its utilization is formatted
                // through the utilization converter before being turned into an image.
                equation = model.Section6_3_3.Eq6_61CombinedUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(equation);

                // The tooltip lists all inputs of the y-axis interaction equation, one per line.
                // Forces and moments go through unit converters, while dimensionless factors (χ_Y,
                // k_yy, χ_LT, k_yz, γ_M1) use "N3", giving three decimals, for example 0.8765
                // becomes "0.877".
                UtilizationImage1.ToolTip = new SimpleToolTip(model.Section6_3_3.Eq6_61CombinedUtilization.EquationNo, "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.NEd) +
                                                                                                                         "\nχ_{Y} = " + model.Section6_3_3.Eq6_61CombinedUtilization.ChiY.ToString("N3") +
                                                                                                                         "\nN_{Rk} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.NRk) +
                                                                                                                         "\nk_{yy} = " + model.Section6_3_3.Eq6_61CombinedUtilization.kyy.ToString("N3") +
                                                                                                                         "\nM_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MyEd) +
                                                                                                                         "\nΔM_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.DeltaMyEd) +
                                                                                                                         "\nM_{y,Rk} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MyRk) +
                                                                                                                         "\nχ_{LT} = " + model.Section6_3_3.Eq6_61CombinedUtilization.ChiLT.ToString("N3") +
                                                                                                                         "\nk_{yz} = " + model.Section6_3_3.Eq6_61CombinedUtilization.kyz.ToString("N3") +
                                                                                                                         "\nM_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MzEd) +
                                                                                                                         "\nΔM_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.DeltaMzEd) +
                                                                                                                         "\nM_{z,Rk} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_61CombinedUtilization.MzRk) +
                                                                                                                         "\nϒ_{M1} = " + model.Section6_3_3.Eq6_61CombinedUtilization.GammaM1.ToString("N3"));


                // k_yy and k_yz are shown again as plain text beside the image, with the same
                // three-decimal format as the tooltip.
                Kij1TextBlock.Text = "k_{yy} = " + model.Section6_3_3.Eq6_61CombinedUtilization.kyy.ToString("N3");
                Kij2TextBlock.Text = "k_{yz} = " + model.Section6_3_3.Eq6_61CombinedUtilization.kyz.ToString("N3");
            }
            else
            {
                // The model's message takes the place of the location line to explain why the
                // check is not shown.
                LocationTextBlock.Text = model.Message;
                // Collapsing the grid hides the equation image and k-factor blocks, which stay
                // empty on this branch.
                Grid.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Z-axis variant. It mirrors the y-axis constructor but reads Eq6_62CombinedUtilization,
        /// uses χ_Z instead of χ_Y, and uses the factor pair k_zy and k_zz.
        /// </summary>
        public ST_BendingAndCompressionUC(ST1321_BendingAndCompressionZAxis model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;

            // As in the y-axis case, no Eq6_62 value is read unless the member is prone to
            // buckling.
            if(model.IsProneToBuckling)
            {
                // The same three force values as the y-axis location line, taken from the z-axis
                // equation object.
                LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.NEd) + ", M_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MyEd) + ", M_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MzEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
                string equation;

                // Renders the z-axis interaction equation with its utilization formatted by the
                // utilization converter.
                equation = model.Section6_3_3.Eq6_62CombinedUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImage1.Source = CalculationDetailsHelper.GetEquationAsImage(equation);

                // Lists the z-axis inputs in the same order as the y-axis tooltip. Only χ_Z and
                // the k_zy and k_zz factors differ.
                UtilizationImage1.ToolTip = new SimpleToolTip(model.Section6_3_3.Eq6_62CombinedUtilization.EquationNo, "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.NEd) +
                                                                                                                         "\nχ_{Z} = " + model.Section6_3_3.Eq6_62CombinedUtilization.ChiZ.ToString("N3") +
                                                                                                                         "\nN_{Rk} = " + _unitService.ForceConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.NRk) +
                                                                                                                         "\nk_{zy} = " + model.Section6_3_3.Eq6_62CombinedUtilization.kzy.ToString("N3") +
                                                                                                                         "\nM_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MyEd) +
                                                                                                                         "\nΔM_{y,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.DeltaMyEd) +
                                                                                                                         "\nM_{y,Rk} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MyRk) +
                                                                                                                         "\nχ_{LT} = " + model.Section6_3_3.Eq6_62CombinedUtilization.ChiLT.ToString("N3") +
                                                                                                                         "\nk_{zz} = " + model.Section6_3_3.Eq6_62CombinedUtilization.kzz.ToString("N3") +
                                                                                                                         "\nM_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MzEd) +
                                                                                                                         "\nΔM_{z,Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.DeltaMzEd) +
                                                                                                                         "\nM_{z,Rk} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Section6_3_3.Eq6_62CombinedUtilization.MzRk) +
                                                                                                                         "\nϒ_{M1} = " + model.Section6_3_3.Eq6_62CombinedUtilization.GammaM1.ToString("N3"));

                // In this variant the two shared k-factor blocks hold k_zy and k_zz.
                Kij1TextBlock.Text = "k_{zy} = " + model.Section6_3_3.Eq6_62CombinedUtilization.kzy.ToString("N3");
                Kij2TextBlock.Text = "k_{zz} = " + model.Section6_3_3.Eq6_62CombinedUtilization.kzz.ToString("N3");
            }
            else
            {
                // The message replaces the location text, and the grid below is collapsed.
                LocationTextBlock.Text = model.Message;
                Grid.Visibility = Visibility.Collapsed;
            }

        }
    }
}
