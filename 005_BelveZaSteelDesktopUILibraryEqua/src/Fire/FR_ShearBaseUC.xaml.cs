/*
 * Fills a WPF user control that shows a fire-situation shear check. The constructor writes the
 * title and a location line, then renders the utilization equation, the shear resistance equation
 * and a base shear-resistance equation as images from LaTeX strings. Each image gets a tooltip
 * listing its input values. The base equation is chosen by the runtime type of the model's shear
 * resistance equation.
 */
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndAxialForce;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker;

namespace BelveZa.Steel.DesktopUI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_ShearBaseUC.xaml
    /// </summary>
    public partial class FR_ShearBaseUC : UserControl
    {
        /// <summary>
        /// Shared default unit service; every value on the control is formatted with its
        /// converters, so display units follow that service.
        /// </summary>
        private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;

        public FR_ShearBaseUC(Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear.FR_ShearBase model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {
            // Must run first, because the named XAML elements used below are not created until it
            // does.
            InitializeComponent();

            this.Title.Text = model.Description;
            // The location text comes from EquationDetailsHelpers, not from the extension method
            // of the same name.
            this.LocationTextBlock.Text = "V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.VEd) + ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            var Eq4_1_UtilizationLatexString = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(Eq4_1_UtilizationLatexString);
            // The tooltip lists the design effect Efid as V_{Ed} and the fire resistance Rfid as
            // V_{fi,θ,Rd}.
            this.UtilizationImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.SimpleToolTip(model.Eq4_1_Utilization.EquationNo, "V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) + "\nV_{fi,θ,Rd} = " + _unitService.ForceConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid));

            var Eq_ShearResistanceLatexString = model.Eq_ShearResistance.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            VRdFiImage.Source = CalculationDetailsHelper.GetEquationAsImage(Eq_ShearResistanceLatexString);
            this.VRdFiImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.IEq_ShearResistanceToolTip(model.Eq_ShearResistance);

            // Selects the inner V_{c,Rd} equation to render: Eq4_16 uses Eq6_18_VcRd, while both
            // Eq4_20 variants use Eq6_19_VcRd.
            switch (model.Eq_ShearResistance)
            {
                case Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance.Eq4_16_ShearResistance Eq4_16_ShearResistance:
                    var Eq6_18_VcRdLatexString = Eq4_16_ShearResistance.Eq6_18_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    this.BaseImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.IEq_VcRdToolTip(Eq4_16_ShearResistance.Eq6_18_VcRd);
                    BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(Eq6_18_VcRdLatexString);
                    break;
                case Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance.Eq4_20_ShearResistance Eq4_20_ShearResistance:
                    var Eq6_19_VcRdLatexString = Eq4_20_ShearResistance.Eq6_19_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    this.BaseImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.IEq_VcRdToolTip(Eq4_20_ShearResistance.Eq6_19_VcRd);
                    BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(Eq6_19_VcRdLatexString);
                    break;
                case Steel.Library.EN1993_1_2.Section4_2_3_Resistance.ShearResistance.Eq4_20_ShearResistance_Class4 Eq4_20_ShearResistance_Class4:
                    var Eq6_19_VcRdLatexString_Class4 = Eq4_20_ShearResistance_Class4.Eq6_19_VcRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
                    BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage(Eq6_19_VcRdLatexString_Class4);
                    this.BaseImage.ToolTip = new BelveZa.Steel.DesktopUI.Library.Equations.ToolTip.IEq_VcRdToolTip(Eq4_20_ShearResistance_Class4.Eq6_19_VcRd);
                    break;
                // For any other type, an empty LaTeX string is rendered and BaseImage keeps
                // whatever tooltip the XAML gives it.
                default:
                    BaseImage.Source = CalculationDetailsHelper.GetEquationAsImage("");
                    break;
            }
        }
    }
}
