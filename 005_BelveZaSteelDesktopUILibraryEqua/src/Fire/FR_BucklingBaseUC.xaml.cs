/*
 * Fills a WPF user control with one fire-design buckling check, reading every value from the given
 * model and formatting it through the default unit service. If the model is prone to buckling, the
 * control shows N_Ed with its location and renders the utilization and buckling-resistance
 * equations from LaTeX into images. It also writes N_cr, L_s and χ_fi, and gives each equation
 * image a tooltip listing its inputs. Otherwise only the model's message appears and the equation
 * grid is collapsed.
 */
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Buckling;
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_BucklingBaseUC.xaml
    /// </summary>
    public partial class FR_BucklingBaseUC : UserControl
    {
        /// <summary>
        /// Supplies the force, stress, area, axis-length and utilization converters used for every
        /// displayed number.
        /// </summary>
        private readonly UnitService _unitService = UnitService.Default;
        public FR_BucklingBaseUC(FR_BucklingBase model, LoadCombination LoadCombination) 
        {
           

            // Must run first, because the named XAML elements used below are only created by this
            // call and are null before it.
            InitializeComponent();
            Title.Text = model.Description;

            if (model.IsProneToBuckling)
            {          

            LocationTextBlock.Text = "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd) + ", " +
                EquationDetailsHelpers.GetLocationString(model, LoadCombination); 

            string equationLatexUtilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationLatexUtilization);

            string equationLatexRdFi4_2 = model.Eq_BucklingResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationLatexRdFi4_2);

            NcrTextBlock.Text = "N_{cr} = " + _unitService.ForceConverter.GetDisplayString(model.Eq_Lambda.Ncr);

            // L_s is written for every model type except the two torsional-buckling ones; for
            // those, the text block keeps whatever the XAML gives it.
            if (model is not FR3310_TorsionalBuckling && model is not FR3311_TorsionalBucklingClass4)
            {
                LsTextBlock.Text = "L_{s} = " + _unitService.XAxesConverter.GetDisplayString(model.Ls);
            }

            // Format N3 keeps three decimals, so 0.45678 displays as 0.457, with the separator
            // following the current culture.
            chiTextBlock.Text = "χ_{fi} = " + model.Eq4_6_Chi.Chi_fi.ToString("N3");

            // The tooltip content depends on the runtime type of the resistance equation. This
            // type adds A and k_{y,θ}, the Class4 type adds A_{eff} and k_{p,02,θ}, and any other
            // type lists only χ_{fi}, f_y and ϒ_{M,Fi}.
            if (model.Eq_BucklingResistance is Eq4_5_BucklingResistance eq4_5class123) {
                EquationImage.ToolTip = new SimpleToolTip(model.Eq_BucklingResistance.EquationNo,
                    "χ_{fi} = " + model.Eq_BucklingResistance.Chi_fi.ToString("N3") + "\n" +
                    "A = " + _unitService.AreaConverter.GetDisplayString(eq4_5class123.A) + "\n" +
                    "k_{y,θ} = " + eq4_5class123.ky_Theta.ToString("N3") + "\n" +
                    "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq_BucklingResistance.Fy) + "\n" +
                    "ϒ_{M,Fi} = " + model.Eq_BucklingResistance.GammeMFi.ToString("N3")
                    );
            }
            else if (model.Eq_BucklingResistance is Eq4_5_BucklingResistance_Class4 eq4_5class4)
            {
                EquationImage.ToolTip = new SimpleToolTip(model.Eq_BucklingResistance.EquationNo,
                    "χ_{fi} = " + model.Eq_BucklingResistance.Chi_fi.ToString("N3") + "\n" +
                    "A_{eff} = " + _unitService.AreaConverter.GetDisplayString(eq4_5class4.Aeff) + "\n" +
                    "k_{p,02,θ} = " + eq4_5class4.kp02_Theta.ToString("N3") + "\n" +
                    "f_{y} = " +_unitService.StressConverter.GetDisplayString(model.Eq_BucklingResistance.Fy) + "\n" +
                    "ϒ_{M,Fi} = " + model.Eq_BucklingResistance.GammeMFi.ToString("N3")
                    );
            }
            else
            {
                EquationImage.ToolTip = new SimpleToolTip(model.Eq_BucklingResistance.EquationNo,
                    "χ_{fi} = " + model.Eq_BucklingResistance.Chi_fi.ToString("N3") + "\n" +
                    "f_{y} = " + _unitService.StressConverter.GetDisplayString(model.Eq_BucklingResistance.Fy) + "\n" +
                    "ϒ_{M,Fi} = " + model.Eq_BucklingResistance.GammeMFi.ToString("N3")
                    );
            }
            

            // The utilization tooltip shows that equation's own inputs, Efid and Rfid, both
            // formatted as forces.
            UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo,
                "N_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) + "\n" +
                "N_{b,fi,θ,Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid)
                );
            }
            else
            {
                // The location block is reused for the model's message. Collapsing Grid hides the
                // equation images and values, which this branch never fills.
                LocationTextBlock.Text = model.GetMessage(_unitService.ForceConverter);
                Grid.Visibility = Visibility.Collapsed;
            }
        }
    }
}
