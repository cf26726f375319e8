namespace BelveZa.Timber.Library.Models;
/// <summary>
/// Pairs a BelveZaer with one load combination; both are fixed at construction.
/// </summary>
public class BelveZaAndLoadCombinationModel
{
	public BelveZaAndLoadCombinationModel(BelveZaer belveZaer, BelveZa.Library.Models.LoadCombination loadCombination)
	{
		BelveZaer = belveZaer;
		LoadCombination = loadCombination;
	}

	public BelveZaer BelveZaer { get; }

	public BelveZa.Library.Models.LoadCombination LoadCombination { get; }
}
