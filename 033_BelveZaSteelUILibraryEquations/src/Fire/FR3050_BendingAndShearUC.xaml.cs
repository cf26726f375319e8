/*
 * Builds the fire-design detail panel for a bending and shear check from an FR3050_BendingAndShear
 * result and its load combination. The constructor writes the title and a location line, then sets
 * three equation images with tooltips: moment resistance, the shear-reduced bending capacity and
 * utilization. For the capacity row it picks one of two optional equations on the model. All
 * values are formatted through the shared default UnitService.
 */
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    public partial class FR3050_BendingAndShearUC : UserControl
    {
        private readonly BelveZa.Library.Services.UnitService _unitService = BelveZa.Library.Services.UnitService.Default;

        public FR3050_BendingAndShearUC(FR3050_BendingAndShear model, LoadCombination LoadCombination)
        {
            // This has to come before any element access, since it creates the named controls used
            // below.
            this.InitializeComponent();

            this.Title.Text = model.Description;
            // The location line reads M_y,Ed and V_z,Ed from the beam section's sectional force,
            // with the moment and the force each shown through their own converter.
            this.LocationTextBlock.Text = "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd) +
                ", V_{Ed} = " + _unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd) +
                ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

            var MRdLatex = model.Eq4_8_MomentResistance.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
            this.MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(MRdLatex);

            // If neither equation below exists, this stays empty and no tooltip is set, but the
            // image source is still assigned from it.
            string shearCapacityLatex = "";
            // Eq6_30_MyVRd wins whenever it is present, and Eq_McRd is only the fallback. Each
            // branch pairs its LaTeX with the tooltip type that matches that equation.
            if (model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd is not null)
            {
                shearCapacityLatex = model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                this.ShearCapacityImage.ToolTip = new BelveZa.Steel.UI.Library.Equations.ToolTip.Eq6_30_MyVRdToolTip(model.Eq_BendingAndShearCapacity.Eq6_30_MyVRd);
            }
            else if (model.Eq_BendingAndShearCapacity.Eq_McRd is not null)
            {
                shearCapacityLatex = model.Eq_BendingAndShearCapacity.Eq_McRd.GetEquationLatexStringWithResults(_unitService.BendingMomentConverter);
                this.ShearCapacityImage.ToolTip = new BelveZa.Steel.UI.Library.Equations.ToolTip.IEq_McRdToolTip(model.Eq_BendingAndShearCapacity.Eq_McRd);
            }
            this.ShearCapacityImage.Source = CalculationDetailsHelper.GetEquationAsImage(shearCapacityLatex);


            var utilizationLatex = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            this.UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilizationLatex);

            this.MRdImage.ToolTip = new BelveZa.Steel.UI.Library.Equations.ToolTip.IEq_MomentResistanceToolTip(model.Eq4_8_MomentResistance);

            // Here both the effect and the resistance are bending moments, so the moment converter
            // formats both, while the equation image above uses the utilization converter.
            this.UtilizationImage.ToolTip = new BelveZa.Steel.UI.Library.Equations.ToolTip.SimpleToolTip(model.Eq4_1_Utilization.EquationNo,
                                        "M_{Ed} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid) +
                                        "\nM_{fi,θ,Rd} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid));
        }
    }
}
