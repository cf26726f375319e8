/*
 * Builds the detail panel for the combined torsion and shear check. It writes the check's
 * description as the title, then a location line with V_Ed and the position from
 * EquationDetailsHelpers. It renders the LaTeX of Eq6_25 and Eq_VplTRd to images, with results
 * formatted by the utilization and force converters. Hovering the V_pl,T,Rd image gives its
 * equation-specific tooltip, and hovering the utilization image lists the two forces compared.
 */
using Microsoft.Win32;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.Torsion;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.DesktopUI.Library.UIAddons;
using BelveZa.Library.Services;
using GarveZa.Library;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for TorsionAndShearUC.xaml
    /// </summary>
    public partial class TorsionAndShearUC : UserControl
    {
        readonly UnitService _unitService = UnitService.Default;
        public TorsionAndShearUC(CS1041_TorsionAndShear model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            LocationTextBlock.Text = $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_7_9.BeamSection.SectionalForce.VzEd, true)}, {EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";
            string UtilizationString = model.Section6_2_7_9.Eq6_25.GetEquationLatexStringWithResults(_unitService.UtilizationConverter);
            UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(UtilizationString, 15);

            string VplTRdString = model.Section6_2_7_9.Eq_VplTRd.GetEquationLatexStringWithResults(_unitService.ForceConverter);
            MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(VplTRdString, 15);

            // The image named MRdImage holds the V_pl,T,Rd equation, so its tooltip is built from
            // the same Eq_VplTRd object.
            MRdImage.ToolTip = new IEq_VplTRdToolTip(model.Section6_2_7_9.Eq_VplTRd);
            UtilizationImage.ToolTip = new SimpleToolTip(null, $"V_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_7_9.BeamSection.SectionalForce.VzEd, true)}\nV_{{Pl,T,Rd}} = {_unitService.ForceConverter.GetDisplayString(model.Section6_2_7_9.Eq6_25.VplTRd, true)}");
        }
    }
}
