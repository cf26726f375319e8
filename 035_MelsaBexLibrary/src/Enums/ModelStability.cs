using System.ComponentModel;

namespace MelsaBex.Library.Enums;

/// <summary>
///     This lists the categories for stability of the model, used for meaningful feed back in solver analysis.
/// </summary>
public enum ModelStability
{
    /// <summary>
    ///     The model is stable, and the stiffness matrix is not singular
    /// </summary>
    [Description("Model is stable")] Stable,

    /// <summary>
    ///     Indicates that the model's stiffness matrix is singular, meaning the system has some instability.
    ///     This may be due to missing elements, disconnected nodes, or conflicting constraints.
    /// </summary>
    [Description(
        "Singular stiffness matrix: the system is unstable. Check for missing elements, disconnected nodes, or conflicting constraints.")]
    SingularMatrix,

    /// <summary>
    ///     Indicates that the model contains parts that can move freely without deformation, meaning the structure is under-constrained.
    ///     Verify that all necessary supports are applied and properly connected.
    /// </summary>
    [Description(
        "Rigid-body motion detected: parts of the structure can move freely. Verify that supports are correctly applied.")]
    RigidBody
}
