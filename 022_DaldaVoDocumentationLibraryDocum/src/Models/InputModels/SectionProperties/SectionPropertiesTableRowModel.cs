/*
 * An empty abstract base that lets one list hold concrete, steel and timber property rows.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties
{
    public abstract class SectionPropertiesTableRowModel
    {
        protected SectionPropertiesTableRowModel()
        {

        }
    }
}
