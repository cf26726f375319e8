using System;

namespace MelsaBex.Library.Enums
{
    /// <summary>
    /// The type of degree of freedom.
    /// </summary>
    public enum DegreeOfFreedomType
    {
        /// <summary>
        /// Displacement in y direction.
        /// </summary>
        YDisplacement,

        /// <summary>
        /// Displacement in z direction.
        /// </summary>
        ZDisplacement,

        /// <summary>
        /// Displacement in x direction.
        /// </summary>
        XDisplacement,

        /// <summary>
        /// Rotation along x axis.
        /// </summary>
        XRotation,

        /// <summary>
        /// Rotation along z axis.
        /// </summary>
        ZRotation,

        /// <summary>
        /// Rotation along y axis.
        /// </summary>
        YRotation,

        /// <summary>
        /// Warping.
        /// </summary>
        Warping
    }

    /// <summary>
    /// This is the inverse of LoadTypeExtensions.ConvertToCorrespondingDegreeOfFreedomType, and the
    /// two must be changed together.
    /// </summary>
    internal static class DegreeOfFreedomTypeExtensions
    {
        /// <summary>
        /// Converts a degree of freedom type to the corresponding load type.
        /// </summary>
        /// <param name="degreeOfFreedomType"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        internal static LoadType ConvertToCorrespondingLoadType(this DegreeOfFreedomType degreeOfFreedomType)
        {
            // Each kind of displacement maps to a force along the same axis, each rotation to a
            // moment about that axis, and warping to the bimoment.
            return degreeOfFreedomType switch
            {
                DegreeOfFreedomType.YDisplacement => LoadType.Fy,
                DegreeOfFreedomType.ZDisplacement => LoadType.Fz,
                DegreeOfFreedomType.XDisplacement => LoadType.Fx,
                DegreeOfFreedomType.XRotation => LoadType.Mx,
                DegreeOfFreedomType.ZRotation => LoadType.Mz,
                DegreeOfFreedomType.YRotation => LoadType.My,
                DegreeOfFreedomType.Warping => LoadType.B,
                _ => throw new NotImplementedException(nameof(degreeOfFreedomType)),
            };
        }
    }
}
