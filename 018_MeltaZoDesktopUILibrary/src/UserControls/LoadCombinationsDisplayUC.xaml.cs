/*
 * Shows a set of load combinations in a grid with one column header per load case name.
 * SetLoadCombinations wraps each model in a LoadCombinationViewModel, then ResetBinding reattaches
 * the grid to the new collection and rebuilds the headers; the grid's add-item and visibility
 * events run the same rebind.
 */
using MeltaZo.DesktopUI.Library.ViewModel;
using MeltaZo.Library.Models;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MeltaZo.DesktopUI.Library.UserControls;

/// <summary>
///     Interaction logic for LoadCombinationsDisplayUC.xaml
/// </summary>
public partial class LoadCombinationsDisplayUC : UserControl
{
    public ObservableCollection<LoadCombinationViewModel> LoadCombinations { get; set; } =
        new ObservableCollection<LoadCombinationViewModel>();

	public LoadCombinationsDisplayUC()
	{
		this.InitializeComponent();
	}

	public void SetLoadCombinations(IEnumerable<LoadCombination> loadCombinations)
	{
        // A fresh collection replaces the old one, and the property raises no change notice, so
        // the grid only sees it after ResetBinding.
        LoadCombinations = new ObservableCollection<LoadCombinationViewModel>();
		foreach (LoadCombination loadCombination in loadCombinations)
        {
            this.LoadCombinations.Add(new LoadCombinationViewModel(loadCombination));
        }

		this.ResetBinding();
	}

	private void ResetBinding()
	{
		// Clearing ItemsSource first makes the grid reread the collection even when the same
		// instance is assigned again.
		this.LoadCombinationsDataGrid.ItemsSource = null;
		this.LoadCombinationsDataGrid.ItemsSource = this.LoadCombinations;
		this.SetHeader();
	}

	private void SetHeader()
	{
		ObservableCollection<string> headers = new ObservableCollection<string>();
		// Distinct keeps first-seen order: combinations holding [G, Q] and [G, S] give the headers
		// G, Q, S.
		List<string> scope = this.LoadCombinations.ToList()
													.SelectMany(x => x.LoadCasesAndFactors.Select(y => y.LoadCaseName))
													.Distinct()
													.ToList();
		foreach (string s in scope)
		{
			headers.Add(s);
		}

		this.LoadCombinationsDataGrid.ColumnHeaders = headers;
	}

	private void LoadCombinationsDataGrid_AddingNewItem(object sender, AddingNewItemEventArgs e)
	{
		ResetBinding();
	}

	private void LoadCombinationsDataGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (e.NewValue is bool visible)
		{
			if (visible)
			{
				if (sender is ZenraTor.WPF.Library.UserControls.LoadCombinationDataGrid.LoadCombinationDataGrid grid)
				{
					ResetBinding();
				}
			}
		}
	}
}
