/*
 * Computes the Annex B damaged-zone depths az for a rectangular or circular section from a list of
 * concrete point temperatures (θc, y, z). The constructor does all the work: each temperature
 * becomes a strength ratio through Table 3.1, the ratios go into Eq. B.11 for the mean coefficient
 * Kcm, and Eq. B.12 or B.13, chosen by FireSettings.AnnexB_azMethod, turns Kcm, the largest ratio
 * and a width W into az. Only exposed sides get a non-zero value, and any other section type
 * leaves all four depths at 0.
 */
using BelveZa.Concrete.Library.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_2_Concrete;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;

/// <summary>
/// EN 1992-1-2 Annex B - 10.4 Damaged zones
/// </summary>
public class DamagedZonesCalculator : IDamagedZonesCalculator, ICharredDistancesRectangular
{
    /// <summary>
    /// Gives the strength ratio for each point temperature; a caller may pass its own table,
    /// otherwise a default instance is built.
    /// </summary>
    private readonly Table3_1_ConcreteFireParameters _table3_1;

    internal DamagedZonesCalculator(AnnexA annexA, IConcreteSection concreteSection, FireSettings fireSettings, List<(double θc, double y, double z)>? concreteTemperatures = null, Table3_1_ConcreteFireParameters? concreteFireParameters = null)
    {
        _table3_1 = concreteFireParameters ?? new Table3_1_ConcreteFireParameters();

        AnnexA = annexA;
        // A passed temperature list wins, and the AnnexA getter is only read when none is given,
        // so a caller can pass a null AnnexA together with its own list.
        ConcreteTemperatures = concreteTemperatures ?? annexA.ConcreteTemperatures;
        ConcreteSection = concreteSection;
        FireSettings = fireSettings;

        // With one exposed face the whole section is used; with several, the point grid is split
        // into halves and the worst side governs.
        if (ConcreteSection is RectangularConcreteSection rectangularConcreteSection)
        {
            List<bool> fireSides = new List<bool>() { FireSettings.FireLeftSide, FireSettings.FireTopSide, FireSettings.FireRightSide, FireSettings.FireBottomSide };
            // Exactly one true flag counts as single-sided fire; zero or several exposed faces go
            // to the per-side branch.
            bool fireOnlyOnOneSide = fireSides.Where(item => item is true).Count() == 1;

            double azMax;

            if (fireOnlyOnOneSide)
            {
                (int numberOfParallelZonesLeftRight, int numberOfParallelZonesTopBottom) = GetNumberOfParallelZones(ConcreteTemperatures);

                double W;
                int numberOfParallelZones;
                // With fire on the left or right, W is the full width and the parallel zones are
                // counted from distinct y values; with fire on the top or bottom, the height and
                // distinct z values are used instead.
                if (FireSettings.FireLeftSide || FireSettings.FireRightSide)
                {
                    W = rectangularConcreteSection.Width;
                    numberOfParallelZones = numberOfParallelZonesLeftRight;
                }
                else
                {
                    W = rectangularConcreteSection.Height;
                    numberOfParallelZones = numberOfParallelZonesTopBottom;
                }

                azMax = GetAz(ConcreteTemperatures, W, fireOnSide: true, numberOfParallelZones);
            }
            else
            {
                // Each half holds only the points on its side of the centre line; points exactly
                // on Width/2 or Height/2 fall into neither half because the filters use strict
                // comparisons.
                var concreteTemperaturesLeft = GetConcreteTemperatures(GetConcreteTemperaturesLeft);
                var concreteTemperaturesTop = GetConcreteTemperatures(GetConcreteTemperaturesTop);
                var concreteTemperaturesRight = GetConcreteTemperatures(GetConcreteTemperaturesRight);
                var concreteTemperaturesBottom = GetConcreteTemperatures(GetConcreteTemperaturesBottom);

                // One W, half of a section dimension chosen by GetW, is shared by all four sides.
                double W = GetW(rectangularConcreteSection);

                double azLeft = GetAz(concreteTemperaturesLeft, W, FireSettings.FireLeftSide, GetNumberOfParallelZones(concreteTemperaturesLeft).numberOfParallelZonesLeftRight);
                double azTop = GetAz(concreteTemperaturesTop, W, FireSettings.FireTopSide, GetNumberOfParallelZones(concreteTemperaturesTop).numberOfParallelZonesTopBottom);
                double azRight = GetAz(concreteTemperaturesRight, W, FireSettings.FireRightSide, GetNumberOfParallelZones(concreteTemperaturesRight).numberOfParallelZonesLeftRight);
                double azBottom = GetAz(concreteTemperaturesBottom, W, FireSettings.FireBottomSide, GetNumberOfParallelZones(concreteTemperaturesBottom).numberOfParallelZonesTopBottom);

                // Unexposed sides return 0 from GetAz, so the maximum comes from the exposed
                // sides: left 32 and bottom 41 give 41.
                azMax = new List<double>() { azLeft, azTop, azRight, azBottom }.Max();
            }

            // Every exposed face gets the same governing depth, and unexposed faces get 0.
            this.azLeft = FireSettings.FireLeftSide ? azMax : 0;
            this.azTop = FireSettings.FireTopSide ? azMax : 0;
            this.azRight = FireSettings.FireRightSide ? azMax : 0;
            this.azBottom = FireSettings.FireBottomSide ? azMax : 0;
        }
        else if (concreteSection is CircularConcreteSection circularConcreteSection)
        {
            // Only points with both y and z below the radius are kept, one quadrant of the grid,
            // and the radius serves as W.
            List<(double θc, double y, double z)> circularConcreteTemperatures = ConcreteTemperatures
                .Where(item => item.y < circularConcreteSection.Diameter / 2 && item.z < circularConcreteSection.Diameter / 2)
                .ToList();

            (int numberOfParallelZonesLeftRight, int numberOfParallelZonesTopBottom) = GetNumberOfParallelZones(circularConcreteTemperatures);
            // The smaller of the two distinct-coordinate counts is used as the number of parallel
            // zones.
            int numberOfParallelZones = Math.Min(numberOfParallelZonesLeftRight, numberOfParallelZonesTopBottom);

            double azMax = GetAz(circularConcreteTemperatures, circularConcreteSection.Diameter / 2, fireOnSide: true, numberOfParallelZones);

            azLeft = azMax;
            azTop = azMax;
            azRight = azMax;
            azBottom = azMax;
        }
    }

