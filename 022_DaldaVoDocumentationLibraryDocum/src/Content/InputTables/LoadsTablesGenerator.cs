/*
 * Gathers the input tables for every load kind into one list, in a fixed order: load cases, normal
 * point loads, point loads, then distributed loads. Each builder receives its own input and the
 * shared unit service, and results that are null or empty are skipped. When anything was produced,
 * all headings are cleared and only the first table gets the "Loads" heading, so the group prints
 * under a single title. With nothing produced the method returns null rather than an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using DaldaVo.Documentation.Library.Documentation.Service;

#nullable enable

namespace DaldaVo.Documentation.Library.Documentation.Content.InputTables
{
    internal class LoadsTablesGenerator
    {
        /// <summary>
        /// One builder per table type, created once with this generator and reused on every call.
        /// </summary>
        private readonly LoadCasesTable _loadCasesTable = new LoadCasesTable();
        private readonly PointLoadsTable _pointLoadsTable = new PointLoadsTable();
        private readonly NormalPointLoadsTable _normalPointLoadsTable = new NormalPointLoadsTable();
        private readonly DistributedLoadsTable _distributedLoadsTable = new DistributedLoadsTable();

        private string heading = "Loads";

        internal List<TableData>? GetTablesData(IEnumerable<PointLoadTableRowModel>? pointLoads, IEnumerable<NormalPointLoadTableRowModel>? normalPointLoads, IEnumerable<DistributedLoadTableRowModel>? distributedLoads, IEnumerable<LoadTableRowModel>? loads, PDFUnitService unitService)
        {
            var tableDatas = new List<TableData>();

            var loadCasesTableData = _loadCasesTable.GetTableData(loads, unitService);
            // The load case table is added only when it exists and actually carries a Table.
            if (loadCasesTableData != null && loadCasesTableData.Table != null)
                tableDatas.Add(loadCasesTableData);

            var normalPointLoadsTableDatas = _normalPointLoadsTable.GetTableData(normalPointLoads, unitService);
            if (normalPointLoadsTableDatas != null && normalPointLoadsTableDatas.Any())
                tableDatas.AddRange(normalPointLoadsTableDatas);

            var pointLoadsTableDatas = _pointLoadsTable.GetTableData(pointLoads, unitService);
            if (pointLoadsTableDatas != null && pointLoadsTableDatas.Any())
                tableDatas.AddRange(pointLoadsTableDatas);

            var distributedLoadsTableDatas = _distributedLoadsTable.GetTableData(distributedLoads, unitService);
            if (distributedLoadsTableDatas != null && distributedLoadsTableDatas.Any())
                tableDatas.AddRange(distributedLoadsTableDatas);

            if (tableDatas != null && tableDatas.Count > 0)
            {
                // Clearing first overrides any heading a builder set, so only the first entry in
                // the combined list carries a title.
                tableDatas.ForEach(item => item.Heading = "");
                tableDatas.First().Heading = heading;
                return tableDatas;
            }
            else
            {
                return null;
            }
        }
    }
}
