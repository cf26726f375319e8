/*
 * A dialog that lets the user pick load cases in SelectorUC and previews the resulting load
 * combinations in ULS, SLS and ALS tabs. Both constructors hand the view models to SelectorUC,
 * subscribe to its SelectedChangedEvent and run UpdateLoadCombination once, so the tabs match the
 * selection from the start and after each change. The second constructor also switches the
 * selector into developer mode with load group options and a helper. After the dialog closes with
 * true, GetLoadCombinations asks the selector for the final list.
 */
using System.Windows;
using MeltaZo.Library;
using MeltaZo.Library.NationalAnnex.Sweden;
using MeltaZo.Library.Enums;
using MeltaZo.Library.Models;
using System.Windows.Controls;
using GarveZa.Library.Units;
using GarveZa.Library;
using MeltaZo.DesktopUI.Library.ViewModel;
using MeltaZo.DesktopUI.Library.UserControls;
using MeltaZo.DesktopUI.Library.Helper;
using ZenraTor.WPF.Library.UserControls.LoadCombinationDataGrid;
using GongSolutions.Wpf.DragDrop.Utilities;


namespace MeltaZo.DesktopUI.Library.Windows;

/// <summary>
/// Interaction logic for MeltaZoSelectorWindow.xaml
/// </summary>
public partial class MeltaZoSelectorWindow : Window
{
	public MeltaZoSelectorWindow(IEnumerable<LoadCaseViewModel> viewModels,
		DesignCode? designCode = null,
		ConsequencesClass? consequencesClass = null,
		SiteLocation? siteLocation = null,
		SafetyClassType? safetyClassType = null,
		CharacteristicSnowLoadOption? characteristicSnowLoadOption = null)
	{
		InitializeComponent();
		this.SelectorUC.SetModels(viewModels);
		// Properties are applied after SetModels and before the first refresh, so the initial
		// preview uses them.
		this.SelectorUC.SetProperties(designCode,
			consequencesClass,
			siteLocation,
			safetyClassType,
			characteristicSnowLoadOption);

		this.SelectorUC.SelectedChangedEvent += this.SelectorUC_ChangedEvent;
		this.UpdateLoadCombination();
	}

	public MeltaZoSelectorWindow(IEnumerable<LoadCaseViewModel> viewModels,
		IEnumerable<LoadGroupViewModel> loadGroupOptions,
		LoadGroupHelper loadGroupHelper)
	{
		this.InitializeComponent();
		this.SelectorUC.SetModels(viewModels);
		this.SelectorUC.SelectedChangedEvent += this.SelectorUC_ChangedEvent;
		this.UpdateLoadCombination();

		// Runs after the initial refresh; later refreshes come from SelectedChangedEvent or the
		// test button.
		this.SetAsDeveloper(loadGroupOptions, loadGroupHelper);
	}

	public List<LoadCombination> GetLoadCombinations()
	{
		return this.SelectorUC.GetLoadCombination();
	}

	private void UpdateLoadCombination()
	{
		// The snapshot matters: the three filters below are lazy and each is enumerated twice, by
		// SetLoadCombinations and by Any, over this list rather than a new call to the selector.
		List<LoadCombination> loadCombinations = this.SelectorUC.GetLoadCombination().ToList();

		// Combinations of any other type appear in no tab.
		IEnumerable<LoadCombination> ulsLoadCombinations = loadCombinations.Where(x => x.Type == LoadCombinationType.ULS610a ||
																						x.Type == LoadCombinationType.ULS610b);

		IEnumerable<LoadCombination> slsLoadCombinations = loadCombinations.Where(x => x.Type == LoadCombinationType.SLSCharacteristic ||
																						x.Type == LoadCombinationType.SLSFrequent ||
																						x.Type == LoadCombinationType.SLSQuasiPermanent);

		IEnumerable<LoadCombination> alsLoadCombinations = loadCombinations.Where(x => x.Type == LoadCombinationType.ALS ||
																						x.Type == LoadCombinationType.ALSFire ||
																						x.Type == LoadCombinationType.ALSSeismic);

		this.ULSDisplayUC.SetLoadCombinations(ulsLoadCombinations);
		this.SLSDisplayUC.SetLoadCombinations(slsLoadCombinations);
		this.ALSDisplayUC.SetLoadCombinations(alsLoadCombinations);

		if (ulsLoadCombinations.Any())
		{
			this.ULSTabItem.Visibility = Visibility.Visible;
		}
		else
		{
			this.ULSTabItem.Visibility = Visibility.Collapsed;
		}

		if (slsLoadCombinations.Any())
		{
			this.SLSTabItem.Visibility = Visibility.Visible;
		}
		else
		{
			this.SLSTabItem.Visibility = Visibility.Collapsed;
		}

		if (alsLoadCombinations.Any())
		{
			this.ALSTabItem.Visibility = Visibility.Visible;
		}
		else
		{
			this.ALSTabItem.Visibility = Visibility.Collapsed;
		}

		// Keeps the selection on a visible tab: with only SLS combinations, ULS and ALS collapse
		// and SLS is selected, and with none at all nothing is selected. Every item must be a
		// TabItem, because Cast throws otherwise.
		if (this.LoadCombinationTabControl.SelectedItem is null ||
			(this.LoadCombinationTabControl.SelectedItem is TabItem selected && selected.Visibility != Visibility.Visible))
		{
			if (this.LoadCombinationTabControl.Items.Cast<TabItem>()
				.FirstOrDefault(item => item.Visibility == Visibility.Visible) is TabItem
				first)
			{
				this.LoadCombinationTabControl.SetSelectedItem(first);
			}
			else
			{
				this.LoadCombinationTabControl.SelectedItem = null;
			}
		}
	}

	private void SetAsDeveloper(IEnumerable<LoadGroupViewModel> loadGroupOptions, LoadGroupHelper loadGroupHelper)
	{
		this.SelectorUC.SetAsDeveloper(loadGroupOptions, loadGroupHelper);
	}

	private void SelectorUC_ChangedEvent(object? sender, EventArgs e)
	{
		this.UpdateLoadCombination();
	}

	private void Select_Click(object sender, RoutedEventArgs e)
	{
		// Setting DialogResult works only when the window was shown through ShowDialog, which then
		// returns true.
		this.DialogResult = true;
		this.Close();
	}

	private void Cancel_Click(object sender, RoutedEventArgs e)
	{
		this.DialogResult = false;
		this.Close();
	}
	private void TestButton_Click(object sender, RoutedEventArgs e)
	{
		this.UpdateLoadCombination();
	}
}
