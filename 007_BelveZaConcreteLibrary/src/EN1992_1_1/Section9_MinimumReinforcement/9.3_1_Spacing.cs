/*
 * Computes, for a rectangular section only, the widest gap between longitudinal bars that share
 * the same z coordinate, a limit equal to the smaller of twice the height and 0.25, and a flag
 * saying whether that gap breaks the limit. Any other section type throws from the first getter
 * the constructor calls.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;

public class Section9_3_1_1_3_ReinforcementSpacing
{
    internal Section9_3_1_1_3_ReinforcementSpacing(BeamSection beamSection)
    {
        BeamSection = beamSection;
        ConcreteSection = BeamSection.ConcreteSection;
        // The order matters: IsSpacingAboveMaximum reads both SpacingMax and Spacing, so it has to
        // be set after them.
        SpacingMax = GetSpacingMax();
        Spacing = GetSpacing();
        IsSpacingAboveMaximum = GetIsSpacingAboveMaximum();
    }

    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public double Spacing { get; }
    public double SpacingMax { get; }
    public bool IsSpacingAboveMaximum { get; }

    private double GetSpacingMax()
    {

        if (ConcreteSection is RectangularConcreteSection RC)
        {
            double d1 = RC.Height * 2;
            double d2 = 0.25;
            // For example, Height 0.1 gives min(0.2, 0.25) = 0.2, while Height 0.5 gives 0.25.
            return Math.Min(d1, d2);
        }
        throw new Exception($"Wrong concrete section type - {ConcreteSection.GetType()}");
    }

    private double GetSpacing()
    {
        if (ConcreteSection is RectangularConcreteSection RC)
        {
            var groupedByZ = RC.LongitudinalReinforcements
                .GroupBy(item => item.zPosition);

            List<double> distances = new List<double>();

            foreach (var group in groupedByZ)
            {
                // Gaps are taken in ascending y order within each exact z value.
                var yPositions = group.Select(item2 => item2.yPosition).OrderBy(y => y).ToList();
                // Each sorted bar is paired with the next one and the difference is rounded to 3
                // decimals. For example, y values 0.05, 0.15 and 0.30 give gaps 0.1 and 0.15. A z
                // group with a single bar adds no gap.
                distances.AddRange(yPositions.Zip(yPositions.Skip(1), (x, y) => Math.Round(y - x, 3)).ToList());
            }

            // If no two bars share a z value, the result is positive infinity, and that later sets
            // the flag to true.
            double maxDistance = double.PositiveInfinity;
            if (distances.Any())
            {
                maxDistance = distances.Max();
            }
            return maxDistance;
        }
        throw new Exception($"Wrong concrete section type - {ConcreteSection.GetType()}");
        
    }
    
    private bool GetIsSpacingAboveMaximum()
    {
        // The flag is false only when both values are positive, not NaN, and Spacing does not
        // exceed SpacingMax. Zero, negative or NaN values count as above the maximum.
        if (!double.IsNaN(SpacingMax) && SpacingMax > 0 && !double.IsNaN(Spacing) && Spacing > 0 && Spacing <= SpacingMax)
        {
            return false;
        }

        return true;
    }
}
