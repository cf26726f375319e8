/*
 * Splits a sequence into several TableData objects, each built by a caller-supplied factory,
 * either by a fixed number of items per table or by a height limit. Null or empty input yields an
 * empty list in both methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Documentation.Library.Documentation.Models;

namespace DaldaVo.Documentation.Library.Documentation.Service
{
    internal static class TableDataFactory
    {
        internal static List<TableData> CreateTableDataWithMaxRows<T>(IEnumerable<T> input, PDFUnitService unitService,
            Func<IEnumerable<T>, PDFUnitService, TableData> createTableData, int maxRowsInTable = 20)
        {
            var result = new List<TableData>();
            if (input == null || !input.Any())
            {
                return result;
            }

            var inputList = input.ToList();
            // Fixed-size chunks: for example, 45 items with the default of 20 give tables of items
            // 0–19, 20–39 and 40–44. A null table from the factory is dropped.
            for (var i = 0; i < inputList.Count; i += maxRowsInTable)
            {
                var partialInput = inputList.Skip(i).Take(maxRowsInTable);
                var tableData = createTableData(partialInput, unitService);
                if (tableData != null)
                    result.Add(tableData);
            }

            return result;
        }

        internal static List<TableData> CreateTableDataWithMaxHeight<T>(IEnumerable<T> input, PDFUnitService unitService,
            Func<IEnumerable<T>, PDFUnitService, TableData> createTableData, int maxTableHeight = 300)
            //300 points equal 10.5cm
        {
            var result = new List<TableData>();
            if (input == null || !input.Any())
            {
                return result;
            }

            // The whole input is built once first, and if it stays under the limit it is returned
            // as a single table with no splitting.
            var tableData = createTableData(input, unitService);

            if (tableData.TotalHeight < maxTableHeight)
            {
                result.Add(tableData);
                return result;
            }

            var partialResult = new List<T>();

            var inputList = input.ToList();
            // Greedy pass: each item is tried on the current group by rebuilding the table, and if
            // that exceeds the limit the group is closed and the item starts a new one. An item
            // too tall on its own still ends up alone in its own table.
            foreach (var item in inputList)
            {
                var partialInput = partialResult.Concat(new[] { item });
                var partialTableData = createTableData(partialInput, unitService);
                if (partialTableData.TotalHeight <= maxTableHeight)
                {
                    partialResult.Add(item);
                }
                else
                {
                    if (partialResult.Any())
                        result.Add(createTableData(partialResult, unitService));

                    partialResult = new List<T>() { item };
                }
            }

            if (partialResult.Any())
                result.Add(createTableData(partialResult, unitService));

            return result;
        }
    }
}
