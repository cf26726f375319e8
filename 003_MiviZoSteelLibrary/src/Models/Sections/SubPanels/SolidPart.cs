using MiviZo.Steel.Library.Models.Geometry;

namespace MiviZo.Steel.Library.Models.Sections.SubPanels
{
    /// <summary>
    /// Plain rectangular sub-panel holding only a length c and a thickness t; construction is
    /// limited to this assembly.
    /// </summary>
    public class SolidPart : ISubPanel
    {
        internal SolidPart(double c, double t)
        {
            this.c = c;
            this.t = t;
        }

        /// <summary>
        /// Length of the sub panel
        /// </summary>
        public double c { get; }
        /// <summary>
        /// Thickness of the sub panel
        /// </summary>
        public double t { get; }

    }
}
