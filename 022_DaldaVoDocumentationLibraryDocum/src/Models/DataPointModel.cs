/*
 * Wraps a single x value, xActual, which the constructor sets and which stays writable afterwards.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class DataPointModel
    {
        public DataPointModel(double xActual)
        {
            this.xActual = xActual;
        }

        public double xActual { get; set; }
    }
}
