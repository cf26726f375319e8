namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Timber
{
    /// <summary>
    /// Enum representing the type of timber
    /// </summary>
    internal enum TimberType
    {
        /// <summary>
        /// Represents solid timber.
        /// </summary>
        SolidTimber,

        /// <summary>
        /// Represents glulam (glued laminated timber).
        /// </summary>
        Glulam,
    }
}
