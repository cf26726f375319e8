/*
 * Top-bar summary of a beam's concrete, stirrup and reinforcement data, exposing values from a
 * ConcreteBeamSummerieViewModel as bindable properties. SetBeam swaps in a new model, updates the
 * overflow indicator and the stirrup column, then raises change notifications so bindings reread
 * the getters.
 */
using BelveZa.Concrete.DesktopUI.Library.Models;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.TopBar;

public partial class ConcreteBeamSummerieUC : UserControl, INotifyPropertyChanged
{
	public string fckTitle => Model.fckTitle;
	public string fck => Model.fck;
	public List<ListViewViewModel> ConcreteTexts => Model.AllConcreteTexts.ToList();
	public string StirrupsFykTitle => Model.StirrupsFykTitle;
	public string fyk => Model.fyk;
	public string stirrups => Model.stirrups;
	public List<RebarsTextViewModel> AllRebarsTexts => Model.AllRebarsTexts.ToList();
	/// <summary>
	/// At most four bar entries are shown, sorted by d. With five or more entries only three are
	/// taken, leaving room for the ReinforcementMore indicator: 4 entries show all 4, while 6
	/// entries show 3.
	/// </summary>
	public List<RebarsTextViewModel> RebarsTexts
	{
		get
		{
			var ReinforcementTexts = AllRebarsTexts;

			int range = 4;

			if (ReinforcementTexts.Count > range)
			{
				range = 3;
			}

			return ReinforcementTexts.OrderBy(item => item.d).Take(range).ToList();
		}
	}
	public string RebarsTooltipTexts
	{
		get
		{
			string RebarsList = "";
			foreach (var area in AllRebarsTexts.OrderBy(item => item.d))
			{
				RebarsList += area.Title + " - " + area.Value + " \n";
			}
			// Every line ends in " \n", so cutting the last two characters drops the trailing
			// space and line break after the final entry.
			if (RebarsList.Length > 2)
				RebarsList = RebarsList.Remove(RebarsList.Length - 2);

			return RebarsList;
		}
	}
	public string fykReinforcement => Model.fykReinforcement;

	public ConcreteBeamSummerieViewModel Model { get; set; }
	/// <summary>
	/// Starts with an empty model so the getters have something to read before SetBeam is first
	/// called.
	/// </summary>
	public ConcreteBeamSummerieUC()
	{
		Model = new(
		"",
		"",
		[]
		, "", "", "",
		[]
		, "");
		InitializeComponent();
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public void SetBeam(ConcreteBeamSummerieViewModel viewModel, bool ShowStirrupsColumn = true)
	{
		// The model must be replaced before UpdateTooltipVisibility, because the tooltip text is
		// built from this control's Model rather than from the argument.
		Model = viewModel;
		UpdateTooltipVisibility(Model);
		UpdateStirrupsVisibility(ShowStirrupsColumn);
		OnPropertyChanged(nameof(fckTitle));
		OnPropertyChanged(nameof(fck));
		OnPropertyChanged(nameof(ConcreteTexts));
		OnPropertyChanged(nameof(StirrupsFykTitle));
		OnPropertyChanged(nameof(fyk));
		OnPropertyChanged(nameof(stirrups));
		OnPropertyChanged(nameof(RebarsTexts));
		OnPropertyChanged(nameof(fykReinforcement));
	}

	private void UpdateTooltipVisibility(ConcreteBeamSummerieViewModel viewModel)
	{
		// The threshold of four matches RebarsTexts: whenever entries are hidden there, the
		// indicator appears and its tooltip lists all of them.
		if (viewModel.AllRebarsTexts.ToList().Count > 4)
		{
			ReinforcementMore.Visibility = Visibility.Visible;
			ReinforcementMore.ToolTip = null;
			ReinforcementMore.ToolTip = RebarsTooltipTexts;
		}
		else
		{
			ReinforcementMore.ToolTip = null;
			ReinforcementMore.Visibility = Visibility.Collapsed;
		}
	}

	private void UpdateStirrupsVisibility(bool ShowStirrupsColumn)
	{
		// Shows or hides the Stirrups data
		if (ShowStirrupsColumn)
		{
			// A parameterless GridLength means Auto sizing, with MinWidth 100 as its floor.
			StirrupsColumn.Width = new System.Windows.GridLength();
			StirrupsColumn.MinWidth = 100;
		}
		else
		{
			// MinWidth is zeroed too, otherwise it would keep the column 100 wide despite the zero
			// width.
			StirrupsColumn.Width = new System.Windows.GridLength(0);
			StirrupsColumn.MinWidth = 0;
		}
	}
	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	=> PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
