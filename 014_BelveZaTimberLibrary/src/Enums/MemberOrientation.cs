namespace BelveZa.Timber.Library.Enums;

/// <summary>
/// Orientation of a member.
/// </summary>
public enum MemberOrientation
{
    /// <summary>
    /// Explicit values keep stored or serialized orientations stable if members are reordered.
    /// </summary>
    Horizontal = 0,
    Vertical = 1,
}
