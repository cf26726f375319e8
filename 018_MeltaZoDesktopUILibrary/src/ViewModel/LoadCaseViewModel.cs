/*
 * Presents a named load case whose psi factors, tooltips and load duration live in a
 * LoadGroupViewModel. Reads and writes pass straight through to that group, and replacing the
 * group raises change notices for every derived property so bindings reread them.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MeltaZo.Library.Enums;
using MeltaZo.Library.NationalAnnex.Sweden;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace MeltaZo.DesktopUI.Library.ViewModel;

public class LoadCaseViewModel : INotifyPropertyChanged
{
	private LoadGroupViewModel _loadGroup;

	public event PropertyChangedEventHandler? PropertyChanged;

	public string Name { get; set; }

	/// <summary>
	/// If several load cases hold the same group instance, a write through one changes what the
	/// others read.
	/// </summary>
	public LoadGroupViewModel LoadGroup
	{
		get => this._loadGroup;
		set
		{
			this._loadGroup = value;
			this.OnPropertyChanged(nameof(Psi0));
			this.OnPropertyChanged(nameof(Psi1));
			this.OnPropertyChanged(nameof(Psi2));
			this.OnPropertyChanged(nameof(Psi0ToolTip));
			this.OnPropertyChanged(nameof(Psi1ToolTip));
			this.OnPropertyChanged(nameof(Psi2ToolTip));
			this.OnPropertyChanged(nameof(this.NotAllowedToEdit));
			this.OnPropertyChanged(nameof(this.LoadDuration));
		}
	}
	/// <summary>
	/// Writes go into the group's Psi0 value object and raise no change notice here.
	/// </summary>
	public string? Psi0
	{
		get => this.LoadGroup.Psi0.Value;
		set => this.LoadGroup.Psi0.Value = value;
	}

	public string? Psi1
	{
		get => this.LoadGroup.Psi1.Value;
		set => this.LoadGroup.Psi1.Value = value;
	}

	public string? Psi2
	{
		get => this.LoadGroup.Psi2.Value;
		set => this.LoadGroup.Psi2.Value = value;
	}

	public string? Psi0ToolTip => this.LoadGroup.Psi0ToolTip;
	public string? Psi1ToolTip => this.LoadGroup.Psi1ToolTip;
	public string? Psi2ToolTip => this.LoadGroup.Psi2ToolTip;
	public LoadDuration LoadDuration
	{
		get => this.LoadGroup.LoadDuration;
		set
		{
			this.LoadGroup.LoadDuration = value;
			// CallerMemberName fills in LoadDuration as the property name.
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// True for every load case type; MeltaZo.Library has no STAB type to exempt.
	/// </summary>
	public bool NotAllowedToEdit => true;

	public LoadCaseViewModel(LoadGroupViewModel loadGroup, string name)
	{
		// Assigns the field rather than the property, so no notices fire during construction.
		this._loadGroup = loadGroup;
		this.Name = name;
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
