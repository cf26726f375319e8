/*
 * Fills a user control that shows a fire torsion check: its title, where the sectional force acts,
 * the torsion-stress and utilization equations rendered as images with their results, and the
 * shape factor. InitializeComponent must run first, because every named element set afterwards is
 * created there. Values are formatted through UnitService converters, and LaTeX strings become
 * images through EquationImageFactory.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod.Torsion;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.StressCalculators;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire;

/// <summary>
/// Interaction logic for FireTorsionEquationUC.xaml
/// </summary>
public partial class FireTorsionEquationUC
{
	public FireTorsionEquationUC(Section6_1_8_Torsion_Fire model, LoadCombination loadCombination)
	{
		InitializeComponent();

		Title.Text = model.Description;
		LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, UnitService.XAxesConverter, UnitService.BendingMomentConverter);

		string tauEquation = model.Eq_Tau_tor_d.GetEquationLatexStringWithResults(UnitService.StressConverter);
		TauImage.Source = EquationImageFactory.GetEquationsAsImage(tauEquation);

		string utilizationEquation = model.Eq6_14_TorsionUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
		UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationEquation);

		ShapeTextBlock.SubscriptText = $"k_{{Shape}} = {model.Eq6_15_KShape.kShape:n2}";

		// Only rectangular sections carry k_2; for circular sections K2TextBlock is not set here.
		if (model.Eq_Tau_tor_d is Eq_Tau_torD_RectangularTimberSection m)
		{
			K2TextBlock.SubscriptText = $"k_{{2}} = {m.k2:n2}";
		}

		TauImage.ToolTip = model.Eq_Tau_tor_d.GetToolTipText();
		// Built inline from the values stored on the utilization equation itself, with the
		// strength labelled f_vd,20,fi.
		UtilizationImage.ToolTip = new Tooltips.SimpleToolTip(model.Eq6_14_TorsionUtilization.Equation,
			  $"τ_{{tor,d}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_14_TorsionUtilization.tau_tor_d)}\n" +
			  $"k_{{shape}} = {model.Eq6_14_TorsionUtilization.kShape:n2}\n" +
			  $"f_{{vd,20,fi}} = {UnitService.StressConverter.GetDisplayString(model.Eq6_14_TorsionUtilization.fvd)}");
	}
}
