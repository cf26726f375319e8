/*
 * Turns shear forces VEd sampled along a member into a stepwise constant V2 curve. The constructor
 * runs the whole pipeline once. Inputs are rounded and deduplicated, then split at repeated X
 * values. The pieces are fitted with linear or quadratic polynomials in units of VEd divided by
 * the largest absolute VEd, and gaps are bridged with straight lines. Interval boundaries come
 * from polynomial ends, zero-shear positions and a Lambda-based length limit, and each interval
 * gets one V2 value. With a load attack factor of 0, queries are answered from the VEd polynomials
 * directly and no V2 lines are built.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Helpers;

namespace BelveZa.Concrete.Library.Services.V2Calculation;

public class V2CalculationService
{
    public V2CalculationService(IEnumerable<SectionalForceForV2Calculation> sectionalForces, LoadAttackPoint loadAttackPoint)
        : this(sectionalForces,GetLoadAttackPointFactor(loadAttackPoint))
    {
    }

    public V2CalculationService(IEnumerable<SectionalForceForV2Calculation> sectionalForces, double loadAttackPointFactor)
    {
        // Everything below works on the cleaned list, not on the raw input.
        SectionalForces = CleanSameSectionalForcesValues(sectionalForces);
        LoadAttackPointFactor = loadAttackPointFactor;

        // A shear jump, seen as two neighbouring samples with the same X, becomes two segments
        // that share that X.
        var segmentsBySameXValues = SplitListBySameXValue(SectionalForces);
        // Recomputed from the cleaned values; every fitted polynomial stores VEd divided by this
        // value, so the samples it fits lie between -1 and 1.
        var maxVEd = SectionalForces.Max(item => Math.Abs(item.VEd));
        var segmentsBySameRegressionLineWithoutPolynomialProperties = SplitListBySameRegressionLine(segmentsBySameXValues, maxVEd);
        // Gaps between the fitted polynomials, and between them and the first and last sample, are
        // filled with straight lines so the chain spans the whole X range.
        VEdCurvePolynomials = InsertLinearRegressionBetweenPolynomials(SectionalForces, segmentsBySameRegressionLineWithoutPolynomialProperties, maxVEd);

        // Must be set before GetImportantXValuesFromVEdCurve, which returns an empty list when it
        // is true.
        IsV2SameAsVEd = GetIsV2SameAsVEd();
        var importantXValuesFromVEdCurve = GetImportantXValuesFromVEdCurve();
        ImportantXValues = GetImportantXValuesFromLambdaValues(importantXValuesFromVEdCurve);
        // With no important X values there are no intervals, so this list is empty when V2 equals
        // VEd.
        V2CurveLines = GetV2CurveLines(ImportantXValues, VEdCurvePolynomials);
    }

    #region private Properties

    private List<SectionalForceForV2Calculation> SectionalForces { get; }
    private double LoadAttackPointFactor { get; }
    private List<VEdCurvePolynomial> VEdCurvePolynomials { get; } 
    private bool IsV2SameAsVEd { get; set; } 

    #endregion

    #region public Properties
    /// <summary>
    /// Sorted, distinct interval boundaries of the V2 curve; empty when the load attack factor is
    /// 0.
    /// </summary>
    public List<double> ImportantXValues { get; private set; }
    /// <summary>
    /// One constant-value line per pair of neighbouring important X values.
    /// </summary>
    public List<V2CurveLine> V2CurveLines { get; private set; }
    #endregion

    #region public Methods

    public List<double> GetV2AtX(double x)
    {
        // Rounding to 6 decimals matches the precision applied to the input X values and used in
        // the interval bound checks.
        var roundedX = Math.Round(x, 6);

        if (IsV2SameAsVEd)
        {
            // A factor of 0 means V2 equals VEd, so the fitted VEd curve is evaluated directly.
            return VEdCurvePolynomials.GetVEdValuesAtX(roundedX); 
        }
        // At a boundary shared by two lines both match, so up to two distinct values can come
        // back.
        return V2CurveLines.GetV2ValuesAtX(roundedX);
    }

    #endregion

    #region CreateV2CurveLines

    private bool GetIsV2SameAsVEd()
    {
        // Exact comparison: only a factor of exactly 0.0, as produced by LoadAttackPoint.Bottom,
        // selects the direct VEd path.
        if (LoadAttackPointFactor == 0.0)
            return true;
        return false;
    }

    private List<double> GetImportantXValuesFromVEdCurve()
    {
        if (IsV2SameAsVEd)
            return new List<double>();
        var XValues = new List<double>();
        XValues = new List<double>();
        // Sample ends, polynomial ends and the positions returned by GetXValuesAtVEd0 become the
        // starting boundaries of the V2 intervals.
        XValues.Add(SectionalForces.Min(item => item.X));
        XValues.Add(SectionalForces.Max(item => item.X));
        XValues.AddRange(VEdCurvePolynomials.Select(item => item.X1).ToList());
        XValues.AddRange(VEdCurvePolynomials.Select(item => item.X2).ToList());
        XValues.AddRange(VEdCurvePolynomials.GetXValuesAtVEd0());
        // Neighbouring polynomials share endpoints, so duplicates are removed before sorting.
        XValues = XValues.Distinct().ToList();
        XValues.Sort();
        return XValues;
    }

    /// <summary>
    /// Returns List of double where for each value the Lambda is 
    /// GreaterOrEqual to the Segment Distance if using the LoadAttackFactor 
    /// and the interval value lies between two of the provided values 
    /// </summary>
    /// <param name="importantXValues"></param>
    /// <returns></returns>
    private List<double> GetImportantXValuesFromLambdaValues(List<double> importantXValues)
    {
        // Works on a copy; each pass may add one split point per interval that is too long, then
        // merges and re-sorts.
        List<double> importantXValuesFromVEd = importantXValues.ToList();
        bool elementCountsOK = false;
        int numberOfAttempts = 0;
        // Repeats until a pass adds nothing. The 100-pass cap ends the loop when a new point
        // coincides with an existing boundary and Distinct drops it, as happens when Lambda is 0.
        while (!elementCountsOK && numberOfAttempts < 100)
        {
            numberOfAttempts += 1;
            elementCountsOK = true;
            List<double> valuesToAdd = new List<double>();
            for (int i = 1; i < importantXValuesFromVEd.Count; i++)
            {

                var x1 = importantXValuesFromVEd[i - 1];
                var x2 = importantXValuesFromVEd[i];
                // Samples on both interval ends count, so a boundary sample limits both
                // neighbouring intervals.
                var lambdaValuesInSegment = SectionalForces
                    .Where(item => item.X >= x1 && item.X <= x2)
                    .Select(item => item.Lambda);
                var lambdaValueInSegmentMultipliedWithLoadAttackPointFactor = lambdaValuesInSegment
                    .Select(item => item * LoadAttackPointFactor);
                // The smallest Lambda times factor in the interval is the longest interval
                // allowed; an interval with no sample inside is left as it is.
                double? maxLambdaAllowed = null;
                if (lambdaValueInSegmentMultipliedWithLoadAttackPointFactor != null && lambdaValueInSegmentMultipliedWithLoadAttackPointFactor.Any())
                    maxLambdaAllowed = lambdaValueInSegmentMultipliedWithLoadAttackPointFactor.Min();
                if (maxLambdaAllowed.HasValue && x2 - x1 > maxLambdaAllowed)
                {
                    double newValue;
                    // End values are read 1E-8 inside the interval, and where several values come
                    // back the one with the largest magnitude is used; at least one value must
                    // come back or First throws.
                    var x1Value = VEdCurvePolynomials.GetVEdValuesAtX(x1 + 1E-8).OrderByDescending(item => Math.Abs(item)).First();
                    var x2Value = VEdCurvePolynomials.GetVEdValuesAtX(x2 - 1E-8).OrderByDescending(item => Math.Abs(item)).First();

                    // The new point is placed the allowed length away from the end with the larger
                    // magnitude. Example: x1 = 0, x2 = 5, Lambda 2 and factor 0.5 give a limit of
                    // 1; with the larger magnitude at 0 the point 1 is added, and the next pass
                    // splits [1, 5] at 2 if the magnitude at 1 is still the larger.
                    if (Math.Abs(x1Value) < Math.Abs(x2Value))
                    {
                        newValue = x2 - maxLambdaAllowed.Value;
                    }
                    else
                    {
                        newValue = x1 + maxLambdaAllowed.Value;
                    }
                    valuesToAdd.Add(newValue);
                    elementCountsOK = false;
                }
            }
            // Points are merged only after the whole pass so the indices used during the pass stay
            // valid.
            importantXValuesFromVEd.AddRange(valuesToAdd);
            importantXValuesFromVEd = importantXValuesFromVEd.Distinct().ToList();
            importantXValuesFromVEd.Sort();
        }
        return importantXValuesFromVEd;
    }

    private List<V2CurveLine> GetV2CurveLines(
        List<double> importantXValues,
        List<VEdCurvePolynomial> vEdCurvePolynomials)
    {
        List<V2CurveLine> curveLines = new List<V2CurveLine>();
        for (int i = 1; i < importantXValues.Count; i++)
        {
            var x1 = importantXValues[i - 1];
            var x2 = importantXValues[i];
            // Same end evaluation as in the Lambda refinement, so both steps compare magnitudes
            // the same way.
            var x1Value = vEdCurvePolynomials.GetVEdValuesAtX(x1 + 1E-8).OrderByDescending(item => Math.Abs(item)).First();
            var x2Value = vEdCurvePolynomials.GetVEdValuesAtX(x2 - 1E-8).OrderByDescending(item => Math.Abs(item)).First();
            double v2;
            // The end value with the smaller magnitude becomes the constant V2; ties take the
            // value at x2. Example: 100 at x1 and -60 at x2 give V2 = -60.
            if (Math.Abs(x1Value) >= Math.Abs(x2Value))
            {
                v2 = x2Value;
            }
            else
            {
                v2 = x1Value;
            }
            curveLines.Add(new V2CurveLine(x1, x2, v2));
        }
        return curveLines;
    }
    #endregion

    #region Cleaning InputData
    private static double GetLoadAttackPointFactor(LoadAttackPoint loadAttackPoint)
    {
        // The factor scales Lambda in the interval length limit, and 0 switches to the direct VEd
        // path; any other enum value throws.
        switch (loadAttackPoint)
        {
            case LoadAttackPoint.Top:
                return 1.0;
            case LoadAttackPoint.Middle:
                return 0.5;
            case LoadAttackPoint.Bottom:
                return 0.0;
            default:
                throw new Exception();
        }
    }

    #region CleaningSameSectionValues

    /// <summary>
    /// This function does the following two tasks. 
    ///    
    ///    1. Normalize VEd-Data. 
    /// First it searches the maximum VEd-Value.
    /// It is expected that VEd-Values lies between + maxVed and - maxVEd
    /// Since numerical error can occur, because of Plaxis-Export and normalizing, 
    /// the VEd-Value e.g. 4.101E-14 instead of 0 or 4.101E8 instead of 0, is set to 0.
    ///    
    ///    2. Remove identical values 
    /// From getInputData function identical rows can occur. 
    /// To reduce cost of calculation, such rows are removed.
    /// </summary>
    private static List<SectionalForceForV2Calculation> CleanSameSectionalForcesValues(IEnumerable<SectionalForceForV2Calculation> sectionalForces)
    {
        List<SectionalForceForV2Calculation> cleanedInputData = new List<SectionalForceForV2Calculation>();
        // Empty input throws here, as Max needs at least one element.
        var maxVEd = sectionalForces.Max(item => Math.Abs(item.VEd));
        foreach (var data in sectionalForces)
        {
            // If the largest magnitude rounds to 0 at 3 decimals, every VEd becomes 0 and the
            // later fits work on raw values.
            if (Math.Round(maxVEd, 3) != 0)
            {
                // Rounds relative to the largest value: with maxVEd 250, a VEd of 1E-12 gives a
                // ratio that rounds to 0, so it becomes exactly 0. X is rounded to 6 decimals and
                // Lambda passes unchanged.
                cleanedInputData.Add(new SectionalForceForV2Calculation(Math.Round(data.X, 6), Math.Round(data.VEd / maxVEd, 6) * maxVEd, data.Lambda));
            }
            else
            {
                cleanedInputData.Add(new SectionalForceForV2Calculation(Math.Round(data.X, 6), 0, data.Lambda));
            }
        }
        // Rows with equal rounded X and VEd collapse to their first occurrence in input order, and
        // the Lambda of the dropped rows is lost.
        List<SectionalForceForV2Calculation> uniqueValues = cleanedInputData
            .GroupBy(item => new { item.VEd, item.X })
            .Select(group => group.First())
            .ToList();
        return uniqueValues;
    }
    #endregion

    #region SplittingProcess

    private static List<List<SectionalForceForV2Calculation>> SplitListBySameXValue(List<SectionalForceForV2Calculation> inputList)
    {
        var listOfSegments = new List<List<SectionalForceForV2Calculation>>();

        // Index pairs mark segments: start 0, then for each adjacent pair with equal X the end i
        // and the next start i + 1, then the last index. Example: X 0, 1, 2, 2, 3, 4 gives indices
        // 0, 2, 3, 5 and segments X 0-2 and 2-4.
        List<int> splitIndices = new List<int>();
        splitIndices.Add(0);
        // Only neighbours are compared, so the list is expected in X order.
        for (int i = 0; i < inputList.Count - 1; i++)
        {
            if (inputList[i].X == inputList[i + 1].X)
            {
                splitIndices.Add(i);
                splitIndices.Add(i + 1);
            }
        }
        splitIndices.Add(inputList.Count - 1);
        if (splitIndices != null && splitIndices.Any())
        {
            for (int i = 1; i < splitIndices.Count; i+=2)
            {
                // Each pair is inclusive at both ends.
                var count = splitIndices[i] - splitIndices[i - 1] + 1;
                listOfSegments.Add(inputList.Skip(splitIndices[i - 1]).Take(count).ToList());
            }
        }
        else
        {
            listOfSegments.Add(inputList);
        }
        return listOfSegments;
    }
    private static List<VEdCurvePolynomial> SplitListBySameRegressionLine(List<List<SectionalForceForV2Calculation>> inputLists, double maxVEd)
    {
        var segmentsByRegressionPolynomial = new List<VEdCurvePolynomial>();
        // Each jump-free segment is fitted on its own, so no polynomial crosses a repeated X.
        foreach (var list1 in inputLists)
        {
            segmentsByRegressionPolynomial.AddRange(SplitListBySameRegressionLine(list1,maxVEd));
        }
        return segmentsByRegressionPolynomial;
    }

    private static List<VEdCurvePolynomial> SplitListBySameRegressionLine(List<SectionalForceForV2Calculation> inputList, double maxVEd)
    {
        var listOfSegments = new List<List<SectionalForceForV2Calculation>>();

        // Each pass either takes all remaining points when one curve fits them, or cuts where a
        // point leaves the quadratic through the first three; neighbouring pieces share their end
        // sample.
        List<SectionalForceForV2Calculation> remainingItems = inputList.ToList();
        // The loop runs while the pieces cover fewer points than the input, counting each shared
        // endpoint once, and at least 3 points remain; a segment of fewer than 3 points gets no
        // polynomial here.
        List<VEdCurvePolynomial> vEdCurvePolynomials = new List<VEdCurvePolynomial>();
        // Split Segments by regression Polynomial
        while (listOfSegments.SelectMany(item => item).Count() - listOfSegments.Count + 1 < inputList.Count && remainingItems.Count >= 3)
        {
            // A single curve through the first, middle and last point is tried only with 4 or more
            // points.
            var simpleVEdCurvePolynomial = remainingItems.Count >= 4 ? GetSimpleSegmentCheck(remainingItems, maxVEd) : null;

            // Default segmentation indices covering all remaining items
            List<int> finalSplitIndices = new List<int> { 0, remainingItems.Count() - 1 };

            // If no simple polynomial was found, proceed with full segmentation
            if (simpleVEdCurvePolynomial == null)
            {
                // Initial VEdCurvePolynomial
                simpleVEdCurvePolynomial = VEdCurvePolynomial.CreateWithoutXLimits(remainingItems.Take(3), maxVEd);
                finalSplitIndices = new List<int>(); // Reset indices only for full segmentation
                finalSplitIndices.Add(0);

                // Later points are tested against the quadratic through the first three; a cut is
                // only made if at least 3 points remain from i on, otherwise only index 0 is left
                // and all remaining points form one piece.
                for (int i = 3; i < remainingItems.Count; i++)
                {
                    var item = remainingItems[i];

                    bool pointOnPolynomial;
                    // Tests use normalized VEd, so the tolerances in IsPointOnPolynomial are
                    // fractions of maxVEd.
                    if (maxVEd != 0)
                    {
                        pointOnPolynomial = simpleVEdCurvePolynomial.IsPointOnPolynomial(item.X, item.VEd / maxVEd);
                    }
                    else
                    {
                        pointOnPolynomial = simpleVEdCurvePolynomial.IsPointOnPolynomial(item.X, item.VEd);
                    }
                    if (!pointOnPolynomial && remainingItems.Count - i >= 3)
                    {
                        // Segmentation occurs at the previous point = i - 1 because actual regression line should fit the found point. 
                        finalSplitIndices.Add(i - 1);
                        break;
                    }
                }
            }

            // Final cleanup of duplicate indices
            finalSplitIndices = finalSplitIndices.Distinct().ToList();
            // Two indices mean a cut, or the simple-curve case where the remainder keeps only the
            // last point and the loop ends. Example: 10 points with a miss at i = 5 give indices 0
            // and 4; points 0-4 form the piece and the remainder restarts at point 4 with 6
            // points.
            if (finalSplitIndices.Count == 2)
            {
                var countOfSegment = finalSplitIndices[1] - finalSplitIndices[0] + 1;
                var newList = remainingItems.Take(countOfSegment).ToList();
                listOfSegments.Add(newList);
                remainingItems = remainingItems.Skip(countOfSegment - 1).ToList();
                // Refit on the final piece with X limits, which may turn out to be a straight
                // line.
                simpleVEdCurvePolynomial = VEdCurvePolynomial.Create(newList, maxVEd);
            }
            else
            {
                // With only index 0 all remaining points form the last piece, after which the
                // coverage condition ends the loop.
                listOfSegments.Add(remainingItems);
                simpleVEdCurvePolynomial = VEdCurvePolynomial.Create(remainingItems, maxVEd);
            }

            vEdCurvePolynomials.Add(simpleVEdCurvePolynomial);

        }
        return vEdCurvePolynomials;
    }

    private static VEdCurvePolynomial GetSimpleSegmentCheck(
        List<SectionalForceForV2Calculation> currentList,
        double maxVEd)
    {
        // Three points fix the quadratic exactly; it is accepted only if every point of the list
        // lies on it.
        List<SectionalForceForV2Calculation> filteredValues = new()
        {
            currentList.First(), // Erster δ-Wert 
            currentList[currentList.Count() / 2], // Mittlerer δ-Wert 
            currentList.Last() // Letzter δ-Wert 
        };
        VEdCurvePolynomial simpleVEdCurvePolynomial = VEdCurvePolynomial.CreateWithoutXLimits(filteredValues, maxVEd);
        var isOnCurve = false;
        if (maxVEd != 0)
            isOnCurve = currentList.All(item => simpleVEdCurvePolynomial.IsPointOnPolynomial(item.X, item.VEd / maxVEd));
        else
            isOnCurve = currentList.All(item => simpleVEdCurvePolynomial.IsPointOnPolynomial(item.X, item.VEd));
        if (!isOnCurve)
            return null;
        return simpleVEdCurvePolynomial;
    }

    /// <summary>
    /// This function creates a connection between the polynomial group in this class. 
    /// The VEdCurveLines are normally merged together as polynomial. It is expected that the 
    /// line between two points is a regression line. 
    /// </summary>
    /// <param name="sectionalForces"></param>
    /// <param name="vEdCurvePolynomials"></param>
    /// <param name="maxVEd"></param>
    /// <returns></returns>
    private static List<VEdCurvePolynomial> InsertLinearRegressionBetweenPolynomials(
        List<SectionalForceForV2Calculation> sectionalForces,
        List<VEdCurvePolynomial> vEdCurvePolynomials,
        double maxVEd)
    {
        // Any exception while filling gaps returns the fitted polynomials unchanged, without
        // bridging lines.
        try
        {
            // Schritt 1: Liste der relevanten Punkte (X, VEd) erstellen
            var points = GetSectionalForcePoints(sectionalForces, vEdCurvePolynomials);


            var newVEdCurvePolynomials = new List<VEdCurvePolynomial>();

            // Walks consecutive point pairs: a pair matching one fitted polynomial keeps it, a
            // pair with equal X is skipped, and any other pair gets a straight line. Example:
            // polynomials on [0, 2] and [3, 5] give the pairs 0-0, 0-2, 2-3, 3-5 and 5-5, so only
            // 2-3 is bridged.
            for (int i = 1; i < points.Count; i++)
            {
                var point1 = points[i - 1];
                var point2 = points[i];

                var vEdCurvePolynomial = vEdCurvePolynomials.Find(item => item.X1 == point1.X && item.X2 == point2.X);
                if (vEdCurvePolynomial != null)
                {
                    newVEdCurvePolynomials.Add(vEdCurvePolynomial);
                }
                else if(!(point1.X == point2.X) && vEdCurvePolynomial == null)// No polynomial available in between. 
                {
                    //Creation of regression line
                    var xValues = new double[] { point1.X, point2.X };
                    // Two points give an exact line; values are divided by maxVEd to match the
                    // units of the fitted polynomials.
                    var yValues = new double[] { (point1.VEd / maxVEd), (point2.VEd / maxVEd) };
                    var polynomial = MathNet.Numerics.Fit.Polynomial(xValues, yValues, 1);
                    var newVEdCurvePolynomial = new VEdCurvePolynomial(polynomial[0], polynomial[1], 0, maxVEd);
                    newVEdCurvePolynomial.SetXValues(point1.X, point2.X);
                    newVEdCurvePolynomials.Add(newVEdCurvePolynomial);
                }
            }
            return newVEdCurvePolynomials;
        }
        catch
        {
            return vEdCurvePolynomials;
        }
    }
    /// <summary>
    /// Points in order: first sample, both ends of each polynomial in list order, last sample; the
    /// pairing step relies on the polynomials being in X order.
    /// </summary>
    private static List<(double X, double VEd)> GetSectionalForcePoints(List<SectionalForceForV2Calculation> sectionalForces, List<VEdCurvePolynomial> VEdCurvePolynomials)
    {
        var points = new List<(double X, double VEd)>();

        // Füge Randpunkt (0, VEd0) hinzu
        points.Add((sectionalForces.First().X, sectionalForces.First().VEd));

        // Füge existierende Polynome-Punkte hinzu
        foreach (var poly in VEdCurvePolynomials)
        {
            points.Add((poly.X1, poly.GetVEdAtX(poly.X1)));
            points.Add((poly.X2, poly.GetVEdAtX(poly.X2)));
        }

        // Füge Randpunkt (L, VEdL) hinzu
        points.Add((sectionalForces.Last().X, sectionalForces.Last().VEd));

        return points;
    }
    #endregion
    #endregion
}
