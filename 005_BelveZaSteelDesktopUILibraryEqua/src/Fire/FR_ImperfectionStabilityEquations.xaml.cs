/*
 * Builds a fire-design details panel that shows two checks: the in-plane imperfection and
 * stability result from the imperfection model, and the out-of-plane general-method buckling check
 * from the LTB model. The constructor first passes the imperfection model to SetEugliModel, which
 * either fills the imperfection grid or collapses it with a note. It then picks one of two layouts
 * from the general-method check type: the simple 6.63 grid or the interaction 6.66 grid, and
 * collapses the other. Each formula is turned into a LaTeX string and rendered as an image through
 * CalculationDetailsHelper, and tooltips list the inputs.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section5_3_Imperfection;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling;
using Section6_3_4_GeneralMethod = BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_4_GeneralMethod;
using BelveZa.Steel.Library.EN1993_1_2.Imerfection;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Enums;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    public partial class FR_ImperfectionStabilityEquations : UserControl
    {
        /// <summary>
        /// Holds the default UnitService instance; its converters format every force, moment,
        /// position, geometry and utilization value shown in this control.
        /// </summary>
        private protected readonly UnitService _unitService = UnitService.Default;
        /// <summary>
        /// model must be non-null because its Description, IsProneToLTB and Section6_3_4 are read
        /// on every path; eugliModel may be null.
        /// </summary>
        public FR_ImperfectionStabilityEquations(FR3203_LTBGeneral model, Section5_3_2_e0 eugliModel, LoadCombination LoadCombination, string criticalElementGM, string criricalElementEUGLI, string criricalCrossSectionX)
        {
            // Must run first so the named XAML elements exist before any of them are assigned.
            InitializeComponent();
            // There are three cases. A fire imperfection model is displayed. A null model still
            // goes through SetEugliModel so its default title and "no compression elements" note
            // are written. Any other Section5_3_2_e0 type hides the imperfection grid without
            // setting its text.
            if (eugliModel is Section5_3_2_e0_fi fireEugliModel)
                SetEugliModel(fireEugliModel, criricalElementEUGLI, criricalCrossSectionX, LoadCombination);
            else if (eugliModel == null)
                SetEugliModel(null, criricalElementEUGLI, criricalCrossSectionX, LoadCombination);
            else
                EUGLIGrid.Visibility = System.Windows.Visibility.Collapsed;
            Title.Text = model.Description;
            Description.Text = $"Lateral And Lateral Torsional buckling – Out-Of-Plane Buckling Mode";
            // This is the simple path: the member is LTB-prone and the general method uses the
            // 6.63 check. The interaction grid is collapsed, and the return skips the fallback at
            // the end.
            if (model.IsProneToLTB && model.Section6_3_4.GeneralMethodCheckType == GeneralMethodCheckType.Equation6_63)
            {
                LocationTextBlock.Text = criticalElementGM + ", " + model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);
                string equationWithresult = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(unitConverter: _unitService.UtilizationConverter);
                UtilizationImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(equationWithresult);
                string equation64WithResult = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
                chiImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(equation64WithResult);
                // "N2" formats with the current culture and group separators, for example 1234.567
                // becomes "1,234.57" in en-US. Math.Round(..., 2).ToString() drops trailing zeros,
                // so a ChiOp of 0.7961 shows as "0.8".
                string alphaUlt = @"\alpha_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2");
                AlpULTImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(alphaUlt);
                string alphaCr = @"\alpha_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2");
                AlpOpImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(alphaCr);
                string chiOp = @"\chi_{op} = " + System.Math.Round(model.Section6_3_4.ChiOp, 2).ToString();
                XLTImageSimple.Source = CalculationDetailsHelper.GetEquationAsImage(chiOp);
                chiImageSimple.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(model.Section6_3_4.Eq6_64.EquationNo, "α_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2") + "\nα_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2"));
                // The tooltip is attached only when the utilization object is the 6.63 type, whose
                // AlphaUltk, ChiOp and GammaM1 are read. Otherwise the utilization image has no
                // tooltip. GammaM1 is labelled as ϒ_M,fi.
                if (model.Section6_3_4.Eq6_3_4_GMUtilization is Section6_3_4_GeneralMethod.Eq6_63_GMUtilization eqUtilization)
                {
                    UtilizationImageSimple.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(eqUtilization.EquationNo, "α_{ult,k} = " + eqUtilization.AlphaUltk.ToString("N2") + "\nχ_{op} = " + eqUtilization.ChiOp.ToString("N2") + "\nϒ_{M, fi} = " + eqUtilization.GammaM1.ToString("N2"));
                }
                InteractionCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            // This is the interaction path for the 6.66 check. It fills the interaction grid,
            // collapses the simple grid and returns.
            if (model.IsProneToLTB && model.Section6_3_4.GeneralMethodCheckType == GeneralMethodCheckType.Equation6_66)
            {
                LocationTextBlock.Text = criticalElementGM + ", " + model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);

                // The axis letter is "y" unless the beam's cross section is rotated, in which case
                // it is "z". It is used both to rewrite the equation string and to label the
                // tooltip moments.
                string axeis = "y";
                if (model.BeamParameters.IsCrossSectionRotated) axeis = "z";

                // When axeis is "y" the Replace below leaves the string unchanged. When it is "z",
                // every substring "M_{y" becomes "M_{z", so "M_{y,Ed}" turns into "M_{z,Ed}".
                string equationWithresult = model.Section6_3_4.Eq6_3_4_GMUtilization.GetEquationLatexStringWithResults(unitConverter: _unitService.UtilizationConverter);
                //Replace Myed with Mzed in equation string if axis is rotated
                equationWithresult = equationWithresult.Replace("M_{y", "M_{" + axeis);

                UtilizationImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equationWithresult);
                string equation64WithResult = model.Section6_3_4.Eq6_64.GetEquationLatexStringWithResults();
                lambdaOpImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(equation64WithResult);

                string alphaUlt = @"\alpha_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2");
                AlpULTImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(alphaUlt);
                string alphaCr = @"\alpha_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2");
                AlpOpImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(alphaCr);
                // The min(χ_fi, χ_LT,fi) text is fixed. The number shown is ChiOp rounded to two
                // places, and it is not computed here. The tooltip on the next line lists Chi and
                // ChiLT so the two candidates can be compared.
                string chiOp = @"\chi_{op, fi} = min\left( \chi_{fi}, \chi_{LT, fi} \right) = " + System.Math.Round(model.Section6_3_4.ChiOp, 2).ToString();
                XImageInteraction.Source = CalculationDetailsHelper.GetEquationAsImage(chiOp);
                XImageInteraction.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip("χ_{op}", "χ_{fi} = " + model.Section6_3_4.Chi.ToString("N2") + "\nχ_{LT,fi} = " + model.Section6_3_4.ChiLT.ToString("N2"));
                lambdaOpImageInteraction.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(model.Section6_3_4.Eq6_64.EquationNo, "α_{ult,k} = " + model.Section6_3_4.Eq6_64.AlphaUltk.ToString("N2") + "\nα_{cr,op} = " + model.Section6_3_4.Eq6_64.AlphaCrOp.ToString("N2"));
                // This tooltip is attached only for the 6.66 utilization type. The moment values
                // always come from MyEd and MyRk, while their labels use the axis letter chosen
                // above.
                if (model.Section6_3_4.Eq6_3_4_GMUtilization is Section6_3_4_GeneralMethod.Eq6_66_GMUtilization eqUtilization)
                {
                    UtilizationImageInteraction.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(eqUtilization.EquationNo, "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(eqUtilization.NEd) + "\nN_{Rk, fi} = " + _unitService.ForceConverter.GetDisplayString(eqUtilization.NRk) + "\nM_{" + axeis + ",Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(eqUtilization.MyEd) + "\nM_{" + axeis + ",Rk, fi} = " + _unitService.BendingMomentConverter.GetDisplayString(eqUtilization.MyRk) + "\nχ_{op,fi} = " + eqUtilization.ChiOp.ToString("N2") + "\nϒ_{M, fi} = " + eqUtilization.GammaM1.ToString("N2"));
                }
                SimpleCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            // This is the fallback when the member is not LTB-prone or the check type matches
            // neither case. The model's message replaces the location text, and both check grids
            // are collapsed. The imperfection grid set earlier is left as it was.
            LocationTextBlock.Text = model.GetMessage();
            SimpleCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
            InteractionCheckGrid.Visibility = System.Windows.Visibility.Collapsed;
            
        }

        /// <summary>
        /// The guards run in order: null model, AlphaCr above 10, then LambdaOp at most 0.2. Each
        /// appends one line to the description, collapses the grid and returns, so only a model
        /// that passes all three gets its equations rendered.
        /// </summary>
        private void SetEugliModel(Section5_3_2_e0_fi eugliModel, string criricalElement, string criricalCrossSectionX, LoadCombination loadCombination)
        {
            // A null model still gets a readable title through the fixed fallback text.
            EUGLITitle.Text = eugliModel?.Description ?? "Imperfections for global analysis of frames (EN 1993-1-1 5.3.2)";
            EUGLIDescription.Text = "Global and local imperfection based on first critical buckling mode.";

            if (eugliModel == null)
            {
                EUGLIDescription.Text += $"\nNo compression elements => No in-plane imperfection required.";
                EUGLIGrid.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            // Exactly 10 does not trigger this case and falls through to the slenderness check.
            // The shown factor uses Math.Round's default banker's rounding, so 12.34 shows as 12.3
            // and 12.25 shows as 12.2.
            if (eugliModel.AlphaCr > 10)
            {
                EUGLIDescription.Text += $"\nThe in-plane critical load factor {System.Math.Round(eugliModel.AlphaCr, 1)} is larger than 10, first order analysis is used - EN 1993-1-1 5.2.1.";
                EUGLIGrid.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            // The boundary is inclusive: a LambdaOp of exactly 0.2 also hides the grid.
            if (eugliModel.Lambda.LambdaOp <= 0.2)
            {
                EUGLIDescription.Text += $"\nλ<0,2 => No in-plane imperfection required.";
                EUGLIGrid.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            // loadCombination is dereferenced here, so it must be non-null whenever the guards
            // above pass. The element and x strings are shown as given.
            EUGLILocationTextBlock.Text = "Critical cross section: " + criricalElement + ", x = " + criricalCrossSectionX + ", " + loadCombination.Name;

            // Lengths in the imperfection equation are formatted by the geometry converter. The
            // tooltip below lists the fire reduction factors and the characteristic resistances
            // behind it.
            string imperfectionEquation = eugliModel.GetEquationLatexStringWithResults(_unitService.GeometryConverter);
            ImperfectionImage.Source = CalculationDetailsHelper.GetEquationAsImage(imperfectionEquation);
            ImperfectionImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(eugliModel.EquationNo, "ϒ_{M, fi} = " + eugliModel.GammaMFi.ToString("N2") + "\nλ_{θ} = " + eugliModel.Eq4_6_LambdaTheta.LambdaTheta.ToString("N2") + "\nk_{y,θ} = " + eugliModel.Ky_theta.ToString("N2") + "\nk_{E,θ} = " + eugliModel.KE_Theta.ToString("N2") + "\nN_{Rk, fi} = " + _unitService.ForceConverter.GetDisplayString(eugliModel.NRk) + "\nM_{y,Rk, fi} = " + _unitService.BendingMomentConverter.GetDisplayString(eugliModel.MRk));

            string alphaEquation = @"\alpha = " + eugliModel.Alpha.ToString("N2");
            AlphaImage.Source = CalculationDetailsHelper.GetEquationAsImage(alphaEquation);

            string lambdaEquation = eugliModel.GetLambdaEquationLatexStringWithResults();
            LambdaImage.Source = CalculationDetailsHelper.GetEquationAsImage(lambdaEquation);
            // "F2" is used here instead of "N2", so values of 1000 or more show without group
            // separators.
            LambdaImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(eugliModel.Lambda.EquationNo, "α_{ult} = " + eugliModel.Lambda.AlphaUltk.ToString("F2") + "\nα_{cr} = " + eugliModel.Lambda.AlphaCrOp.ToString("F2"));

            string Equation = eugliModel.GetStabilityCheckEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImageEUGLI.Source = CalculationDetailsHelper.GetEquationAsImage(Equation);

            // χ_fi is read from the Eq4_6_Chi result and rounded to two places, so 0.654 shows as
            // 0.65.
            string chiEquation = @"\chi_{fi} = " + System.Math.Round(eugliModel.Eq4_6_Chi.Chi_fi, 2).ToString();
            chiImageEUGLI.Source = CalculationDetailsHelper.GetEquationAsImage(chiEquation);

            // α_ult,k and α_cr are shown as bare values, and α_cr is the same factor tested
            // against 10 above.
            string alphaUlt = @"\alpha_{ult,k} = " + eugliModel.AlphaUltk.ToString("N2");
            AlphaUltEUGLIImage.Source = CalculationDetailsHelper.GetEquationAsImage(alphaUlt);
            string alphaCr = @"\alpha_{cr} = " + eugliModel.AlphaCr.ToString("N2");
            AlphaCrEUGLIImage.Source = CalculationDetailsHelper.GetEquationAsImage(alphaCr);
        }
    }
}