    /// <inheritdoc/>
    public IConcreteSection ConcreteSection { get; }
    /// <inheritdoc/>
    public AnnexA AnnexA { get; }
    /// <inheritdoc/>
    public List<(double θc, double y, double z)> ConcreteTemperatures { get; }
    /// <inheritdoc/>
    public FireSettings FireSettings { get; }
    /// <inheritdoc/>
    public double azLeft { get; }
    /// <inheritdoc/>
    public double azRight { get; }
    /// <inheritdoc/>
    public double azTop { get; }
    /// <inheritdoc/>
    public double azBottom { get; }

    /// <summary>
    /// Runs one of the four half-section filters; it is only reached inside the rectangular branch,
    /// and any other section type throws.
    /// </summary>
    private List<(double θc, double y, double z)> GetConcreteTemperatures(Func<RectangularConcreteSection, List<(double θc, double y, double z)>> method)
    {
        if (ConcreteSection is not RectangularConcreteSection rectangularConcreteSection)
            throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
        return method.Invoke(rectangularConcreteSection);
    }

    private List<(double θc, double y, double z)> GetConcreteTemperaturesLeft(RectangularConcreteSection concreteSection)
    {
        return ConcreteTemperatures
            .Where(item => item.y < concreteSection.Width / 2)
            .ToList();
    }
    private List<(double θc, double y, double z)> GetConcreteTemperaturesRight(RectangularConcreteSection concreteSection)
    {
        return ConcreteTemperatures
            .Where(item => item.y > concreteSection.Width / 2)
            .ToList();
    }
    private List<(double θc, double y, double z)> GetConcreteTemperaturesTop(RectangularConcreteSection concreteSection)
    {
        // Top is the half whose z exceeds Height/2; bottom is the half below it.
        return ConcreteTemperatures
            .Where(item => item.z > concreteSection.Height / 2)
            .ToList();
    }
    private List<(double θc, double y, double z)> GetConcreteTemperaturesBottom(RectangularConcreteSection concreteSection)
    {
        return ConcreteTemperatures
            .Where(item => item.z < concreteSection.Height / 2)
            .ToList();
    }

