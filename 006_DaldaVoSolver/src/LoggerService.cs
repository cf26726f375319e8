/*
 * Captures a snapshot of each solver iteration and prints a short text summary to the debug
 * output. A Logger takes in the sectional forces, the elements and up to three imperfections
 * through LogCalculationResult. It stores a CalculationResult in Results only when a debugger is
 * attached or LoggerService.DoLogging is set. The result is then printed unless the stiffness type
 * set earlier by LogStiffnessType is "PreFire", so that call has to come first for the filter to
 * apply.
 */
using DaldaVo.Solver.Extensions;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.Imperfections;
using DaldaVo.Solver.Models.Results;
using MelsaBex.Library.Models;
using System.Diagnostics;

namespace DaldaVo.Solver;

public static class LoggerService
{
    /// <summary>
    /// This list is shared across the whole process, and List&lt;T&gt; does not synchronize access
    /// from several threads.
    /// </summary>
    public static List<Logger> Loggers = new List<Logger>();

    /// <summary>
    /// Turns on logging without a debugger; an attached debugger enables it anyway.
    /// </summary>
    public static bool DoLogging { get; set; } = false;
}


public class Logger
{
    /// <summary>
    /// Gains one entry per logged iteration and is never cleared in this class, so it grows for as
    /// long as logging runs.
    /// </summary>
    public List<CalculationResult> Results { get; private set; } = new();
    /// <summary>
    /// Null until LogStiffnessType runs; null is not "PreFire", so results still print.
    /// </summary>
    public string ConcreteStiffnessType { get; private set; }

    internal void LogStiffnessType(ConcreteStiffness concreteStiffnessType)
    {
        ConcreteStiffnessType = concreteStiffnessType.ToString();
    }

    internal void LogCalculationResult(
         int iteration,
         IEnumerable<SectionalForce> sectionalForces,
         IEnumerable<Element>? elements,
         Imperfection? initialImperfection,
         Imperfection? preFireImperfection,
         Imperfection? thermalImperfection
         )
    {
        // Otherwise nothing is enumerated or recorded.
        if (Debugger.IsAttached || LoggerService.DoLogging)
        {
            var forces = new List<SimpleSectionalForce>();
            foreach (var sectionalForce in sectionalForces)
            {
                SimpleSectionalForce simpleSectionalForce = new SimpleSectionalForce(
                    sectionalForce.Location,
                    sectionalForce.StrongAxisDeflection,
                    sectionalForce.WeakAxisDeflection,
                    sectionalForce.StrongAxisBendingMoment,
                    sectionalForce.WeakAxisBendingMoment);
                forces.Add(simpleSectionalForce);
            }

            var elementText = ConvertToElements(elements);
            // Imperfections are sampled only at these distinct stations, so forces at 0, 2.5 and 5
            // give three entries for each imperfection list.
            var locations = forces.Select(item => item.Location).Distinct();
            var initialImperfections = ConvertImperfectionToSimpleSectionalForce(initialImperfection, locations);
            var preFireImperfections = ConvertImperfectionToSimpleSectionalForce(preFireImperfection, locations);
            var thermalImperfections = ConvertImperfectionToSimpleSectionalForce(thermalImperfection, locations);
            CalculationResult result = new CalculationResult(
                iteration,
                forces,
                elementText,
                initialImperfections,
                preFireImperfections,
                thermalImperfections);
            Results.Add(result);

            // This compares against the enum name as a string; PreFire results are kept but not
            // printed.
            if (ConcreteStiffnessType != "PreFire")
            {
                result.WriteToDebugOutput();
            }
        }
    }

    /// <summary>
    /// A missing imperfection gives null, not an empty list, and WriteToDebugOutput relies on that
    /// to skip the Thermal line; the moments are NaN because only a deformation exists here.
    /// </summary>
    private IEnumerable<SimpleSectionalForce> ConvertImperfectionToSimpleSectionalForce(Imperfection imperfection, IEnumerable<double> locations)
    {
        if (imperfection == null)
            return null;

        var forces = new List<SimpleSectionalForce>();
        foreach (var location in locations)
        {
            var sectionalForce = new SimpleSectionalForce(
                location,
                imperfection.GetStrongAxisDeformationAt(location),
                imperfection.GetWeakAxisDeformationAt(location),
                Double.NaN, 
                Double.NaN);

            forces.Add(sectionalForce);
        }

        return forces;
    }

    /// <summary>
    /// A null input gives an empty list, so WriteToDebugOutput can loop over Elements without a
    /// null check.
    /// </summary>
    private IEnumerable<string> ConvertToElements(IEnumerable<Element>? elements)
    {
        var text = new List<string>();
        if (elements == null)
        {
            return text;
        }

        foreach (var element in elements)
        {
            text.Add(ConvertToElement(element));
        }
        return text;
    }

