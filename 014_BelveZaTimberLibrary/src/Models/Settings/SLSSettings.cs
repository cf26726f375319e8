/*
 * Holds serviceability options: whether creep is included, fnLimit, the psi_2 factor and the
 * relative deflection limits, where NaN marks a limit as not set. None of the values is validated.
 */
namespace BelveZa.Timber.Library.Models.Settings
{
    public class SLSSettings
    {
        public SLSSettings(bool includeCreep = false, double fnLimit = double.NaN,
            double relativeDeflectionLimit = double.NaN, double relativeDeflectionLimit_Cantilever = double.NaN, double psi_2 = 1)
        {
            IncludeCreep = includeCreep;
            this.fnLimit = fnLimit;
            RelativeDeflectionLimit = relativeDeflectionLimit;
            RelativeDeflectionLimit_Cantilever = relativeDeflectionLimit_Cantilever;

            // A missing cantilever limit is filled only from a given span limit, so 300 gives 150;
            // a NaN span limit leaves both limits NaN.
            if (double.IsNaN(RelativeDeflectionLimit_Cantilever) && !double.IsNaN(RelativeDeflectionLimit))
            {
                RelativeDeflectionLimit_Cantilever = RelativeDeflectionLimit / 2;
            }

            Psi_2 = psi_2;
        }

        public double fnLimit { get; } = double.NaN;
        public bool IncludeCreep { get; }
        public double Psi_2 { get; }
        public double RelativeDeflectionLimit { get; } = double.NaN;
        public double RelativeDeflectionLimit_Cantilever { get; } = double.NaN;
    }
}
