/*
 * Holds serviceability limits for relative deflection, cantilever deflection and natural
 * frequency, with NaN meaning that no limit is set.
 */
namespace BelveZa.Steel.Library.Models.Settings
{
    public class SLSSettings
    {
        public double RelativeDeflectionLimit { get; } = double.NaN;
        public double RelativeDeflectionLimit_Cantilever { get; } = double.NaN;

        public double NaturalFrequencyLimit { get; } = double.NaN;

        public SLSSettings(double relativeDeflectionLimit = double.NaN,
            double relativeDeflectionLimit_Cantilever = double.NaN,
            double naturalFrequencyLimit = double.NaN)
        {
            RelativeDeflectionLimit = relativeDeflectionLimit;
            RelativeDeflectionLimit_Cantilever = relativeDeflectionLimit_Cantilever;
            // The cantilever limit is derived only when it is unset and the general limit is set,
            // for example 250 gives 125.
            if (double.IsNaN(RelativeDeflectionLimit_Cantilever) && !double.IsNaN(RelativeDeflectionLimit))
            {
                RelativeDeflectionLimit_Cantilever = RelativeDeflectionLimit / 2;
            }
            NaturalFrequencyLimit = naturalFrequencyLimit;
        }
    }
}
