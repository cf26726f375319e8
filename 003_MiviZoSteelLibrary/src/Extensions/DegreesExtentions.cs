namespace MiviZo.Steel.Library.Extentions
{
    internal static class DegreesExtentions
    {
        /// <summary>
        /// An angle in whole degrees as radians: 45 gives π/4.
        /// </summary>
        internal static double DegreesToRadians(this int degrees) => degrees * Math.PI / 180;
    }
}
