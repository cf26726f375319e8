using BelveZa.Concrete.DesktopUI.Library.UserControls.ResultTabs;
using BelveZa.Concrete.Library.Models;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.ConcreteColumnDesign.ConcreteUserControls
{
    /// <summary>
    /// The ALS tab's selection and load combinations button, on the ULS combinations and 008's
    /// ULS result tab.
    /// </summary>
    public class ConcreteColumnDesignULSTab : ConcreteColumnDesignALSTab
    {
        private readonly ConcreteBeamDesignULSTabUC _resultView = new();

        public ConcreteColumnDesignULSTab()
        {
            SetResultView(_resultView, "The ULS load combinations are missing or incomplete.");
        }

        private protected override LoadCombinationType CombinationType => LoadCombinationType.UltimateLimitState;

        private protected override IEnumerable<DaldaVo.Library.Models.LoadCombinations.LoadCombination> GetModelLoadCombinations(DaldaVoModel model) => model.ULSLoadCombinations;

        private protected override bool ShowLoadCombinationsWarning(DaldaVoModel model) => model.ShowULSLoadCombinationsWarning();

        private protected override IEnumerable<(IConcreteCalculation, LoadCombination)> GetGoverningEquations(DaldaVoConcreteResult result) => result.GetULSDesignEquations();

        private protected override IEnumerable<IConcreteCalculation>? GetLoadCombinationEquations(DaldaVoConcreteResult result, string name)
            => result.ULSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations();

        private protected override void ShowEquations(IEnumerable<(IConcreteCalculation, BelveZa.Library.Models.LoadCombination)> designEquations)
            => _resultView.SetModel(designEquations);
    }
}
