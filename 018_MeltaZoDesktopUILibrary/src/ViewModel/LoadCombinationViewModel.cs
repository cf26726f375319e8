/*
 * Wraps a LoadCombination for the grid, exposing its description as Name and one factor cell per
 * load group factor.
 */
using ZenraTor.WPF.Library.Models;

namespace MeltaZo.DesktopUI.Library.ViewModel;

public class LoadCombinationViewModel
{
	private readonly MeltaZo.Library.Models.LoadCombination _loadCombination;

	public MeltaZo.Library.Models.LoadCombination LoadCombination => this._loadCombination;

	public string Name => LoadCombination.Description;

	public List<ILoadCaseAndFactorViewModel> LoadCasesAndFactors { get; set; }

	public LoadCombinationViewModel(MeltaZo.Library.Models.LoadCombination loadCombination)
	{
		this._loadCombination = loadCombination;
		// Built once here, so later changes to the model's factor list do not show unless this
		// list is replaced.
		this.LoadCasesAndFactors = LoadCaseAndFactorViewModel.GetLoadCaseAndFactorViewModels(this._loadCombination.LoadGroupFactors);
	}
}
