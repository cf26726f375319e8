/*
 * Fire settings given by a fire time. The base side check runs first.
 */
namespace DaldaVo.Solver.Models.Settings
{
    public class FireTimeSettings : FireSettings
    {
        public FireTimeSettings(double fireTime, bool topIsFireExposed, bool bottomIsFireExposed, bool rightSideIsFireExposed, bool leftSideIsFireExposed) : base(topIsFireExposed, bottomIsFireExposed, rightSideIsFireExposed, leftSideIsFireExposed)
        {
            // Zero is accepted. Negative values, NaN, MaxValue and infinity are rejected.
            if (double.IsNaN(fireTime) || fireTime < 0 || fireTime >= double.MaxValue)
                throw new ArgumentException($"'{fireTime}' is not a valid input for {nameof(fireTime)}");
            FireTime = fireTime;
        }

        public double FireTime { get; }
    }
}
