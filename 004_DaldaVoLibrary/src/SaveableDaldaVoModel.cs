
namespace DaldaVo.Library
{
  /// <summary>
  /// Format version 5 model; the version number is the only state it carries.
  /// </summary>
  internal class SaveableDaldaVoModel : ISaveableDaldaVoModel
  {
    public SaveableDaldaVoModel() { }

    ///<summary> The version of the file format </summary>
    public int Version { get; init; }
  }
}
