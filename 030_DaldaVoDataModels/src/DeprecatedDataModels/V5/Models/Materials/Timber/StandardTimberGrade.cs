/*
 * Fixed catalogue of ten named timber grades, four solid timber and six glulam. Each is a single
 * static instance whose name and timber type are set once in the private constructor. GetAll lists
 * them by reflection and ToString yields the name. Neither property can change afterwards, so
 * these instances never raise the inherited change event.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Timber;

[JsonConverter(typeof(TimberGradeConverter))]
internal class StandardTimberGrade : TimberGrade {

  /// <summary>
  /// Reads every public static field declared here; a field of any other type would make the Cast
  /// fail at enumeration.
  /// </summary>
  public static IEnumerable<StandardTimberGrade> GetAll() {
    return typeof(StandardTimberGrade)
        .GetFields(System.Reflection.BindingFlags.Public |
                   System.Reflection.BindingFlags.Static |
                   System.Reflection.BindingFlags.DeclaredOnly)
        .Select(f => f.GetValue(null))
        .Cast<StandardTimberGrade>();
  }

  #region Fields

  /// <summary>
  /// The C entries are SolidTimber and the GL entries Glulam. A new grade must pass its matching
  /// type explicitly.
  /// </summary>
  public static readonly StandardTimberGrade C14 = new("C14", TimberType.SolidTimber);
  public static readonly StandardTimberGrade C18 = new("C18", TimberType.SolidTimber);
  public static readonly StandardTimberGrade C24 = new("C24", TimberType.SolidTimber);
  public static readonly StandardTimberGrade C30 = new("C30", TimberType.SolidTimber);
  public static readonly StandardTimberGrade GL24c = new("GL24c", TimberType.Glulam);
  public static readonly StandardTimberGrade GL24h = new("GL24h", TimberType.Glulam);
  public static readonly StandardTimberGrade GL28c = new("GL28c", TimberType.Glulam);
  public static readonly StandardTimberGrade GL28h = new("GL28h", TimberType.Glulam);
  public static readonly StandardTimberGrade GL30c = new("GL30c", TimberType.Glulam);
  public static readonly StandardTimberGrade GL30h = new("GL30h", TimberType.Glulam);

  #endregion Fields

  #region Constructors

  private StandardTimberGrade(string name, TimberType type) {
    Name = name;
    Type = type;
  }

  #endregion Constructors

  #region Properties

  public override string Name {
    get;
  }

  /// <summary>
  /// Unlike CustomTimberGrade.Type, this is fixed for each instance.
  /// </summary>
  public TimberType Type {
    get;
  }

  #endregion Properties

  #region Methods

  public override string ToString() {
    return Name;
  }

  #endregion Methods
}
