/*
 * Fills a summary control with a section's properties as label and value rows.
 */
using BelveZa.Timber.DesktopUI.Library.UIAddon;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.DesktopUI.Library.Extensions
{
    public static class SummerySectionExtension
    {
        public static void SetSectionInfo(this SummeryUC summeryUC, ITimberSection timberCalculation, ServiceClass? serviceClass = null)
        {
            List<SummeryViewModel> list = new();
            // The service class row comes first, and only when a value is given. Its text comes
            // from the enum's Description attribute through DescriptionString.
            if (serviceClass.HasValue)
                list.Add(new SummeryViewModel("Service Class",
                  ((Enum )serviceClass!).DescriptionString(),
                  "Black"));

            // Each property pair is already formatted with the shared unit converters for
            // geometry, area, section modulus and moment of inertia.
            var sections = timberCalculation.GetSectionParemeters(UnitService.GeometryConverter,
                                                                 UnitService.AreaConverter,
                                                                 UnitService.SectionModulusConverter,
                                                                 UnitService.MomentOfInertiaConverter);
            foreach ((string, string) section_x in sections)
            {
                list.Add(new SummeryViewModel(section_x.Item1,
                    section_x.Item2,
                    "Black"));
            }
            // Every row uses the colour "Black", and the whole list is passed in one call.
            summeryUC.SetResults(list);
        }
    }
}
