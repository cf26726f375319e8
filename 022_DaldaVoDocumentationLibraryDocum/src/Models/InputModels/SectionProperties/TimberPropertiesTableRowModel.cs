/*
 * A timber section-properties row holding the section and the timber grade as text. Both are
 * read-only and readable only inside this assembly.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties
{
    public class TimberPropertiesTableRowModel : SectionPropertiesTableRowModel
    {
        public TimberPropertiesTableRowModel(
            string section,
            string timberGrade)
        {
            Section = section;
            TimberGrade = timberGrade;
        }

        internal string Section { get; }
        internal string TimberGrade { get; }
    }
}
