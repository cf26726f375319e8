namespace DaldaVo.Library;

/// <summary>
/// Defines properties for saving column model files.
/// All versions of the column model file must implement this interface in order to make sure that the 
/// library is not broken due to changes in model's structure.
/// </summary>
internal interface ISaveableDaldaVoModel
{
    /// <summary>
    /// Gets the version of the saveable model.
    /// </summary>
    int Version { get; }
}
