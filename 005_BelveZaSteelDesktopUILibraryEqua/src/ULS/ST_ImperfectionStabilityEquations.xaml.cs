/*
 * Builds a WPF panel of calculation details for two stability checks: in-plane imperfections for
 * global frame analysis (EN 1993-1-1 5.3.2) and out-of-plane buckling by the general method
 * (6.3.4). Each constructor first fills the in-plane panel through SetEugliModel. It then sets the
 * titles and decides which of the simplified and interaction grids to fill and which to collapse.
 * Every equation is a LaTeX string, taken from the model or interpolated here, and
 * CalculationDetailsHelper turns it into an image source, with tooltips listing the inputs. Values
 * are formatted through the shared unit service, and named elements may only be touched after
 * InitializeComponent.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.BendingAndCompression;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ST_ImperfectionStabilityEquations.xaml
    /// </summary>
    public partial class ST_ImperfectionStabilityEquations : UserControl
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the converters are ready when
        /// either constructor and SetEugliModel format forces, moments, lengths and utilizations.
        /// </summary>
        private protected readonly UnitService _unitService = UnitService.Default;

        /// <summary>
        /// Picks one of three layouts. If the member is prone to LTB and the check type is
        /// Equation6_63, the simplified grid is filled. If it is prone to LTB and the check type is
        /// Equation6_66, the interaction grid is filled. In every other case a model message is
        /// shown and both grids are hidden.
        /// </summary>
        public ST_ImperfectionStabilityEquations(ST1202_LTBGeneral model, Section5_3_2_e0 eugliModel, LoadCombination LoadCombination, string criticalElementGM, string criricalElementEUGLI, string criricalCrossSectionX)
        {
            // Creates the XAML named elements; every assignment below would fail on null
            // references if this ran later.
            InitializeComponent();
            // The in-plane panel is filled whatever the out-of-plane branch turns out to be, so
            // both sections always get their text set.
            SetEugliModel(eugliModel, criricalElementEUGLI, criricalCrossSectionX, LoadCombination);
            Title.Text = "Out-of-Plane Buckling – General Method (EN 1993-1-1 6.3.4)";
            Description.Text = "Lateral and lateral torsional buckling – out-of-plane buckling mode";
            // Both conditions must hold; a member prone to LTB with any other check type falls
            // through to the message branch.
            if(model.IsProneToLTB && model.Section6_3_4.GeneralMethodCheckType == BelveZa.Steel.Library.Enums.GeneralMethodCheckType.Equation6_63)
            {
                // This branch builds the location from EquationDetailsHelpers, while the 6.66
                // branch uses the model's own sectional-force location string.
                LocationTextBlock.Text = criticalElementGM + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);
                // Get equation and display it
                string eq6_63 = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                // The utilization equation is rendered with the utilization converter, so its
                // result follows the display unit settings.
                UtilizationImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(eq6_63);
                // get the other equations and data
                string eq6_64 = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
                chiImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(eq6_64);
                // Doubled braces in the interpolated verbatim string yield single LaTeX braces,
                // giving \alpha_{ult,k}; "N2" gives two decimals, so 1.234 shows as 1.23.
                string equation_Alp_ULT_GM = $@"\alpha_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}";
                AlpULTImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_ULT_GM);
                string equation_Alp_CR_GM = $@"\alpha_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}";
                AlpOpImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_CR_GM);
                // Math.Round is followed by default formatting, so trailing zeros are dropped:
                // 0.804 rounds to 0.8 and shows as "0.8", not "0.80".
                string equation_Xlt_GM = $@"\chi_{{op}} = {System.Math.Round(model.Section6_3_4.ChiOp, 2)}";
                XLTImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Xlt_GM);
                // Add tooltips
                chiImageSimple.ToolTip = new SimpleToolTip(model.Section6_3_4.Eq6_64.EquationNo, $"α_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}\nα_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}");
                // The tooltip is attached only when the utilization object really is the 6.63
                // type; for any other type the image has no tooltip.
                if(model.Section6_3_4.Eq6_3_4_GMUtilization is Eq6_63_GMUtilization eq63)
                {
                    UtilizationImageSimple.ToolTip = new SimpleToolTip(eq63.EquationNo, $"α_{{ult,k}} = {eq63.AlphaUltk.ToString("N2")}" +
                        $"\nχ_{{op}} = {eq63.ChiOp.ToString("N2")}\nϒ_{{M1}} = {eq63.GammaM1.ToString("N2")}");
                }
                // hide the interaction check
                InteractionCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
            } 
            else if(model.IsProneToLTB && model.Section6_3_4.GeneralMethodCheckType == BelveZa.Steel.Library.Enums.GeneralMethodCheckType.Equation6_66)
            {
                
                // The location text combines x-position, force and moment values formatted through
                // the matching converters.
                LocationTextBlock.Text = criticalElementGM + ", " + model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);
                // Get equation and display it
                string eq6_63 = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(eq6_63);
                // get the other equations and data
                string eq6_64 = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
                // The 6.64 slenderness equation goes into the interaction grid's lambda image, and
                // its tooltip below lists the two load factors.
                lambdaOpImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(eq6_64);
                string equation_Alp_ULT_GM = $@"\alpha_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}";
                AlpULTImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_ULT_GM);
                string equation_Alp_CR_GM = $@"\alpha_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}";
                AlpOpImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_CR_GM);
                string equation_Xlt_GM = $@"\chi_{{op}} = {System.Math.Round(model.Section6_3_4.ChiOp, 2)}";
                // This branch shows only the final chi_op value, while the tooltip added below
                // lists both chi and chi_LT so the reader can see the values it was compared
                // against.
                XImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Xlt_GM);
                // Add tooltips
                XImageInteraction.ToolTip = new SimpleToolTip("χ_{op}", $@"χ = {System.Math.Round(model.Section6_3_4.Chi, 2)}" +
                    $"\nχ_{{LT}} = {System.Math.Round(model.Section6_3_4.ChiLT, 2)}");
                lambdaOpImageInteraction.ToolTip = new SimpleToolTip(model.Section6_3_4.Eq6_64.EquationNo, $"α_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}\nα_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}");
                // N and M are passed through the force and moment converters, so the tooltip shows
                // them in display units; ratios such as chi_op use plain two-decimal formatting.
                if (model.Section6_3_4.Eq6_3_4_GMUtilization is Eq6_66_GMUtilization eq66)
                {
                    UtilizationImageInteraction.ToolTip = new SimpleToolTip(eq66.EquationNo, $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(eq66.NEd)}" +
                        $"\nN_{{Rk}} = {_unitService.ForceConverter.GetDisplayString(eq66.NRk)}" +
                        $"\nM_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(eq66.MyEd)}" +
                        $"\nM_{{Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(eq66.MyRk)}" +
                        $"\nχ_{{op}} = {eq66.ChiOp.ToString("N2")}\nϒ_{{M1}} = {eq66.GammaM1.ToString("N2")}");
                }
                // hide the simplified check
                SimpleCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else // another message
            {
                // Only reached when the general-method check is not displayed; the message text
                // explains why.
                LocationTextBlock.Text = model.GetMessage();
                // hide both grids
                SimpleCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
                InteractionCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Variant for the ST1330 model. Only IsProneToLTB is tested, and the interaction layout is
        /// always used when it holds. It also handles a rotated cross-section by showing z instead
        /// of y.
        /// </summary>
        public ST_ImperfectionStabilityEquations(ST1330_LB_LTBGeneral model, Section5_3_2_e0 eugliModel, LoadCombination LoadCombination, string criticalElementGM, string criricalElementEUGLI, string criricalCrossSectionX)
        {
            InitializeComponent();
            SetEugliModel(eugliModel, criricalElementEUGLI, criricalCrossSectionX, LoadCombination);
            Title.Text = "Out-of-Plane Buckling – General Method (EN 1993-1-1 6.3.4)";
            Description.Text = "Lateral and lateral torsional buckling – out-of-plane buckling mode";
            if (model.IsProneToLTB)
            {
                // Same location format as the 6.66 branch of the other constructor.
                LocationTextBlock.Text = criticalElementGM + ", " + model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);
                // Get equation and display it
                string eq6_63 = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
                // Check if cross-section is rotated and swap y for z in the equation string if necessary
                if (model.BeamParameters.IsCrossSectionRotated) eq6_63 = eq6_63.Replace("y", "z");
                // The image is rendered after the rotation replacement above, so for a rotated
                // section every y in the LaTeX string appears as z.
                UtilizationImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(eq6_63);
                // get the other equations and data
                string eq6_64 = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
                lambdaOpImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(eq6_64);
                string equation_Alp_ULT_GM = $@"\alpha_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}";
                AlpULTImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_ULT_GM);
                string equation_Alp_CR_GM = $@"\alpha_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}";
                AlpOpImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_CR_GM);
                // Unlike the other constructor, this label spells out that chi_op is the smaller
                // of chi and chi_LT; the value itself still comes from ChiOp.
                string equation_Xlt_GM = $@"\chi_{{op}} = min\left(\chi, \chi_{{LT}} \right) = {System.Math.Round(model.Section6_3_4.ChiOp, 2)}";
                XImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Xlt_GM);
                // Add tooltips
                XImageInteraction.ToolTip = new SimpleToolTip("χ_{op}", $@"χ = {System.Math.Round(model.Section6_3_4.Chi, 2)}" +
                    $"\nχ_{{LT}} = {System.Math.Round(model.Section6_3_4.ChiLT, 2)}");
                lambdaOpImageInteraction.ToolTip = new SimpleToolTip(model.Section6_3_4.Eq6_64.EquationNo, $"α_{{ult,k}} = {model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2")}\nα_{{cr,op}} = {model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2")}");
                if (model.Section6_3_4.Eq6_3_4_GMUtilization is Eq6_66_GMUtilization eq66)
                {
                    // Keeps the tooltip subscripts consistent with the swapped equation; the
                    // values still come from MyEd and MyRk whatever axis label is shown.
                    string axisSign = "y"; // Default axis sign for y-axis
                    if (model.BeamParameters.IsCrossSectionRotated) axisSign = "z"; // If the cross-section is rotated, use z-axis
                    UtilizationImageInteraction.ToolTip = new SimpleToolTip(eq66.EquationNo, $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(eq66.NEd)}" +
                        $"\nN_{{Rk}} = {_unitService.ForceConverter.GetDisplayString(eq66.NRk)}" +
                        $"\nM_{{{axisSign},Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(eq66.MyEd)}" +
                        $"\nM_{{{axisSign},Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(eq66.MyRk)}" +
                        $"\nχ_{{op}} = {eq66.ChiOp.ToString("N2")}\nϒ_{{M1}} = {eq66.GammaM1.ToString("N2")}");
                }
                // hide the simplified check
                SimpleCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else // another message
            {
                // The model message replaces the location line, and both grids are collapsed.
                LocationTextBlock.Text = model.GetMessage();
                // hide both grids
                InteractionCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
                SimpleCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Chooses one of four outcomes in order: no model, AlphaCr above 10, LambdaOp at or below
        /// 0.2, or the full equation panel. Each early outcome appends a reason to the description
        /// and collapses the grid, so the order matters: a model with AlphaCr 12 and LambdaOp 0.1
        /// reports the first-order reason only.
        /// </summary>
        private void SetEugliModel(Section5_3_2_e0 eugliModel, string criricalElement, string criricalCrossSectionX, LoadCombination loadCombination)
        {
            // When the model is null, the null-conditional access gives null and the fixed default
            // title is used instead.
            EUGLITitle.Text = eugliModel?.Description ?? "In-Plane Buckling – Imperfections for Global Analysis of Frames (EN 1993-1-1 5.3.2)";
            // The description is reset here and the branches below append to it with +=, so the
            // 5.3.2(11) sentence always comes first.
            EUGLIDescription.Text = "Global and local imperfection is based on the first critical buckling mode according to EN 1993-1-1 5.3.2(11).";
            if (eugliModel == null)
            {
                // A null model is read as a structure with no compression elements.
                EUGLIDescription.Text += "\nNo compression elements => No in-plane imperfection required.";
                EUGLIGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (eugliModel.AlphaCr > 10)
            {
                // AlphaCr is rounded to one decimal for the message, so 12.34 appears as 12.3. A
                // value of exactly 10 does not take this branch.
                EUGLIDescription.Text += $"\nThe in-plane critical load factor {System.Math.Round(eugliModel.AlphaCr, 1)} is larger than 10, first order analysis is used - EN 1993-1-1 5.2.1.";
                EUGLIGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (eugliModel.Lambda.LambdaOp <= 0.2)
            {
                // The boundary is inclusive: a LambdaOp of exactly 0.2 is still treated as needing
                // no imperfection.
                EUGLIDescription.Text += $"\nλ<0,2 => No in-plane imperfection required.";
                EUGLIGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // loadCombination is only dereferenced in this branch, so in the earlier outcomes
                // it is never read.
                EUGLILocationTextBlock.Text = "Critical cross section: " + criricalElement + ", x = " + criricalCrossSectionX + ", " + loadCombination.Name;
                // Get equation and display it
                string eq5_3 = eugliModel.GetEquationLatexStringWithResults(_unitService.GeometryConverter);
                // The imperfection equation uses the geometry converter because its result is a
                // length.
                ImperfectionImage.Source = CalculationDetailsHelper.GetEquationAsImage(eq5_3);
                // Add tooltips
                ImperfectionImage.ToolTip = new SimpleToolTip(eugliModel.EquationNo, $"ϒ_{{M1}} = {eugliModel.GammaM1.ToString("N2")}" +
                       $"\nN_{{Rk}} = {_unitService.ForceConverter.GetDisplayString(eugliModel.NRk)}" +
                       $"\nM_{{y,Rk}} = {_unitService.BendingMomentConverter.GetDisplayString(eugliModel.MRk)}");
                // get the other equations and data
                string alpha = $@"\alpha = {eugliModel.Alpha.ToString("N2")}";
                // Alpha is the imperfection factor value from the model, shown to two decimals.
                AlphaImage.Source = CalculationDetailsHelper.GetEquationAsImage(alpha);
                // The lambda equation comes from the model, and its tooltip below shows
                // alpha_ult,k and alpha_cr with "F2", which also gives two decimals.
                string lambda = eugliModel.GetLambdaEquationLatexStringWithResults();
                LambdaImage.Source = CalculationDetailsHelper.GetEquationAsImage(lambda);
                // Add tooltips
                LambdaImage.ToolTip = new SimpleToolTip(eugliModel.Lambda.EquationNo, $"α_{{ult, k}} = {eugliModel.Lambda.AlphaUltk.ToString("F2")}\nα_{{cr}} = {eugliModel.Lambda.AlphaCrOp.ToString("F2")}");
                // Chi is read from the model's Eq6_49_Chi result and rounded to two places,
                // dropping trailing zeros like the out-of-plane chi_op.
                string equation_Xlt_GM = $@"\chi = {System.Math.Round(eugliModel.Eq6_49_Chi.Chi, 2)}";
                chiImageEUGLI.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Xlt_GM);
                // The stability check equation is rendered with the utilization converter, like
                // the out-of-plane utilization.
                string etaMod = eugliModel.GetStabilityCheckEquationLatexStringWithResults(_unitService.UtilizationConverter);
                UtilizationImageEUGLI.Source = CalculationDetailsHelper.GetEquationAsImage(etaMod);
                string equation_Alp_ULT_GM = $@"\alpha_{{ult,k}} = {eugliModel.AlphaUltk.ToString("N2")}";
                AlphaUltEUGLIImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_ULT_GM);
                // Because of the earlier branch, the AlphaCr shown here is never above 10.
                string equation_Alp_CR_GM = $@"\alpha_{{cr}} = {eugliModel.AlphaCr.ToString("N2")}";
                AlphaCrEUGLIImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation_Alp_CR_GM);
            }
        }
    }
}
