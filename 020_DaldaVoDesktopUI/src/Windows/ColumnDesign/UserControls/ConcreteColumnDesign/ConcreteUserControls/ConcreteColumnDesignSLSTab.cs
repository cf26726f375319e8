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
    /// The ALS tab's selection and load combinations button, on the SLS combinations and 008's
    /// SLS result tab with the creep and shrinkage of the result.
    /// </summary>
    public class ConcreteColumnDesignSLSTab : ConcreteColumnDesignALSTab
    {
        private readonly ConcreteBeamDesignSLSTabUC _resultView = new();

        public ConcreteColumnDesignSLSTab()
        {
            SetResultView(_resultView, "The SLS load combinations are missing or incomplete.");
        }

        private protected override LoadCombinationType CombinationType => LoadCombinationType.ServiceabilityLimitState;

        private protected override IEnumerable<DaldaVo.Library.Models.LoadCombinations.LoadCombination> GetModelLoadCombinations(DaldaVoModel model) => model.SLSLoadCombinations;

        private protected override bool ShowLoadCombinationsWarning(DaldaVoModel model) => model.ShowSLSLoadCombinationsWarning();

        private protected override IEnumerable<(IConcreteCalculation, LoadCombination)> GetGoverningEquations(DaldaVoConcreteResult result) => result.GetSLSDesignEquations();

        private protected override IEnumerable<IConcreteCalculation>? GetLoadCombinationEquations(DaldaVoConcreteResult result, string name)
            => result.SLSLoadCombinationResults.FirstOrDefault(item => item.LoadCombination.Name == name)?.GetDesignEquations();

        private protected override void ShowEquations(IEnumerable<(IConcreteCalculation, BelveZa.Library.Models.LoadCombination)> designEquations)
            => _resultView.SetModel(designEquations, _result?.GetFinalCreepCoefficient(), _result?.GetShrinkageStrain());
    }
}
