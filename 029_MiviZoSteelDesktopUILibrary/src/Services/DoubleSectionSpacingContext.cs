using GarveZa.Library;
using GarveZa.Library.Units;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    /// <summary>
    /// One shared instance holds the spacing for paired sections.
    /// </summary>
    public class DoubleSectionSpacingContext
    {
        public static DoubleSectionSpacingContext Current { get; } = new DoubleSectionSpacingContext();
        /// <summary>
        /// Null until a spacing is assigned.
        /// </summary>
        public ValueWithUnit<Lenght>? Spacing { get; set; }
    }
}
