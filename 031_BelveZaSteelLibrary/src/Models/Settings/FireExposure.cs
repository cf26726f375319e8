/*
 * Records which faces of a steel member are exposed to fire, and whether the member is boxed. It
 * classifies the exposure pattern as a FireExposureType. The constructor rejects a member with no
 * exposed side, so at least one flag is always true.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.Models.Settings
{
    public class FireExposure
    {
        public FireExposure(bool steelMemberBoxed,
            bool fireLeftSide,
            bool fireBottomSide,
            bool fireRightSide,
            bool fireTopSide)
        {
            SteelMemberBoxed = steelMemberBoxed;
            FireLeftSide = fireLeftSide;
            FireBottomSide = fireBottomSide;
            FireRightSide = fireRightSide;
            FireTopSide = fireTopSide;
            //Fire sides
            if (!FireLeftSide && !FireRightSide && !FireBottomSide && !FireTopSide)
            {
                throw new ArgumentException("No Fire sides");
            }
        }
        public bool SteelMemberBoxed { get; }
        public bool FireLeftSide { get; }
        public bool FireBottomSide { get; }
        public bool FireRightSide { get; }
        public bool FireTopSide { get; }
        /// <summary>
        /// The classification uses only the four side flags and ignores SteelMemberBoxed. Three or
        /// four sides give ThreeOrFourSided. With neither left nor right exposed, top and bottom
        /// together give TopAndBottom. Top alone gives Top, and bottom alone gives Bottom.
        /// </summary>
        internal FireExposureType GetFireExposureType()
        {
            List<bool> fireSides = new List<bool>() { FireTopSide, FireBottomSide, FireLeftSide, FireRightSide };
            //EN1993-1-2 Table NA.2
            if (fireSides.Where(item => item == true).Count() >= 3) return FireExposureType.ThreeOrFourSided;

            List<bool> fireVertical = new List<bool>() { FireLeftSide, FireRightSide };
            List<bool> fireHorizontal = new List<bool>() { FireTopSide, FireBottomSide };

            // The branches are checked in order. Any one- or two-side case that includes left or
            // right, for example left+top or left alone, ends in Other.
            if (fireVertical.TrueForAll(item => item == false) && fireHorizontal.All(item => item == true))
                return FireExposureType.TopAndBottom;
            else if (fireVertical.TrueForAll(item => item == false) && FireTopSide == true)
                return FireExposureType.Top;
            else if (fireVertical.TrueForAll(item => item == false) && FireBottomSide == true)
                return FireExposureType.Bottom;
            else
                return FireExposureType.Other;
        }

    }
}
