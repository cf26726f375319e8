/*
 * Builds the location label for a calculation result, as "x = <position>, <combination name>",
 * with the position formatted by the given length converter.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.DesktopUI.Library.Extensions
{
    internal static class ITimberCalculationExtensions
    {
        internal static string GetLocationString(this ITimberCalculation model, LoadCombination?LoadCombination, IUnitConverter<Lenght> xAxesConverter)
        {
            try
            {
                if (model?.BeamSection?.SectionalForce is not null)
                {
                    if (LoadCombination is not null && LoadCombination.Name is not null)
                        return $"x = {xAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}, {LoadCombination.Name}";
                    else
                        return $"x = {xAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X)}";
                }
            }
            catch { }
            // This is reached when the section or its sectional force is null, or when any
            // exception is thrown. It returns the combination name alone, or an empty string when
            // there is no combination.
            return LoadCombination is not null?LoadCombination.Name:"";
        }
    }
}
