using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.UserControls.ResultTabs;
using BelveZa.Timber.Library.Models;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using ColumnLoadCombination = DaldaVo.Library.Models.LoadCombinations.LoadCombination;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.TimberColumnDesign.TimberUserControls
{
    /// <summary>
    /// The ALS tab's selection and load combinations button, on the fire combinations and 011's
    /// fire result tab with the reduced section of the result.
    /// </summary>
    public class TimberColumnDesignFireTab : TimberColumnDesignALSTab
    {
        private readonly TimberBeamDesignFireTabUC _resultView = new();

        public TimberColumnDesignFireTab()
        {
            SetResultView(_resultView, "Fire load combinations are missing or invalid.");
        }

        private protected override LoadCombinationType CombinationType => LoadCombinationType.Fire;

        private protected override IEnumerable<ColumnLoadCombination> GetModelLoadCombinations(DaldaVoModel model) => model.FireLoadCombinations;

        private protected override bool ShowLoadCombinationsWarning(DaldaVoModel model) => model.ShowFireLoadCombinationsWarning();

        private protected override IEnumerable<(ITimberCalculation, LoadCombination)> GetGoverningEquations(DaldaVoTimberResult result) => result.GetFireDesignEquations();

        private protected override IEnumerable<ITimberCalculation>? GetLoadCombinationEquations(DaldaVoTimberResult result, string name)
            => result.FireLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations();

        private protected override void ShowEquations(List<(ITimberCalculation, LoadCombination)> equations)
            => _resultView.SetModel(equations, _result?.GetSectionFireProperties());
    }
}
