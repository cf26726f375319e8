using System;

namespace MelsaBex.Library.Enums
{
    /// <summary>
    /// Type of load.
    /// </summary>
    public enum LoadType
    {
        /// <summary>
        /// Force in x direction.
        /// </summary>
        Fx,

        /// <summary>
        /// Force in y direction.
        /// </summary>
        Fy,

        /// <summary>
        /// Force in z direction.
        /// </summary>
        Fz,

        /// <summary>
        /// Moment around x axis.
        /// </summary>
        Mx,

        /// <summary>
        /// Moment around y axis.
        /// </summary>
        My,

        /// <summary>
        /// Moment around z axis.
        /// </summary>
        Mz,

        /// <summary>
        /// Bimoment.
        /// </summary>
        B
    }

    /// <summary>
    /// This is the inverse of DegreeOfFreedomTypeExtensions.ConvertToCorrespondingLoadType, so a
    /// new enum member needs an entry in both methods.
    /// </summary>
    internal static class LoadTypeExtensions
    {
        /// <summary>
        /// Convert a load type to the corresponding degree of freedom type.
        /// </summary>
        /// <param name="loadType"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        internal static DegreeOfFreedomType ConvertToCorrespondingDegreeOfFreedomType(this LoadType loadType)
        {
            // The default arm only catches values cast from integers outside the enum, because
            // every named member has its own case.
            return loadType switch
            {
                LoadType.Fx => DegreeOfFreedomType.XDisplacement,
                LoadType.Fy => DegreeOfFreedomType.YDisplacement,
                LoadType.Fz => DegreeOfFreedomType.ZDisplacement,
                LoadType.Mx => DegreeOfFreedomType.XRotation,
                LoadType.Mz => DegreeOfFreedomType.ZRotation,
                LoadType.My => DegreeOfFreedomType.YRotation,
                LoadType.B => DegreeOfFreedomType.Warping,
                _ => throw new NotImplementedException(nameof(loadType)),
            };
        }
    }
}
