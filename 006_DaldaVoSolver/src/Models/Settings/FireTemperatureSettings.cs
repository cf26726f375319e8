/*
 * Fire settings given by a temperature. The base side check runs before the temperature check.
 */
namespace DaldaVo.Solver.Models.Settings
{
    public class FireTemperatureSettings : FireSettings
    {
        public FireTemperatureSettings(double fireTemperature, bool topIsFireExposed, bool bottomIsFireExposed, bool rightSideIsFireExposed, bool leftSideIsFireExposed):base(topIsFireExposed, bottomIsFireExposed, rightSideIsFireExposed, leftSideIsFireExposed)
        {
            // Zero is allowed. Negative values, NaN, double.MaxValue and positive infinity throw.
            if (double.IsNaN(fireTemperature) || fireTemperature < 0 || fireTemperature >= double.MaxValue)
                throw new ArgumentException($"'{fireTemperature}' is not a valid input for {nameof(fireTemperature)}");
            FireTemperature = fireTemperature;
        }

        public double FireTemperature { get; }
    }
}
