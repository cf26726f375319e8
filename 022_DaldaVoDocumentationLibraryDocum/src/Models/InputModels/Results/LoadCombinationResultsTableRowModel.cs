/*
 * A results row for one load combination. It adds the combination name and a list of child result
 * rows to the base type, design check and colour.
 */
using System.Collections.Generic;

namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.Results
{
    public class LoadCombinationResultsTableRowModel : ResultsTableRowModel
    {
        public LoadCombinationResultsTableRowModel(
            string loadCombination,
            string type,
            string designCheck,
            string designCheckColor) : base(type, designCheck, designCheckColor)
        {
            LoadCombination = loadCombination;
            // Starts as an empty list so child rows can be added at once. Despite the nullable
            // annotation, the constructor never leaves it null.
            AdditionalResultsTableRowModels = new List<ResultsTableRowModel>();
        }

        internal string LoadCombination { get; }
        public List<ResultsTableRowModel>? AdditionalResultsTableRowModels { get; }

    }
}
