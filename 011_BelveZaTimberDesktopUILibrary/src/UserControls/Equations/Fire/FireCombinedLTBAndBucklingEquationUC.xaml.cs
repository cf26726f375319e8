/*
 * Builds a WPF control that shows the fire-situation combined lateral-torsional and flexural
 * buckling check of a Section6_3_3CombinedLTBAndBuckling_Fire model for one load combination.
 * Unlike the bending-tension control, it renders every part unconditionally. The y-bending stress,
 * compression stress and equation 6.35 utilization each become a 15-point Segoe UI image. It also
 * shows k_crit and k_c,z as text and attaches a tooltip to each image.
 */
using System.Windows.Controls;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;

using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.LTB;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
  public partial class FireCombinedLTBAndBucklingEquationUC : UserControl
  {
    #region Constructor
    public FireCombinedLTBAndBucklingEquationUC(Section6_3_3CombinedLTBAndBuckling_Fire model, LoadCombination loadCombination)
    {
      InitializeComponent();

      Title.Text = model.Description;
      LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

      // MY,d
      string equation_SigmaMyd = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
      // No branch checks for a zero stress here, so the y-bending image is rendered even when its
      // stress is 0.
      SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(equation_SigmaMyd, 15, "Segoe UI");

      // Sigma0d
      string equation_SigmaC0d = model.Eq_SigmaC0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
      SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(equation_SigmaC0d, 15, "Segoe UI");

      // Utilization
      string equation_Utilization = model.Eq6_35_LTBAndBucklingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
      UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(equation_Utilization, 15, "Segoe UI");

      // k_crit from equation 6.34 and k_c,z from equation 6.26 are formatted with "N3", which
      // gives three decimals in the current culture; under en-US, 0.8456 shows as 0.846.
      KCritTextBlock.SubscriptText = "k_{crit} = " + model.Eq6_34_Kcrit.kCrit.ToString("N3");
      KczTextBlock.SubscriptText = "k_{c,z} = " + model.Eq6_26_Kcz.kcz.ToString("N3");

      // Tooltips
      SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
      // The bending tooltip passes "y" as its axis, while the compression tooltip passes none.
      SigmaC0dImage.ToolTip = model.Eq_SigmaC0d.GetToolTipText();
      // The utilization tooltip lists the bending stress, its strength and k_crit, then the
      // compression stress, its strength and k_c,z. The stresses and strengths are read from the
      // 6.35 utilization object, while the two factors come from their own equation objects.
      UtilizationImage.ToolTip = new SimpleToolTip(model.Eq6_35_LTBAndBucklingUtilization.Equation,
                                                   "σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.sigma_md) + "\n" +
                                                   "f_{m,y,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.fmd) + "\n" +
                                                   "k_{crit} = " + model.Eq6_34_Kcrit.kCrit.ToString("N3") + "\n" +

                                                   "σ_{c,0,d} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.sigma_cd) + "\n" +
                                                   "f_{c,0,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.Eq6_35_LTBAndBucklingUtilization.fc0d) + "\n" +
                                                   "k_{c,z} = " + model.Eq6_26_Kcz.kcz.ToString("N3"));

    }
    #endregion
  }
}
