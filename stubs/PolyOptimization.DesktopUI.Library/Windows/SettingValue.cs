// Stand-in for the optimisation UI library's price/GWP setting rows (see
// OptimizeConcreteSettingsWindow.cs). It is not the real library: one row per concrete strength
// class with its price and its GWP, built from and read back into the dictionaries the optimiser
// uses; the same dictionary comes back until the values change. Only the members that this
// repository calls are here.
using GarveZa.Library;
using GarveZa.Library.Units;

namespace PolyOptimization.DesktopUI.Library.Windows;

public class SettingValue
{
    public SettingValue(string name, NullableValueWithUnit<Number> price, NullableValueWithUnit<Number> gwp)
    {
        Name = name;
        Price = price;
        GWP = gwp;
    }

    /// <summary>
    /// The concrete strength class, e.g. "C30".
    /// </summary>
    public string Name { get; }

    public NullableValueWithUnit<Number> Price { get; }

    public NullableValueWithUnit<Number> GWP { get; }

    /// <summary>
    /// One row for each class named in either dictionary, prices first; a class missing from one
    /// dictionary, or a null dictionary, leaves that value empty.
    /// </summary>
    public static List<SettingValue> GetSettingValues(Dictionary<string, double>? prices, Dictionary<string, double>? gwp, IUnitConverter<Number> converter)
    {
        IEnumerable<string> names = (prices?.Keys ?? Enumerable.Empty<string>()).Concat(gwp?.Keys ?? Enumerable.Empty<string>()).Distinct();

        return names.Select(name => new SettingValue(name,
            converter.CreateNullableValueWithUnit(prices != null && prices.TryGetValue(name, out double price) ? price : null),
            converter.CreateNullableValueWithUnit(gwp != null && gwp.TryGetValue(name, out double value) ? value : null)))
            .ToList();
    }

    private static Dictionary<string, double>? _priceDictionary;
    private static Dictionary<string, double>? _gwpDictionary;

    /// <summary>
    /// Rows with an empty price are left out. Like a settings store, it hands back the same
    /// dictionary until the prices change.
    /// </summary>
    public static Dictionary<string, double> GetPriceDictionary(List<SettingValue> settingValues)
    {
        return _priceDictionary = SameUnlessChanged(_priceDictionary, settingValues.Where(item => item.Price.GetSIValue().HasValue).ToDictionary(item => item.Name, item => item.Price.GetSIValue()!.Value));
    }

    /// <summary>
    /// Rows with an empty GWP are left out; the same dictionary comes back until the values change.
    /// </summary>
    public static Dictionary<string, double> GetGWPDictionary(List<SettingValue> settingValues)
    {
        return _gwpDictionary = SameUnlessChanged(_gwpDictionary, settingValues.Where(item => item.GWP.GetSIValue().HasValue).ToDictionary(item => item.Name, item => item.GWP.GetSIValue()!.Value));
    }

    private static Dictionary<string, double> SameUnlessChanged(Dictionary<string, double>? last, Dictionary<string, double> values)
    {
        bool same = last != null && last.Count == values.Count && values.All(item => last.TryGetValue(item.Key, out double value) && value == item.Value);
        return same ? last! : values;
    }
}
