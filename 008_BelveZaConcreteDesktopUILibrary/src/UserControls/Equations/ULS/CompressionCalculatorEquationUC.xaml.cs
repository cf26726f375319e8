/*
 * Shows an axial compression check. It renders the utilization equation and the compression
 * resistance equation as images. Both get tooltips of labelled values: the safety factors, design
 * concrete strength, each compression rebar entry's area and yield stress, and the concrete area.
 * The rebar part of the tooltip is built in a loop, so its length follows the number of rebar
 * entries in the model.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows.Controls;
using System.Windows.Media;


namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
	public partial class CompressionCalculatorEquationUC : UserControl
	{
		public CompressionCalculatorEquationUC(CompressionCalculation model, LoadCombination LoadCombination)
		{
			InitializeComponent();

			Title.Text = model.Description;
			LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(LoadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);


			var basicEquation = model.Eq_AxialForceUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
			// This image gets its tooltip only at the end of the constructor, after the resistance
			// equation's tooltip has been built.
			UtilizationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation, 15, "Segoe UI");


			var basicEquation2 = model.Eq_NRdCompression.GetEquationLatexStringWithResults(UnitService.ForceConverter);
			EquationImage.Source = (ImageSource)EquationImageFactory.GetEquationsAsImage(basicEquation2, 15, "Segoe UI");

			// "N3" prints three decimals, so 1.5 appears as "1.500", with separators set by the
			// current culture.
			var tooltip2Text = $"ϒ_{{S}} = {model.Eq_NRdCompression.GammaS.ToString("N3")}";
			tooltip2Text += $"\nϒ_{{C}} = {model.Eq_NRdCompression.GammaC.ToString("N3")}";
			// The trailing "\n" ends the f_cd line, so the first rebar line, or A_c when the list
			// is empty, starts on a new line.
			tooltip2Text += $"\nf_{{cd}} = {UnitService.StressConverter.GetDisplayString(model.Eq_NRdCompression.Eq3_15_fcd.fcd)}\n";
			// Each entry is a pair: Item1 is formatted as an area and Item2 as a stress. With zero
			// entries the loop is skipped and the tooltip goes straight from f_cd to A_c.
			for (int i = 0; i < model.Eq_NRdCompression.CompressionRebarCapacities.Count; i++)
			{
				// An index suffix is added only when there is more than one entry. With one entry
				// the labels read "A_{s}" and "F_{yd}". With two they read "A_{s,1}", "F_{yd,1}",
				// then "A_{s,2}", "F_{yd,2}".
				var localIndex = model.Eq_NRdCompression.CompressionRebarCapacities.Count > 1 ? $",{i + 1}" : "";
				tooltip2Text += $"A_{{s{localIndex}}} = {UnitService.AreaConverter.GetDisplayString(model.Eq_NRdCompression.CompressionRebarCapacities[i].Item1)}\n";
				tooltip2Text += $"F_{{yd{localIndex}}} = {UnitService.StressConverter.GetDisplayString(model.Eq_NRdCompression.CompressionRebarCapacities[i].Item2)}\n";
			}
			// The last line has no trailing newline, so the tooltip ends without an empty line.
			tooltip2Text += $"A_{{c}} = {UnitService.AreaConverter.GetDisplayString(model.Eq_NRdCompression.ConcreteSection.Ac)}";
			EquationImage.ToolTip = new TextBlockWithSubscript() { SubscriptText = tooltip2Text };

			// The displayed N_Ed and N_Rd are read from the utilization equation object, not from
			// the resistance equation rendered above.
			UtilizationImage.ToolTip = new TextBlockWithSubscript() { SubscriptText = $"N_{{Ed}} = {UnitService.ForceConverter.GetDisplayString(model.Eq_AxialForceUtilization.NEd)}" +
				$"\nN_{{Rd}} = {UnitService.ForceConverter.GetDisplayString(model.Eq_AxialForceUtilization.NRd)}" };
		}
	}
}