    private string ConvertToElement(MelsaBex.Library.Models.Element element)
    {
        double EIy = element.CrossSection.StrongAxisMomentOfInertia * element.Material.YoungsModulus;
        double EIz = element.CrossSection.WeakAxisMomentOfInertia * element.Material.YoungsModulus;
        double EIyz = element.CrossSection.CentrifugalMomentOfInertia * element.Material.YoungsModulus;

        // Prints the x range to three decimals and the stiffnesses divided by 1000 as whole
        // numbers, so EIy 2,500,000 shows as 2,500 with the current culture's separators. The
        // offsets are multiplied by 1000 to one decimal, with ytp taken from the weak-axis offset
        // and ztp from the strong-axis offset.
        return $"x = {element.StartNode.X.ToString("N3")}-{element.EndNode.X.ToString("N3")} - " +
            $"EIy = {(EIy/1000.0).ToString("N0")} - EIz = {(EIz / 1000.0).ToString("N0")} - EIyz = {(EIyz / 1000.0).ToString("N0")} - " +
            $"ytp = {(element.CrossSection.WeakAxisBendingCenterOffset * 1000.0).ToString("N1")} - ztp = {(element.CrossSection.StrongAxisBendingCenterOffset * 1000.0).ToString("N1")}";
    }
}


public class SimpleSectionalForce
{
    /// <summary>
    /// A NaN moment marks an entry that carries only a deformation.
    /// </summary>
    public SimpleSectionalForce(double location, double strongAxisDeflection, double weakAxisDeflection, double strongAxisBendingMoment = Double.NaN, double weakAxisBendingMoment = Double.NaN)
    {
        Location = location;
        StrongAxisDeflection = strongAxisDeflection;
        WeakAxisDeflection= weakAxisDeflection;
        StrongAxisBendingMoment = strongAxisBendingMoment;
        WeakAxisBendingMoment = weakAxisBendingMoment;
    }

    public double Location { get; }
    public double StrongAxisDeflection { get; }
    public double WeakAxisDeflection { get; }
    public double StrongAxisBendingMoment { get; }
    public double WeakAxisBendingMoment { get; }

    public override string ToString()
    {
        return $"{Location.ToString("N2")} \t {StrongAxisDeflection.ToString("N4")} \t {WeakAxisDeflection.ToString("N4")}";
    }
}

public class CalculationResult
{
    public CalculationResult(int iteration, IEnumerable<SimpleSectionalForce> sectionalForces, IEnumerable<string> elements, IEnumerable<SimpleSectionalForce> initialImperfection, IEnumerable<SimpleSectionalForce> preFireImperfection, IEnumerable<SimpleSectionalForce> thermalImperfection)
    {
        Iteration = iteration;
        SectionalForces = sectionalForces;
        Elements = elements;
        InitialImperfection = initialImperfection;
        PreFireImperfection = preFireImperfection;
        ThermalImperfection = thermalImperfection;
    }

    public int Iteration { get; }
    public IEnumerable<SimpleSectionalForce> SectionalForces { get; }
    public IEnumerable<string> Elements { get; }
    public IEnumerable<SimpleSectionalForce>? InitialImperfection { get; }
    public IEnumerable<SimpleSectionalForce>? PreFireImperfection { get; }
    public IEnumerable<SimpleSectionalForce>? ThermalImperfection { get; }

    /// <summary>
    /// Prints the element lines, then the stations with the largest resultant deflection and
    /// moment, then the largest thermal deflection when one exists.
    /// </summary>
    public void WriteToDebugOutput()
    {
        string text = $"Iteration: {this.Iteration}\n";
        foreach (var item in Elements)
        {
            text += item.ToString() + "\n";
        }

        // Ranks stations by squared resultant, which needs no square root: (0.003, 0.004) scores
        // 0.000025 and beats (0.001, 0.004) at 0.000017, then prints as 3.0 and 4.0. First throws
        // if the force list is empty.
        var result = SectionalForces.OrderByDescending(item => item.WeakAxisDeflection * item.WeakAxisDeflection + item.StrongAxisDeflection * item.StrongAxisDeflection).First();
        text += $"displacement {result.Location.ToString("N3")} {(result.StrongAxisDeflection*1000).ToString("N1")} {(result.WeakAxisDeflection*1000.0).ToString("N1")} \n";

        var moment = SectionalForces.OrderByDescending(item => item.WeakAxisBendingMoment* item.WeakAxisBendingMoment + item.StrongAxisBendingMoment * item.StrongAxisBendingMoment).First();
        // Only the winning station gets a square root: moments 3000 and 4000 give 5000, printed as
        // 3.0, 4.0 and 5.0.
        double resBendingMoment = Math.Sqrt(moment.WeakAxisBendingMoment * moment.WeakAxisBendingMoment + moment.StrongAxisBendingMoment * moment.StrongAxisBendingMoment);
        text += $"Bending Moment {moment.Location.ToString("N3")} {(moment.StrongAxisBendingMoment / 1000.0).ToString("N1")} {(moment.WeakAxisBendingMoment / 1000.0).ToString("N1")} {(resBendingMoment / 1000.0).ToString("N1")} \n";

        if (ThermalImperfection != null)
        {
            var thermalResult = ThermalImperfection.OrderByDescending(item => item.WeakAxisDeflection * item.WeakAxisDeflection + item.StrongAxisDeflection * item.StrongAxisDeflection).First();
            text += $"Thermal: {thermalResult.Location.ToString("N3")} {(thermalResult.StrongAxisDeflection * 1000).ToString("N1")} {(thermalResult.WeakAxisDeflection * 1000.0).ToString("N1")} \n";
        }

        Debug.WriteLine(text);
    }
}
