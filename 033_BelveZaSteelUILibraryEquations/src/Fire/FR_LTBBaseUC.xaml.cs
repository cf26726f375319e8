using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Library.Services;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_LTBBaseUC.xaml
    /// </summary>
    public partial class FR_LTBBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        /// <summary>
        /// Buckling resistance for lateral torsional buckling
        /// </summary>
        public FR_LTBBaseUC(FR_LTBBase model, LoadCombination LoadCombination)
        {
            this.InitializeComponent();
            // Title
            this.Title.Text = model.Description;

            // Subtitle
            if (model.IsProneToLTB)
            {
                this.LocationTextBlock.Text = "M_{Ed} = " + this._unitService.BendingMomentConverter
                                                  .GetDisplayString(model.MyEd, true, null, true) +
                                              ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

                // Buckling Resistance
                var equationText = model.Eq_LTBResistance.GetEquationLatexStringWithResults(this._unitService.BendingMomentConverter);
                MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationText, 15);
                // Tooltip
                MRdImage.ToolTip = new IEq_LTBResistanceToolTip(model.Eq_LTBResistance);

                // Utilization
                var utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(this._unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilization, 15);
                // Tooltip
                {
                    var values = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid, true, null, true)}\n" +
                                 $"M_{{b,fi,θ,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid, true, null, true)}";
                    UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo, values);
                }

                // Alfa value
                var alfa_u = @"\alpha_{LT,fi} = " + Math.Round(model.Eq4_14_Alpha.alpha, 2);
                AlfaImage.Source = CalculationDetailsHelper.GetEquationAsImage(alfa_u, 15);

                // Mcr value
                var myCr = "M_{cr} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Mcr, true, null, true);
                McrImage.Source = CalculationDetailsHelper.GetEquationAsImage(myCr, 15);

                // X value
                var x_u = @"\chi_{LT,fi} = " + Math.Round(model.Eq4_12_ChiLT.chiLt_fi, 2);
                XImage.Source = CalculationDetailsHelper.GetEquationAsImage(x_u, 15);

            }
            else
            {
                LocationTextBlock.Text = model.GetMessage(_unitService.BendingMomentConverter);
                Grid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
