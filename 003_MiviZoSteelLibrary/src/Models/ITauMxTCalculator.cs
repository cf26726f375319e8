using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Models;

/// <summary>
/// Shear stress at a stress point from the St Venant torque, by the rule that fits the section:
/// round (T·r/It), closed hollow (Bredt, T/(2·Ap·t)) or open thin-walled (T·t/It).
/// </summary>
public interface ITauMxTCalculator
{
    double GetTauMxT(StressPoint stressPoint, double mt);

    static ITauMxTCalculator Create(ISection section)
    {
        return section switch
        {
            RoundBar or HotRolledCircularHollowSection => new CircularTauMxTCalculator(section.Depth / 2),
            IHollowSection hollowSection => new ClosedTauMxTCalculator(hollowSection.Ap),
            _ => new OpenTauMxTCalculator(),
        };
    }

    private class OpenTauMxTCalculator : ITauMxTCalculator
    {
        public double GetTauMxT(StressPoint stressPoint, double mt) => mt * stressPoint.t / stressPoint.It;
    }

    private class ClosedTauMxTCalculator(double ap) : ITauMxTCalculator
    {
        public double GetTauMxT(StressPoint stressPoint, double mt) => mt / (2 * ap * stressPoint.t);
    }

    private class CircularTauMxTCalculator(double radius) : ITauMxTCalculator
    {
        public double GetTauMxT(StressPoint stressPoint, double mt) => mt * radius / stressPoint.It;
    }
}
