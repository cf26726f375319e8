/*
 * Builds a WPF control that shows the fire-situation combined shear check of a CombinedShear_Fire
 * model for one load combination. It renders three images: the y- and z-axis design shear stresses
 * from the two per-axis fire sub-models, and the combined utilization. It then attaches tooltips.
 * Each axis image gets a subscript text block with its shear force and effective area. The
 * utilization image gets a SimpleToolTip with both stresses and both strengths.
 */
using System.Windows.Controls;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using BelveZa.Timber.DesktopUI.Library.UIAddon;

using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Shear;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
  public partial class FireCombinedShearEquationUC : UserControl
  {
    #region Constructor
    public FireCombinedShearEquationUC(CombinedShear_Fire model, LoadCombination loadCombination)
    {
      InitializeComponent();

      Title.Text = model.Description;
      // Unlike the bending controls, no bending-moment converter is passed to the location string,
      // only the axis and force converters.
      LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

      // tauYd
      string equation_sigma_md_y = model.Section6_1_7ShearYAxis_Fire.Eq_TauD.GetEquationLatexStringWithResults(UnitService.StressConverter);
      // Each axis reads Eq_TauD from its own sub-model: the y image uses
      // Section6_1_7ShearYAxis_Fire and the z image uses Section6_1_7ShearZAxis_Fire.
      TauDYImage.Source = EquationImageFactory.GetEquationsAsImage(equation_sigma_md_y, 15, "Segoe UI");

      // tauZd
      string equation_sigma_md_l = model.Section6_1_7ShearZAxis_Fire.Eq_TauD.GetEquationLatexStringWithResults(UnitService.StressConverter);
      TauDZImage.Source = EquationImageFactory.GetEquationsAsImage(equation_sigma_md_l, 15, "Segoe UI");

      //Utilization
      string equation_Utilization = model.Eq_CombinedShearUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
      // The combined utilization is always rendered, with no check for a zero shear stress on
      // either axis.
      UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(equation_Utilization, 15, "Segoe UI");
                            
      // Tooltips
      TauDYImage.ToolTip = new TextBlockWithSubscript()
      {
        SubscriptText = "V_{y,Ed} = " + UnitService.ForceConverter.GetDisplayString(model.Section6_1_7ShearYAxis_Fire.Eq_TauD.VEd) + "\n" + 
                        "A_{ef} = " + UnitService.AreaConverter.GetDisplayString(model.Section6_1_7ShearYAxis_Fire.Eq_TauD.Aef)
      };

      // The shear force is formatted with ForceConverter and the effective area with
      // AreaConverter, so the two tooltip lines can carry different units.
      TauDZImage.ToolTip = new TextBlockWithSubscript()
      {
        SubscriptText = "V_{z,Ed} = " + UnitService.ForceConverter.GetDisplayString(model.Section6_1_7ShearZAxis_Fire.Eq_TauD.VEd) + "\n" +
                        "A_{ef} = " + UnitService.AreaConverter.GetDisplayString(model.Section6_1_7ShearZAxis_Fire.Eq_TauD.Aef)
      };

      // The stresses tau_yd and tau_zd and the strengths fvd_y and fvd_z in this tooltip are read
      // from the combined utilization object, not from the per-axis Eq_TauD models shown in the
      // images.
      UtilizationImage.ToolTip = new SimpleToolTip(model.Eq_CombinedShearUtilization.Equation, 
                                                   "τ_{y,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.tau_yd) + "\n" + 
                                                   "τ_{z,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.tau_zd) + "\n" + 
                                                   "f_{y,vd,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.fvd_y) + "\n" +
                                                   "f_{z,vd,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq_CombinedShearUtilization.fvd_z));
    }
    #endregion
  }
}
