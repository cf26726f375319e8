using BelveZa.Library.Models.Equations;
using BelveZa.Library.Services;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Library.Models;

public static class DesignCalculationExtensions
{
    /// <summary>
    /// This reduces a calculation to what a caller needs to go on. OkToContinue is true only when
    /// the input is valid and Utilization is not NaN, and then the message is empty. Otherwise
    /// Utilization is NaN and the caller's message is returned.
    /// </summary>
    public static (bool OkToContinue, double Utilization, string ErrorMessage) GetCalculationParameters(
        this IDesignCalculation calculation,
        string errorMessageIfError)
    {
        bool okToContinue = false;
        double utilization = double.NaN;
        string errorMessage = errorMessageIfError;

        // Utilization is not read at all when the input is invalid.
        if (calculation.ValidInput)
        {
            // Only NaN counts as no result, and any other value is passed through unchanged.
            if (!double.IsNaN(calculation.Utilization))
            {
                okToContinue = true;
                utilization = calculation.Utilization;
                errorMessage = "";
            }
        }

        return (okToContinue, utilization, errorMessage);
    }
}

/// <summary>
/// Represents a design calculation that can be used to check the structural performance of a beam element according to the relevant code requirements.
/// </summary>
public interface IDesignCalculation
{
    /// <summary>
    /// The equation number of the calculation, for display in the calculation report
    /// </summary>
    public int EquationNo { get; }

    /// <summary>
    /// A short description of the calculation
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// The error message, if any occurred during the calculation
    /// </summary>
    public string ErrorMessage { get; }

    /// <summary>
    /// The value of the character along the longitudianl axis of the beam of the design rule
    /// </summary>
    public double? GetLocationValue() => null;

    /// <summary>
    /// A boolean indicating if the calculation has been executed with valid input data
    /// </summary>
    public bool ValidInput { get; }

    /// <summary>
    /// The calculated utilization
    /// </summary>
    public double Utilization { get; }

    /// <summary>
    /// A boolean indicating if the calculation has been completed successfully
    /// </summary>
    public bool Calculated { get; }

    /// <summary>
    /// Returns the equation used to compute the utilization in LaTeX format, with the results of the calculation
    /// </summary>
    /// <param name="unitConverter">The optional unit converter to use for displaying units</param>
    /// <returns>The equation string</returns>
    string GetUtilizationLatexStringWithResults(IUnitConverter<Number>? unitConverter = null);

    /// <summary>
    /// Returns the utilization calculation as an on-demand <see cref="EquationBlock"/> description.
    /// </summary>
    /// <remarks>
    /// Design rules override this to supply their equations; the default returns null.
    /// </remarks>
    public EquationBlock? GetEquationBlock(LoadCombination loadCombination, IUnitService unitService) => null;

    /// <summary>
    /// Returns the utilization calculation as an <see cref="EquationBlock"/>, falling back to an error
    /// or a reduced block when no equations are available
    /// </summary>
    /// <param name="loadCombination">The load combination being checked</param>
    /// <param name="unitService">The unit service used to display the results</param>
    public EquationBlock ToEquationBlock(LoadCombination loadCombination, IUnitService unitService)
    {
        // The utilization line is built before the Calculated check because both the error block
        // and the fallback block carry it. The utilization string is therefore requested even for
        // an uncalculated check.
        var utilization = new EquationLine(
            GetUtilizationLatexStringWithResults(unitService.UtilizationConverter),
            EquationRole.Utilization);

        // An uncalculated check never reaches GetEquationBlock.
        if (!Calculated)
            return EquationBlock.Error(Description, ErrorMessage, utilization);

        // A null block from GetEquationBlock falls back to the utilization line and the location,
        // with no checked inputs.
        return GetEquationBlock(loadCombination, unitService)
               ?? EquationBlock.Fallback(
                   Description,
                   utilization,
                   GetLocationInfo(loadCombination, unitService),
                   message: "Calculation details not available");
    }

    /// <summary>
    /// This method returns the location information identity - Location and design situation influence -
    /// and, optionally, the checked inputs that led to the location of the utilization ratio
    /// </summary>
    /// <param name="loadCombination">The load combination being checked</param>
    /// <param name="unitService">The unit service used to format the location</param>
    /// <param name="inputs">The checked inputs that led to the location, displayed in the inputs column of the calculation report</param>
    public LocationInfo GetLocationInfo(LoadCombination? loadCombination, IUnitService unitService, params DetailItem[] inputs)
    {
        // Location
        string? location = null;
        var locationValue = GetLocationValue();

        if (locationValue != null)
        {
            // A failing location format is swallowed and the location stays null, so the block is
            // still built.
            try
            {
                location = unitService.XAxesConverter.GetDisplayString(locationValue.Value);
            }
            catch
            {
                // ignore location formatting errors
            }
        }

        // Only the Location text of the beam location is kept, and a null load combination passes
        // a null name.
        string designSituationInfluence = LocationInfo
            .ForBeamLocation(location, loadCombination?.Name)
            .Location;

        return LocationInfo.For(designSituationInfluence, inputs);
    }
}
