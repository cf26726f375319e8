/*
 * Named concrete strength class limited to the fourteen names in StanddardConcreteStrengthClasses.
 * SetName checks and stores the name, and both the string constructor and the JSON-facing Name2
 * property go through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

internal class StandardConcreteStrengthClass : ConcreteStrengthClass
{
    public static IEnumerable<string> StanddardConcreteStrengthClasses = new List<string>()
    { "C12", "C16", "C20", "C25", "C30", "C35", "C40", "C45", "C50", "C55", "C60", "C70", "C80", "C90" }.AsReadOnly();

    public StandardConcreteStrengthClass()
    {
    }

    public StandardConcreteStrengthClass(string name)
    {
        SetName(name);
    }

    private string _name = "C30";
    [JsonIgnore]
    public override string Name => _name;

    /// <summary>
    /// Name is JsonIgnore, so this property carries the value under the JSON name "Name", and any
    /// value assigned to it is validated by SetName.
    /// </summary>
    [JsonPropertyName("Name")]
    public string Name2
    {
        get => _name;
        set => SetName(value);
    }

    public void SetName(string name)
    {
        // Comparison is ordinal and case-sensitive, so "c30" fails the list check below. Null also
        // fails and throws ArgumentException.
        if (name == Name)
            return;
        if (!StanddardConcreteStrengthClasses.Contains(name))
            throw new ArgumentException($"'{name}' is not a valid input", nameof(name));

        _name = name;
        InvokePropertyChanged(this, EventArgs.Empty);
    }

    public override string ToString() => Name;
}
