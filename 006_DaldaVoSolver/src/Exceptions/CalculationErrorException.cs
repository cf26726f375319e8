/*
 * Exception type for failed calculations, with a helper that turns stability checks into a message
 * for the user.
 */
namespace DaldaVo.Solver.Exceptions
{
    public class CalculationErrorException : Exception
    {
        internal CalculationErrorException()
        {
        }

        internal CalculationErrorException(string message) : base(message)
        {
        }

        /// <summary>
        /// The checks run in priority order (strong axis, then weak axis, then elongation), and
        /// only the first failure is reported. If all three are stable, an empty string is
        /// returned.
        /// </summary>
        internal static string GenerateStabilityErrorMessage(bool strongAxisIsStable, bool weakAxisIsStable, bool elongationIsStable)
        {
            if (!strongAxisIsStable)
            {
                return "Model is unstable about the strong axis, please check support conditions.";
            }
            else if (!weakAxisIsStable)
            {
                return "Model is unstable about the weak axis, please check support conditions.";
            }
            else if (!elongationIsStable)
            {
                return "Model is unstable, please check support conditions.";
            }

            return "";
        }
    }
}