    /// <summary>
    /// Returns 0 for an unexposed side without reading the temperatures. For an exposed side, the
    /// largest ratio in tempSide is Kc_Theta_m and Kcm comes from Eq. B.11; an empty tempSide makes
    /// the LINQ Max and Average calls throw. Example with Eq. B.12: ratios 1.0, 0.8 and 0.6 in 3
    /// zones give Kcm ≈ 0.747, and with W = 150, az ≈ 38.
    /// </summary>
    private double GetAz(List<(double θc, double y, double z)> tempSide, double W, bool fireOnSide, int numberOfParallelZones)
    {
        if (fireOnSide)
        {
            List<double> kc_Theta = new List<double>();
            foreach ((double θc, double y, double z) in tempSide)
            {
                kc_Theta.Add(_table3_1.Get_fc0Ratio(θc, ConcreteSection.Material));
            }

            EqB_11_MeanReductionCoefficient eqB_11_MeanReductionCoefficient = new EqB_11_MeanReductionCoefficient(kc_Theta, numberOfParallelZones);
            double Kc_Theta_m = kc_Theta.Max();

            // Any method other than the two handled ones throws, so a new enum value needs a case
            // here.
            switch (FireSettings.AnnexB_azMethod)
            {
                case AnnexB_azMethod.EqB12_Beam:
                    EqB_12_DamagedZone eqB_12_DamagedZone1 = new EqB_12_DamagedZone(Kc_Theta_m, W, eqB_11_MeanReductionCoefficient.Kcm);
                    return eqB_12_DamagedZone1.az;
                case AnnexB_azMethod.EqB13_Column:
                    EqB_13_DamagedZone eqB_13_DamagedZone = new EqB_13_DamagedZone(Kc_Theta_m, W, eqB_11_MeanReductionCoefficient.Kcm);
                    return eqB_13_DamagedZone.az;
                default:
                    throw new Exception($"Unknown method for calculating az - {FireSettings.AnnexB_azMethod}");
            }
        }
        return 0;
    }

    /// <summary>
    /// Picks the half-dimension from which damage is measured. Fire on both a horizontal and a
    /// vertical face, or on no face, takes half of the smaller dimension: 300 x 500 with left and
    /// bottom fire gives 150. Fire only on the top or bottom gives Height/2, and fire only on the
    /// left or right gives Width/2.
    /// </summary>
    private double GetW(RectangularConcreteSection rectangularConcreteSection)
    {
        bool FireTopOrBottomSide = FireSettings.FireTopSide || FireSettings.FireBottomSide;
        bool FireLeftOrRightSide = FireSettings.FireLeftSide || FireSettings.FireRightSide;

        if (FireTopOrBottomSide && FireLeftOrRightSide)
        {
            return Math.Min(rectangularConcreteSection.Width, rectangularConcreteSection.Height) / 2;
        }
        else if (FireTopOrBottomSide)
        {
            return rectangularConcreteSection.Height / 2;
        }
        else if (FireLeftOrRightSide)
        {
            return rectangularConcreteSection.Width / 2;
        }
        return Math.Min(rectangularConcreteSection.Width, rectangularConcreteSection.Height) / 2;
    }

    /// <summary>
    /// Counts distinct y and distinct z coordinates, rounded to 5 decimals so that floating-point
    /// noise does not split one grid line into two; y values of 10, 30 and 50 give 3 left-right
    /// zones.
    /// </summary>
    private (int numberOfParallelZonesLeftRight, int numberOfParallelZonesTopBottom) GetNumberOfParallelZones(List<(double θc, double y, double z)> tempSide)
    {
        int numberOfParallelZonesLeftRight = tempSide.Select(item => Math.Round(item.y, 5)).Distinct().Count();
        int numberOfParallelZonesTopBottom = tempSide.Select(item => Math.Round(item.z, 5)).Distinct().Count();
        return (numberOfParallelZonesLeftRight, numberOfParallelZonesTopBottom);
    }

    /// <inheritdoc/>
    public List<(string description, string symbol, double value)> GetDisplayParameters()
    {
        // An empty description marks a row that continues the group named in the row above.
        return new List<(string description, string symbol, double value)>()
        {
            ("Width of damaged zone", "a_{z,left}", azLeft),
            ("", "a_{z,right}", azRight),
            ("Height of damaged zone", "a_{z,top}", azTop),
            ("", "a_{z,bottom}", azBottom)
        };
    }
}
