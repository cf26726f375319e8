/*
 * Timber material kinds with Unknown as the zero default; only the solid and glued laminated
 * members carry Description text, which is shorter than their identifiers.
 */
using System.ComponentModel;

namespace BelveZa.Timber.Library.Enums
{
    
    public enum MaterialType
    {
        Unknown,
        [Description("Solid")]
        SolidTimber,
        [Description("Glulam")]
        GluedLaminatedTimber,
        LVL,
        Plywood,
        OSB,
        ParticleBoard,
        FibreboardHard,
        FibreboardMedium,
        FibreboardMDF
    }

}
