/*
 * Shows the bending-with-shear fire check. The constructor fills the header with the design
 * moment, shear force and location, then renders both the utilization equation and the reduced
 * moment resistance as images.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Library.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_BendingAndShearBaseUC.xaml
    /// </summary>
    public partial class FR_BendingAndShearBaseUC : System.Windows.Controls.UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public FR_BendingAndShearBaseUC(FR_BendingAndShearBase model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            // Reads MyEd and VzEd, so the header reports only the y-axis moment and the
            // z-direction shear.
            LocationTextBlock.Text = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd)}, V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";


            // Show equation Image
            String latex = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(latex);

            // Subscript parameters
            String equation = $"M_{{Rd,Reduced,Fy}} = {_unitService.BendingMomentConverter.GetDisplayString(model.MfiRd)}";
            // This is a plain LaTeX string with no equation object behind it. Its value comes
            // straight from model.MfiRd.
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equation);

        }
    }
}
