/*
 * Turns a column's properties into string tags: the material type first, then the section labels.
 * Both are chosen by pattern matching on the runtime subtype, and unrecognised subtypes fall back
 * to an "Unknown" label instead of throwing. Steel columns ask the steel service singleton for the
 * section object, so they yield three tags, while timber and concrete columns yield two.
 */
using DaldaVo.DesktopUI.Enums;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Services;
using System.Collections.Generic;

namespace DaldaVo.DesktopUI.Extensions;
internal static class ColumnPropertiesExtension
{
    internal static string[] GetColumnPropertiesTagsForExceptionless(this ColumnProperties ColumnProperties)
    {
        string MaterialType = GetColumnMaterialTypeAsString(ColumnProperties);
        string[] SectionNames = GetColumnSectionNamesForExceptionless(ColumnProperties);
        // The material tag comes first; for example, a timber column with section name S gives
        // "Timber" followed by S.
        return [MaterialType, .. SectionNames];
    }

    internal static string GetColumnMaterialTypeAsString(this ColumnProperties columnProperties) => GetColumnMaterialType(columnProperties).ToString();

    internal static BeamMaterialType GetColumnMaterialType(this ColumnProperties columnProperties)
    {
        return columnProperties switch
        {
            SteelColumnProperties steelColumnProperties => BeamMaterialType.Steel,
            TimberColumnProperties timberColumnProperties => BeamMaterialType.Timber,
            ConcreteColumnProperties concreteColumnProperties => BeamMaterialType.Concrete,
            _ => BeamMaterialType.Unknown
        };
    }

    internal static string[] GetColumnSectionNamesForExceptionless(this ColumnProperties columnProperties)
    {
        return columnProperties switch
        {
            TimberColumnProperties timberColumnProperties => new[] { timberColumnProperties.SectionName },
            ConcreteColumnProperties concreteColumnProperties => new[] { GetConcreteColumnSectionNamesForExceptionless(concreteColumnProperties) },
            SteelColumnProperties steleColumnProperties => GetSteelColumnSectionNamesForExceptionless(steleColumnProperties),
            _ => new[] { "Unknown" }
        };
    }

    private static string[] GetSteelColumnSectionNamesForExceptionless(SteelColumnProperties steelColumn)
    {
        var listOfSections = new List<string>();

        var service = SteelService.GetInstance();
        listOfSections.Add(steelColumn.SectionName);
        // The third tag is the type name of the section object the service returns for that name,
        // not the name again.
        listOfSections.Add(service.GetSteelSection(steelColumn.SectionName).GetType().Name);

        return listOfSections.ToArray();
    }

    private static string GetConcreteColumnSectionNamesForExceptionless(ConcreteColumnProperties concreteColumn)
    {
        // The fallback keeps the full runtime type so unrecognised concrete subtypes can still be
        // told apart.
        return concreteColumn switch
        {
            ConcreteWallProperties => "Wall",
            RectangularConcreteColumnProperties => "Rectangular",
            RoundConcreteColumnProperties => "Round",
            _ => $"Unknown {concreteColumn.GetType()}"
        };
    }
}
