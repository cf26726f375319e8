/*
 * Closed set of named reinforcement materials. The private constructor means only the public
 * static instances exist, so code can compare them by reference. GetAll lists them by reflection.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;

[JsonConverter(typeof(ReinforcementConverter))]
internal class StandardReinforcement : Reinforcement {

  /// <summary>
  /// Picks up every public static field declared here, so a new field of another type would make
  /// the Cast throw when the result is enumerated.
  /// </summary>
  public static IEnumerable<StandardReinforcement> GetAll() {
    return typeof(StandardReinforcement)
        .GetFields(System.Reflection.BindingFlags.Public |
                   System.Reflection.BindingFlags.Static |
                   System.Reflection.BindingFlags.DeclaredOnly)
        .Select(f => f.GetValue(null))
        .Cast<StandardReinforcement>();
  }

  #region Fields

  public static readonly StandardReinforcement Y = new("Y");
  public static readonly StandardReinforcement K = new("K");

  #endregion Fields

  #region Constructors

  private StandardReinforcement(string name) {
    Name = name;
  }

  #endregion Constructors

  #region Properties

  public override string Name { get; }

  #endregion Properties

}
