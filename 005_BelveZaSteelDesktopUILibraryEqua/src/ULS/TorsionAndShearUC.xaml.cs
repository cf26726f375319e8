/*
 * Shows the shear check that accounts for torsion. The location line comes from an extension that
 * formats the position, forces and moments. Two equation images then show the utilization and the
 * plastic shear resistance V_pl,T,Rd, and each image has its own tooltip.
 */
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using System.Windows.Controls;


namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for TorsionAndShearUC.xaml
    /// </summary>
    public partial class TorsionAndShearUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Default;
        public TorsionAndShearUC(CS1041_TorsionAndShear model, BelveZa.Library.Models.LoadCombination LoadCombination)
        {
            this.InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.Text = model.GetSectionalForceLocationString(LoadCombination, _unitService.XAxesConverter, _unitService.ForceConverter, _unitService.BendingMomentConverter);

            string LatexFormatForUti = model.Section6_2_7_9.Eq6_25.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(LatexFormatForUti);
            string LatexFormatForVplTRd = model.Section6_2_7_9.Eq_VplTRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            // The image named MRdImage carries the V_pl,T,Rd equation, formatted with the force
            // converter, and gets a tooltip type of its own.
            MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(LatexFormatForVplTRd);
            MRdImage.ToolTip = new IEq_VplTRdToolTip(model.Section6_2_7_9.Eq_VplTRd);
            // This tooltip pairs the z-direction shear VzEd with the V_pl,T,Rd taken from Eq6_25,
            // both in force units.
            UtilizationImage.ToolTip = new SimpleToolTip(null, $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_7_9.BeamSection.SectionalForce.VzEd)}" +
                $"\nV_{{Pl,T,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_7_9.Eq6_25.VplTRd)}");
        }

    }
}
