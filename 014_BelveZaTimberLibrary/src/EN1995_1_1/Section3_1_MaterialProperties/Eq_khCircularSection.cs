/*
 * Size factor for circular sections. kh is fixed at 1 by its initializer, which runs before the
 * base constructor. Calculate only sets h to NaN and does not call the base version.
 */
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties
{
    public class Eq_khCircularSection : Eq_kh
    {
        public override double kh { get; private protected set; } = 1;

        public Eq_khCircularSection(ITimberSection timberSection, TimberMaterial timberMaterial, Enums.LoadType loadType) : base(timberSection, timberMaterial, loadType)
        {
        }

        protected override void Calculate()
        {
            h = double.NaN;
        }
    }
}
