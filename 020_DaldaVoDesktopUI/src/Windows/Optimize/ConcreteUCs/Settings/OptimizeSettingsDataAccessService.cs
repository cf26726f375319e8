using System.IO;
using System.Text.Json;
using PolyOptimization.Data;

namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.Settings;

/// <summary>
/// Keeps the user's concrete and reinforcement prices and GWP values for the optimisation, one
/// JSON file each in the user's application data. A value equal to the default is not kept: its
/// file is deleted, and the default from PriceData or GWPData is read instead.
/// </summary>
internal static class OptimizeSettingsDataAccessService
{
    private static readonly string _folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DaldaVo", "OptimizeSettings");

    private const string _prizeFile = "ConcretePrices.json";
    private const string _gwpFile = "ConcreteGWP.json";
    private const string _reinforcementPrizeFile = "ReinforcementPrice.json";
    private const string _reinforcementGWPFile = "ReinforcementGWP.json";

    /// <summary>
    /// Values read once are kept until the next save, so the same values come back as the same
    /// instance.
    /// </summary>
    private static readonly Dictionary<string, object?> _cache = [];

    internal static Dictionary<string, double> GetPrizeOrDefault() => Read(_prizeFile, PriceData.ConcretePrices);

    internal static Dictionary<string, double> GetGWPOrDefault() => Read(_gwpFile, GWPData.ConcreteGWP);

    internal static double GetReinforcementPrizeOrDefault() => Read(_reinforcementPrizeFile, PriceData.ReinforcementPrice);

    internal static double GetReinforcementGWPOrDefault() => Read(_reinforcementGWPFile, GWPData.ReinforcementGWP);

    internal static void SavePrizeOrDeleteIfDefault(Dictionary<string, double> prizes) => SaveOrDelete(_prizeFile, prizes, IsSame(prizes, PriceData.ConcretePrices));

    internal static void SaveGWPOrDeleteIfDefault(Dictionary<string, double> gwp) => SaveOrDelete(_gwpFile, gwp, IsSame(gwp, GWPData.ConcreteGWP));

    internal static void SaveReinforcementPrizeOrDeleteIfDefault(double prize) => SaveOrDelete(_reinforcementPrizeFile, prize, prize == PriceData.ReinforcementPrice);

    internal static void SaveReinforcementGWPOrDeleteIfDefault(double gwp) => SaveOrDelete(_reinforcementGWPFile, gwp, gwp == GWPData.ReinforcementGWP);

    /// <summary>
    /// A missing or unreadable file gives the default; a dictionary default is handed out as a
    /// copy, so the caller can't change it.
    /// </summary>
    private static T Read<T>(string fileName, T defaultValue)
    {
        if (_cache.TryGetValue(fileName, out object? cached) && cached is T cachedValue) return cachedValue;
        T value = ReadFile(fileName, defaultValue);
        _cache[fileName] = value;
        return value;
    }

    private static T ReadFile<T>(string fileName, T defaultValue)
    {
        string path = Path.Combine(_folder, fileName);
        try
        {
            if (File.Exists(path) && JsonSerializer.Deserialize<T>(File.ReadAllText(path)) is T value)
                return value;
        }
        catch (JsonException)
        {
        }
        return defaultValue is Dictionary<string, double> dictionary ? (T)(object)new Dictionary<string, double>(dictionary) : defaultValue;
    }

    private static void SaveOrDelete<T>(string fileName, T value, bool isDefault)
    {
        _cache.Remove(fileName);
        string path = Path.Combine(_folder, fileName);
        if (isDefault)
        {
            if (File.Exists(path)) File.Delete(path);
            return;
        }
        Directory.CreateDirectory(_folder);
        File.WriteAllText(path, JsonSerializer.Serialize(value));
    }

    private static bool IsSame(Dictionary<string, double> values, Dictionary<string, double> defaults)
    {
        return values.Count == defaults.Count && values.All(item => defaults.TryGetValue(item.Key, out double value) && value == item.Value);
    }
}
