using MiviZo.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Geometry;
using MiviZo.Steel.Library.Models.Sections.SubPanels;

namespace MiviZo.Steel.Library.Models.Sections;

/// <summary>
/// Defines the contract for a cross-sectional profile with precalculated geometric properties.
/// This interface encapsulates all necessary properties and behavior relevant to structural analysis,
/// including mechanical properties, stress points, subpanels, and shear behavior.
/// </summary>
public interface ISection
{
    /// <summary>
    /// Indicates whether the cross-sectional geometry is valid.
    /// </summary>
    bool IsGeometryValid { get; }

    /// <summary>
    /// Gets the type of the cross-section.
    /// </summary>
    SectionType Type { get; }

    /// <summary>
    /// Gets the name of the cross-sectional shape.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the geometric shape of the cross-section.
    /// </summary>
    Shape Shape { get; }

    /// <summary>
    /// Gets the total depth of the profile.
    /// </summary>
    double Depth { get; }

    /// <summary>
    /// Gets the cross-sectional area of the profile.
    /// </summary>
    double A { get; }

    /// <summary>
    /// Gets the effective area for shear in the strong axis direction.
    /// </summary>
    double StrongAxisShearArea { get; }

    /// <summary>
    /// Gets the effective area for shear in the weak axis direction.
    /// </summary>
    double WeakAxisShearArea { get; }

    /// <summary>
    /// Gets the moment of inertia about the strong axis.
    /// </summary>
    double Iy { get; }

    /// <summary>
    /// Gets the moment of inertia about the weak axis.
    /// </summary>
    double Iz { get; }

    /// <summary>
    /// Gets the product of inertia between the strong and weak axes.
    /// </summary>
    double Iyz { get; }

    /// <summary>
    /// Gets the plastic section modulus about the strong axis.
    /// </summary>
    double W_ply { get; }

    /// <summary>
    /// Gets the plastic section modulus about the weak axis.
    /// </summary>
    double W_plz { get; }

    /// <summary>
    /// Gets the elastic section modulus about the strong axis.
    /// </summary>
    double W_ely { get; }

    /// <summary>
    /// Gets the elastic section modulus about the weak axis.
    /// </summary>
    double W_elz { get; }

    /// <summary>
    /// Gets the torsional moment of inertia.
    /// </summary>
    double It { get; }

    /// <summary>
    /// Gets the warping constant of the section.
    /// </summary>
    double Iomega { get; }

    /// <summary>
    /// Gets the Zpl value of the profile.
    /// </summary>
    double Zpl { get; }

    /// <summary>
    /// Gets the Ypl value of the profile.
    /// </summary>
    double Ypl { get; }

    /// <summary>
    /// Gets the G value of the section.
    /// </summary>
    double G { get; }

    /// <summary>
    /// Gets the polar radius of gyration of the profile.
    /// </summary>
    double PolarRaiudOfGyration { get; }

    /// <summary>
    /// Gets the collection of stress evaluation points for the section.
    /// </summary>
    List<StressPoint> StressPoints { get; }

    /// <summary>
    /// Gets the collection of subpanels of the section.
    /// </summary>
    List<ISubPanel> SubPanels { get; }

    /// <summary>
    /// Gets the shear center of the section.
    /// </summary>
    Coordinate ShearCenter { get; }

    /// <summary>
    /// Gets the strong axis Wagner coefficient.
    /// </summary>
    double StrongAxisWagnerCoefficient { get; }

    /// <summary>
    /// Gets the weak axis Wagner coefficient.
    /// </summary>
    double WeakAxisWagnerCoefficient { get; }

    /// <summary>
    /// Compute the Am value
    /// </summary>
    double Am(bool top, bool right, bool bottom, bool left, bool box);
}
