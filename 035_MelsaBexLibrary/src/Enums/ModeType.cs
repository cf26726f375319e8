using System.ComponentModel;

namespace MelsaBex.Library.Enums;

/// <summary>
///     Specifies the structural modes in which an axial model can be checked:<br />
///     - <see cref="InPlane" /> returns whether the model is stable in-plane. Use this for coplanar structures or 1D
///     models.<br />
///     - <see cref="OutOfPlane" /> returns whether the model is stable out of its main plane.<br />
///     - <see cref="Twisting" /> returns whether the model is stable against rotational (twisting) motion.
/// </summary>
public enum ModeType
{
    /// <summary>
    ///     In-plane motion, e.g., for 1D structures or coplanar truss models
    /// </summary>
    [Description("In-Plane")] InPlane,

    /// <summary>
    ///     Out-of-plane displacement, relevant for non-coplanar structures
    /// </summary>
    [Description("Out-Of-Plane")] OutOfPlane,

    /// <summary>
    ///     Twisting about the longitudinal axis
    /// </summary>
    [Description("Twisting")] Twisting
}
