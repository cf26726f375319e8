/*
 * Lists parallel flange channel sections, each built by its own property and gathered in a fixed
 * order by All. Every read constructs new objects, so the class keeps no shared state.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;
public class ParallelFlangeChannelData : ISectionData
{
	/// <summary>
	/// Internal, so only code in this assembly can create the data object.
	/// </summary>
	internal ParallelFlangeChannelData() { }
	/// <summary>
	/// Reads each property once, so every call allocates a new list of fresh sections in ascending
	/// order of the first argument.
	/// </summary>
	public List<ISection> All { get => new() { UPE80, UPE100, UPE120, UPE140, UPE160, UPE180, UPE200, UPE220, UPE240, UPE270,
		UPE300, UPE330, UPE360, UPE400 }; }
	/// <summary>
	/// In each row the first argument times 1000 gives the label number (0.08 gives UPE80), and the
	/// sixth argument is always 0.0.
	/// </summary>
	public HotRolledParallelFlangeChannel UPE80 => new(0.08, 0.05, 0.004, 0.007, 0.01, 0.0, "UPE80");
	public HotRolledParallelFlangeChannel UPE100 => new(0.1, 0.055, 0.0045, 0.0075, 0.01, 0.0, "UPE100");
	public HotRolledParallelFlangeChannel UPE120 => new(0.12, 0.06, 0.005, 0.008, 0.012, 0.0, "UPE120");
	public HotRolledParallelFlangeChannel UPE140 => new(0.14, 0.065, 0.005, 0.009, 0.012, 0.0, "UPE140");
	public HotRolledParallelFlangeChannel UPE160 => new(0.16, 0.07, 0.0055, 0.0095, 0.012, 0.0, "UPE160");
	public HotRolledParallelFlangeChannel UPE180 => new(0.18, 0.075, 0.0055, 0.0105, 0.012, 0.0, "UPE180");
	public HotRolledParallelFlangeChannel UPE200 => new(0.2, 0.08, 0.006, 0.011, 0.013, 0.0, "UPE200");
	public HotRolledParallelFlangeChannel UPE220 => new(0.22, 0.085, 0.0065, 0.012, 0.013, 0.0, "UPE220");
	public HotRolledParallelFlangeChannel UPE240 => new(0.24, 0.09, 0.007, 0.0125, 0.015, 0.0, "UPE240");
	public HotRolledParallelFlangeChannel UPE270 => new(0.27, 0.095, 0.0075, 0.0135, 0.015, 0.0, "UPE270");
	public HotRolledParallelFlangeChannel UPE300 => new(0.3, 0.1, 0.0095, 0.015, 0.015, 0.0, "UPE300");
	public HotRolledParallelFlangeChannel UPE330 => new(0.33, 0.105, 0.011, 0.016, 0.018, 0.0, "UPE330");
	public HotRolledParallelFlangeChannel UPE360 => new(0.36, 0.11, 0.012, 0.017, 0.018, 0.0, "UPE360");
	public HotRolledParallelFlangeChannel UPE400 => new(0.4, 0.115, 0.0135, 0.018, 0.018, 0.0, "UPE400");
}
