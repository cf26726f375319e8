/*
 * Builds a card for an axial tension check, showing the utilization and the tension resistance
 * equation as LaTeX images. The resistance tooltip lists the steel partial factor, then the area
 * and design yield stress for each tension capacity pair. The utilization tooltip shows the design
 * force against the resistance, both through the force converter.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS
{
    public partial class TensionCalculationEquationUC
    {
        public TensionCalculationEquationUC(TensionCalculation model, LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;
            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(LoadCombination, UnitService.XAxesConverter, UnitService.ForceConverter);

            var utilizationString = model.Eq_AxialForceUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(utilizationString);

            var calculationString = model.Eq_NRdTension.GetEquationLatexStringWithResults(UnitService.ForceConverter);
            EquationImage.Source = EquationImageFactory.GetEquationsAsImage(calculationString);

            // Gamma S is printed with three decimals. Every line, including this one, ends with a
            // newline, which the trim below depends on.
            var equationResultString = $@"ϒ_{{S}} = {model.Eq_NRdTension.GammaS:N3}" + "\n";
            for (int i = 0; i < model.Eq_NRdTension.TensionCapacities.Count; i++)
            {
                // The index suffix appears only when there are several capacities. With two, the
                // lines read A_{s,1}, F_{yd,1}, A_{s,2}, F_{yd,2}; with one, they read plain A_{s}
                // and F_{yd}.
                string count = model.Eq_NRdTension.TensionCapacities.Count > 1 ? $@",{i+1}" : "";
                equationResultString += $@"A_{{s{count}}} = {UnitService.AreaConverter.GetDisplayString(model.Eq_NRdTension.TensionCapacities[i].Item1)}" + "\n";
                equationResultString += $@"F_{{yd{count}}} = {UnitService.StressConverter.GetDisplayString(model.Eq_NRdTension.TensionCapacities[i].Item2)}" + "\n";
            }

            // Drops the trailing newline. With no capacities, this leaves only the Gamma S line.
            equationResultString = equationResultString.Remove(equationResultString.Length - 1);

            EquationImage.ToolTip = new TextBlockWithSubscript() {SubscriptText = equationResultString};
            UtilizationImage.ToolTip = new TextBlockWithSubscript() {SubscriptText = $@"N_{{Ed}} = {UnitService.ForceConverter.GetDisplayString(model.Eq_AxialForceUtilization.NEd)}" + "\n"
                                                                                  + $@"N_{{Rd}} = {UnitService.ForceConverter.GetDisplayString(model.Eq_AxialForceUtilization.NRd)}"
            };
        }
    }
}
