/*
 * Adapts each LoadGroupFactor of a combination into a read-only cell holding the group name and
 * the formatted factor; the empty setters discard any edit made through the interface.
 */
using System.ComponentModel;
using MeltaZo.Library.Models;
using ZenraTor.WPF.Library.Models;

namespace MeltaZo.DesktopUI.Library.ViewModel;

public class LoadCaseAndFactorViewModel :  ILoadCaseAndFactorViewModel, INotifyPropertyChanged
{
	private readonly LoadGroupFactor _loadGroupFactor;

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// Builds one view model per factor, in list order; an empty list gives an empty result.
	/// </summary>
	public static List<ILoadCaseAndFactorViewModel> GetLoadCaseAndFactorViewModels(List<LoadGroupFactor> loadGroupFactors)
	{
		List<ILoadCaseAndFactorViewModel> loadCaseAndFactorViewModels = new List<ILoadCaseAndFactorViewModel>();
		foreach (LoadGroupFactor loadGroupFactor in loadGroupFactors)
		{
			loadCaseAndFactorViewModels.Add(new LoadCaseAndFactorViewModel(loadGroupFactor));
		}
		return loadCaseAndFactorViewModels;
	}
	public LoadCaseAndFactorViewModel(LoadGroupFactor loadGroupFactor)
	{
		this._loadGroupFactor = loadGroupFactor;
	}

	public string LoadCaseName
	{ 
		get => this._loadGroupFactor.LoadGroup.Name.ToString(); 
		set { } 
	}
	
	string ILoadCaseAndFactorViewModel.Factor
	{ 
		// Shows up to three decimals, so 1.35 shows as 1.35 and 1.0 as 1.
		get => this._loadGroupFactor.Factor.ToString("0.###");
		set { }
	}
}
