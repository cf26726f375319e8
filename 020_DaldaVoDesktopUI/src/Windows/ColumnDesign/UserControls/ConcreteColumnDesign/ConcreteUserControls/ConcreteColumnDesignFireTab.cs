using BelveZa.Concrete.DesktopUI.Library.UserControls.ResultTabs;
using BelveZa.Concrete.Library.Models;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.ConcreteColumnDesign.ConcreteUserControls
{
    /// <summary>
    /// The ALS tab's selection and load combinations button, on the fire combinations and 008's
    /// fire result tab with the reduced section and the heat map of the column's section.
    /// </summary>
    public class ConcreteColumnDesignFireTab : ConcreteColumnDesignALSTab
    {
        private readonly ConcreteBeamDesignFireTabUC _resultView = new();

        public ConcreteColumnDesignFireTab()
        {
            SetResultView(_resultView, "The fire load combinations are missing or incomplete.");
        }

        private protected override LoadCombinationType CombinationType => LoadCombinationType.Fire;

        private protected override IEnumerable<DaldaVo.Library.Models.LoadCombinations.LoadCombination> GetModelLoadCombinations(DaldaVoModel model) => model.FireLoadCombinations;

        private protected override bool ShowLoadCombinationsWarning(DaldaVoModel model) => model.ShowFireLoadCombinationsWarning();

        private protected override IEnumerable<(IConcreteCalculation, LoadCombination)> GetGoverningEquations(DaldaVoConcreteResult result) => result.GetFireDesignEquations();

        private protected override IEnumerable<IConcreteCalculation>? GetLoadCombinationEquations(DaldaVoConcreteResult result, string name)
            => result.FireLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations();

        private protected override void ShowEquations(IEnumerable<(IConcreteCalculation, BelveZa.Library.Models.LoadCombination)> designEquations)
            => _resultView.SetModel(designEquations, _result?.GetReducedConcreteSectionHelpers(), (_model?.ColumnProperties as ConcreteColumnProperties)?.GetConcreteViewModel());
    }
}
