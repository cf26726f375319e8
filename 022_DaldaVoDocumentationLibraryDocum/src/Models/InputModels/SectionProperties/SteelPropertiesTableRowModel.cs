/*
 * A steel section-properties row holding the section and the steel grade as text. Both are
 * read-only and readable only inside this assembly.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties
{
    public class SteelPropertiesTableRowModel : SectionPropertiesTableRowModel
    {
        public SteelPropertiesTableRowModel(
            string section,
            string steelGrade)
        {
            Section = section;
            SteelGrade = steelGrade;
        }

        internal string Section { get; }
        internal string SteelGrade { get; }
    }
}
