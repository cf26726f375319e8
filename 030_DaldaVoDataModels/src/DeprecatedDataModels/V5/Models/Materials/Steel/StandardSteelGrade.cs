/*
 * Fixed catalogue of six named steel grades. Each is a single static instance created through the
 * private constructor, so grades are identified by reference and their Name never changes. GetAll
 * enumerates them by reflection, and ToString returns the name so string formatting yields it.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Steel;

[JsonConverter(typeof(SteelGradeConverter))]
internal class StandardSteelGrade : SteelGrade {

  /// <summary>
  /// Assumes every public static field declared on this class is a grade. The query runs lazily,
  /// each time the result is enumerated.
  /// </summary>
  public static IEnumerable<StandardSteelGrade> GetAll() {
    return typeof(StandardSteelGrade)
        .GetFields(System.Reflection.BindingFlags.Public |
                   System.Reflection.BindingFlags.Static |
                   System.Reflection.BindingFlags.DeclaredOnly)
        .Select(f => f.GetValue(null))
        .Cast<StandardSteelGrade>();
  }

  #region Fields

  public static readonly StandardSteelGrade S235 = new("S235");
  public static readonly StandardSteelGrade S275 = new("S275");
  public static readonly StandardSteelGrade S355 = new("S355");
  public static readonly StandardSteelGrade S420 = new("S420");
  public static readonly StandardSteelGrade S450 = new("S450");
  public static readonly StandardSteelGrade S460 = new("S460");

  #endregion Fields

  #region Constructors

  private StandardSteelGrade(string name) {
    Name = name;
  }

  #endregion Constructors

  #region Properties

  public override string Name {
    get;
  }

  #endregion Properties

  #region Methods

  public override string ToString() {
    return Name;
  }

  #endregion Methods
}
