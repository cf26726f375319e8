/*
 * Concrete strength class restricted to a fixed list of names, defaulting to C30. The name
 * constructor and the Name2 property both go through SetName, which checks the name against the
 * list and raises the change event only on a real change.
 */
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;

internal class StandardConcreteStrengthClass : ConcreteStrengthClass {

  public static IEnumerable<string> StanddardConcreteStrengthClasses = new List<string>() {
    "C12","C16","C20","C25","C30","C35","C40","C45","C50","C55","C60","C70", "C80","C90"
  }.AsReadOnly();

  #region Fields

  private string _name = "C30";

  #endregion Fields

  public StandardConcreteStrengthClass() {
  }

  public StandardConcreteStrengthClass(string name) {
    SetName(name);
  }

  #region Properties

  [JsonIgnore]
  public override string Name => _name;

  /// <summary>
  /// JSON reads and writes the name under the key Name through this settable twin, because the Name
  /// override has no setter and is ignored.
  /// </summary>
  [JsonPropertyName("Name")]
  public string Name2 {
    get => _name;
    set => SetName(value);
  }

  #endregion Properties

  #region Functions

  public void SetName(string name) {
    if (name == Name)
      return;
    // Matching is exact and case-sensitive, so "c30" or null throws.
    if (!StanddardConcreteStrengthClasses.Contains(name))
      throw new ArgumentException("'" + name + "' is not a valid input", nameof(name));

    _name = name;
    InvokePropertyChanged(this, EventArgs.Empty);
  }

  #endregion Functions

  #region Methods

  public override string ToString() {
    return Name;
  }

  #endregion Methods
}
