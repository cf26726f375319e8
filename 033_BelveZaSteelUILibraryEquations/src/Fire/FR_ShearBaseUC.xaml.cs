using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using BelveZa.Library.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    public partial class FR_ShearBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;

        public FR_ShearBaseUC(FR_ShearBase model, LoadCombination LoadCombination)
        {
            this.InitializeComponent();
            // Title
            this.Title.Text = model.Description;

            // Subtitle
            this.LocationTextBlock.Text = "V_{Ed} = " +
                                          this._unitService.ForceConverter.GetDisplayString(model.VEd, true, null, true) +
                                          ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            // Utilization
            var utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(this._unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilization, 15);
            // Tooltip
            {
                // The same utilisation fields as in the compression control, labelled here as
                // shear forces.
                var values = $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid, true, null, true)}\n" +
                             $"V_{{fi,θ,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid, true, null, true)}";
                UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo, values);
            }

            // Eq_ShearResistance
            var VRdFiEquationText = model.Eq_ShearResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            this.VRdFiImage.Source = CalculationDetailsHelper.GetEquationAsImage(VRdFiEquationText, 15);      
            // This tooltip is built from the resistance object itself, unlike the string tooltips
            // above.
            this.VRdFiImage.ToolTip = new IEq_ShearResistanceToolTip(model.Eq_ShearResistance);


            // If the resistance is none of the three types below, this stays empty and BaseImage
            // gets no tooltip.
            var equationText = "";
            // BaseImage shows the VcRd sub-equation held by the chosen resistance type: 6.18 for
            // Eq4_16, and 6.19 for both Eq4_20 variants.
            switch (model.Eq_ShearResistance)
            {
                case Eq4_16_ShearResistance Eq4_16:
                    equationText = Eq4_16.Eq6_18_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    this.BaseImage.ToolTip = new IEq_VcRdToolTip(Eq4_16.Eq6_18_VcRd);
                    break;
                case Eq4_20_ShearResistance Eq4_20:
                    equationText = Eq4_20.Eq6_19_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    this.BaseImage.ToolTip = new IEq_VcRdToolTip(Eq4_20.Eq6_19_VcRd);
                    break;
                // The class 4 variant is a separate type with the same VcRd property, so it needs
                // its own case.
                case Eq4_20_ShearResistance_Class4 Eq4_20_4:
                    equationText = Eq4_20_4.Eq6_19_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    this.BaseImage.ToolTip = new IEq_VcRdToolTip(Eq4_20_4.Eq6_19_VcRd);
                    break;
}

            this.BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationText, 15);
          

        }
    }
}
