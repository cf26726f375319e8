/*
 * Holds the fire exposure time, the partial factor gammaM,fi and which of the four sides are
 * exposed, with every side exposed by default. The DesignCode constructor takes gammaM,fi from the
 * design code and passes on to the other constructor. That constructor throws ArgumentException
 * when the time or the factor is NaN, zero or negative.
 */
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.Models.Settings
{
    public class FireSettings
    {
        public FireSettings(DesignCode designCode, double fireTime, bool fireLeftSide = true, bool fireBottomSide = true, bool fireRightSide = true, bool fireTopSide = true)
            : this(fireTime, designCode.GammaMFi, fireLeftSide, fireBottomSide, fireRightSide, fireTopSide)
        {
        }

        public FireSettings(double fireTime, double gammaMfi, bool fireLeftSide = true, bool fireBottomSide = true, bool fireRightSide = true, bool fireTopSide = true)
        {
            FireTime = fireTime;
            GammaMfi = gammaMfi;

            // Both values are stored before they are checked, so the message can quote them. The
            // time is checked first, so when both are out of range only the time error is
            // reported.
            if (double.IsNaN(FireTime) || FireTime <= 0)
            {
                throw new ArgumentException($"FireTime is out of range - {FireTime}");
            }

            if (double.IsNaN(GammaMfi) || GammaMfi <= 0)
            {
                throw new ArgumentException($"GammaMFi is out of range - {GammaMfi}");
            }

            FireLeftSide = fireLeftSide;
            FireBottomSide = fireBottomSide;
            FireRightSide = fireRightSide;
            FireTopSide = fireTopSide;
        }

        public double FireTime { get; }
        public double GammaMfi { get; }
        public bool FireLeftSide { get; } = true;
        public bool FireBottomSide { get; } = true;
        public bool FireRightSide { get; } = true;
        public bool FireTopSide { get; } = true;
    }
}
