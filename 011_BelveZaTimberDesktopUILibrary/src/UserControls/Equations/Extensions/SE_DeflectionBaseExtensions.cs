/*
 * Gives SE_DeflectionBase a method that builds its relative deflection LaTeX string, asking for
 * results only when a load combination is given and has a non-null name.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Models;
using BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions
{
    public static class SE_DeflectionBaseExtensions
    {
        public static string GetUtilizationLatexString(this SE_DeflectionBase model, LoadCombination loadCombination, IUnitConverter<Number> unitConverter, IUnitConverter<Lenght> geometryConverter)
        {
            bool hasResult = loadCombination is not null && loadCombination.Name is not null;
            return model.GetRelativeDeflectionLatexStringWithResults(unitConverter, geometryConverter, hasResult);
        }
    }
}
