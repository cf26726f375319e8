/*
 * Builds a WPF control that shows a fire-situation combined bending and tension check from a
 * Section6_2_3Fire model for one load combination. The constructor turns each equation of the
 * model into a LaTeX string with unit-converted results, renders it as a 15-point Segoe UI image
 * and attaches tooltips. Bending stresses and their utilization equations are rendered only for an
 * axis whose bending stress is nonzero. The k_m line appears only when both bending stresses are
 * nonzero and is collapsed otherwise. GetUtilizationToolTip builds the stress and strength lines
 * for either utilization equation.
 */
using System.Windows.Controls;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;

using BelveZa.Timber.Library.EN1995_1_1.Section6_2_3_CombinedBendingTension;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.CombinedBendingTension;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
  public partial class FireCombinedBendingTensionEquationUC : UserControl
  {
    #region Constructor
    public FireCombinedBendingTensionEquationUC(Section6_2_3Fire model, LoadCombination loadCombination)
    {
      InitializeComponent();

      Title.Text = model.Description;
      // The location text uses the axis, force and bending-moment converters from UnitService, so
      // positions, forces and moments appear in those converters' units.
      LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.ForceConverter, UnitService.BendingMomentConverter);

      // MY,d
      if (model.Eq_SigmaMyd.Sigma != 0)
      {
        // Equation 6.17 is paired with the y-axis bending stress. When Eq_SigmaMyd.Sigma is 0,
        // neither its stress image nor its utilization image gets a source, and no utilization
        // tooltip is built.
        string equation_SigmaMyd = model.Eq_SigmaMyd.GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaMYdImage.Source = EquationImageFactory.GetEquationsAsImage(equation_SigmaMyd, 15, "Segoe UI");

        string equation6_17_Utilization = model.Eq6_17_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationEq6_17Image.Source = EquationImageFactory.GetEquationsAsImage(equation6_17_Utilization, 15, "Segoe UI");
        UtilizationEq6_17Image.ToolTip = GetUtilizationToolTip(model.Eq6_17_CombinedBendingTensionUtilization);
      }

      // MZ,d
      if (model.Eq_SigmaMzd.Sigma != 0)
      {
        // The z axis follows the same pattern with equation 6.18. When both bending stresses are
        // 0, only the tension stress below is rendered.
        string equation_SigmaMzd = model.Eq_SigmaMzd.GetEquationLatexStringWithResults(UnitService.StressConverter);
        SigmaMZdImage.Source = EquationImageFactory.GetEquationsAsImage(equation_SigmaMzd, 15, "Segoe UI");

        string equation6_18_Utilization = model.Eq6_18_CombinedBendingTensionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
        UtilizationEq6_18Image.Source = EquationImageFactory.GetEquationsAsImage(equation6_18_Utilization, 15, "Segoe UI");
        UtilizationEq6_18Image.ToolTip = GetUtilizationToolTip(model.Eq6_18_CombinedBendingTensionUtilization);
      }

      // The tension stress Eq_SigmaT0d is always rendered into SigmaC0dImage, whatever the bending
      // stresses are.
      string equation_SigmaC0d = model.Eq_SigmaT0d.GetEquationLatexStringWithResults(UnitService.StressConverter);
      SigmaC0dImage.Source = EquationImageFactory.GetEquationsAsImage(equation_SigmaC0d, 15, "Segoe UI");

      // km
      if (model.Eq_SigmaMzd.Sigma != 0 && model.Eq_SigmaMyd.Sigma != 0)
        KmTextBlock.SubscriptText = "k_{m} = " + model.km.ToString("N2");
      else
        KmTextBlock.Visibility = System.Windows.Visibility.Collapsed;

      // These tooltips are set on both bending images even when the block above left an image
      // without a source.
      SigmaMYdImage.ToolTip = model.Eq_SigmaMyd.GetToolTipText("y");
      SigmaMZdImage.ToolTip = model.Eq_SigmaMzd.GetToolTipText("z");
      // The tension tooltip is requested without an axis argument, unlike the two bending
      // tooltips.
      SigmaC0dImage.ToolTip = model.Eq_SigmaT0d.GetToolTipText();
    }
    #endregion

    #region Private methodes
    /// <summary>
    /// Adds a stress and its fire design strength for each nonzero component of the utilization
    /// model, in the order tension, y-bending, z-bending. It then adds k_m only when the other
    /// axis's bending stress is nonzero: SigmaMzd for Eq6_17, SigmaMyd for Eq6_18.
    /// </summary>
    private SimpleToolTip GetUtilizationToolTip(IEq_CombinedBendingTensionUtilization model)
    {
      System.Collections.Generic.List<string> toolTipList = new System.Collections.Generic.List<string>();

      // Example: Eq6_17 with SigmaT0d 2, SigmaMyd 5 and SigmaMzd 0 gives four lines, the tension
      // and y-bending pairs, and no k_m line. If all three stresses are zero, the body is empty.
      if (model.SigmaT0d != 0)
      {
        toolTipList.Add("σ_{t,0,d} = " + UnitService.StressConverter.GetDisplayString(model.SigmaT0d));
        toolTipList.Add("f_{t,0,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fT0d));
      }

      // My,d
      if (model.SigmaMyd != 0)
      {
        toolTipList.Add("σ_{m,y,d} = " + UnitService.StressConverter.GetDisplayString(model.SigmaMyd));
        toolTipList.Add("f_{m,y,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fMyd));
      }

      // Mz,d
      if (model.SigmaMzd != 0)
      {
        toolTipList.Add("σ_{m,z,d} = " + UnitService.StressConverter.GetDisplayString(model.SigmaMzd));
        toolTipList.Add("f_{m,z,d,20,fi} = " + UnitService.StressConverter.GetDisplayString(model.fMzd));
      }

      // The type checks decide which utilization equation this is. Any other implementation of the
      // interface never gets a k_m line.
      if ((model.SigmaMzd != 0 && model is Eq6_17_CombinedBendingTensionUtilization) ||
          (model.SigmaMyd != 0 && model is Eq6_18_CombinedBendingTensionUtilization))
        toolTipList.Add("k_{m} = " + model.km.ToString("N2"));

      // The lines are joined with newline separators and shown under the model's Equation text.
      return new SimpleToolTip(model.Equation, toolTipList.CombineStrings("\n"));
    }
    #endregion
  }
}
