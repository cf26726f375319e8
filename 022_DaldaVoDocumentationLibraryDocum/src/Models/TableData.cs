/*
 * Bundles a MigraDoc table with its total height and a heading that defaults to an empty string.
 */
using MigraDocCore.DocumentObjectModel.Tables;

namespace DaldaVo.Documentation.Library.Documentation.Models
{
    class TableData
    {
        internal Table Table { get; set; }
        internal double TotalHeight { get; set; }
        internal string Heading { get; set; } = "";
    }
}
