using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Library.Services;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    public partial class FR_CompressionBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        /// <summary>
        /// Fills the title, the subtitle, and two equation images with their tooltips from the
        /// model. LoadCombination only feeds the location text in the subtitle.
        /// </summary>
        public FR_CompressionBaseUC(FR_CompressionBase model, LoadCombination LoadCombination)
        {
            this.InitializeComponent();

            // Title
            this.Title.Text = model.Description;

            // Subtitle
            this.LocationTextBlock.Text = "N_{Ed} = " + this._unitService.ForceConverter
                                              .GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true) +
                                          ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // Utilization
            var utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(this._unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilization, 15);
            // Tooltip
            {
                // Efid and Rfid are the action and the resistance that the utilisation compares.
                // Here they are labelled as compression forces.
                var values = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid, true, null, true)}\n" +
                              $"N_{{fi,θ,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid, true, null, true)}";
                UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo, values);
            }

            // Eq_CompressionResistance
            var equationText = model.Eq_CompressionResistance.GetEquationLatexStringWithResults(this._unitService.ForceConverter);
            EquationImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationText, 15);
            // Tooltip
            {
                // fy and γM,fi are listed for every resistance type. γM,fi is shown with three
                // decimals, for example 1.000. The trailing line break lets the type-specific
                // lines start on a new line.
                var values = $"f_{{y}} = {_unitService.StressConverter.GetDisplayString(model.Eq_CompressionResistance.Fy, true, null, true)}" +
                              "\nϒ_{M,Fi} = " + model.Eq_CompressionResistance.GammeMFi.ToString("N3") + "\n";

                // Only these two types add an area and a reduction factor. Any other type leaves
                // only fy and γM,fi, followed by a dangling line break.
                switch (model.Eq_CompressionResistance)
                {
                    case Eq4_5_CompressionResistance Eq4_5 :
                        values += "A = " + _unitService.AreaConverter.GetDisplayString(Eq4_5.A, true, null, true)+ 
                                  $"\nk_{{y,θ}} = {Eq4_5.ky_Theta:N3}";
                        break;
                    case Eq4_5_CompressionResistance_Class4 Eq4_5_4:
                        values += "A_{eff} = " + _unitService.AreaConverter.GetDisplayString(Eq4_5_4.Aeff, true, null, true)+
                        $"\nk_{{p,02,θ}} = {Eq4_5_4.kp02_Theta:N3}";
                        break;
                }

                EquationImage.ToolTip = new SimpleToolTip(model.Eq_CompressionResistance.EquationNo, values);
            }
        }
    }
}
