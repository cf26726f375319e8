/*
 * A base results row holding a check type, the design check text and its colour, all as strings.
 * All three are read-only and internal to this assembly.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.Results
{
    public class ResultsTableRowModel
    {
        public ResultsTableRowModel(
            string type,
            string designCheck,
            string designCheckColor)
        {
            Type = type;
            DesignCheck = designCheck;
            DesignCheckColor = designCheckColor;
        }

        internal string Type { get; }
        internal string DesignCheck { get; }
        internal string DesignCheckColor { get; }
    }
}
