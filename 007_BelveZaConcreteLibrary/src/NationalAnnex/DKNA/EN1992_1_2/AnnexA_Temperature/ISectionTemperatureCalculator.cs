/*
 * Returns the temperature at the section point (yCoor, zCoor).
 */
namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature
{
    public interface ISectionTemperatureCalculator
    {
        double CalculateTemperatureAtPoint(double yCoor, double zCoor);
    }
}
