/*
 * Builds the two sectional-force tables for a load combination's result points: one for the strong
 * axis (N, V_z, M_y, u_z) and one for the weak axis (N, V_y, M_z, u_y). GetTableData calls both
 * builders and wraps each table in a TableData with an estimated height. Each builder sorts the
 * data points by position and looks up the sectional forces at each point. It writes one
 * right-aligned row per result and keeps a running line count, which returnTableData turns into a
 * height using the shared StyleService line height and padding.
 */
using MigraDocCore.DocumentObjectModel.Tables;
using DaldaVo.Documentation.Library.Documentation.Helpers;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Service;
using DaldaVo.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Content.LoadCombinationResultTables;

internal class DataPointsTable
{
    /// <summary>
    /// Shared style service that supplies the normal line height and the per-cell line estimates
    /// used for the height calculation.
    /// </summary>
    private readonly StyleService _styleService = StyleService.GetInstance();

    /// <summary>
    /// Returns the strong-axis entry first and the weak-axis entry second, leaving out either one
    /// whose builder declined. It returns null rather than an empty list when either input list is
    /// null or empty. The list can still be empty when both builders decline.
    /// </summary>
    internal List<TableData?> GetTableData(
        List<DataPointModel>                dataPoint,
        List<SectionalForceResultModel>     sectionalForceResults,
        PDFUnitService unitService)
    {
        if (dataPoint == null || dataPoint.Count == 0 || sectionalForceResults == null || sectionalForceResults.Count == 0)
        {
            return null;
        }
        var                              list          = new List<TableData?>();
        (Table? firstTable, int firstLines) = GetStrongDataPointsTable(dataPoint, sectionalForceResults,                    unitService);
        (Table? secondTable, int secondLines) = GetWeakDataPointsTable(dataPoint,   sectionalForceResults,                  unitService);
        // The builders return a null table when they decline, and returnTableData turns that into
        // a null entry, which the filter below removes.
        list.Add(returnTableData(firstTable!, firstLines));
        list.Add(returnTableData(secondTable!, secondLines));
        return list.Where(item => item != null).Cast<TableData?>().ToList();
    }

    private TableData? returnTableData(Table table, int lines)
    {
        if (table != null)
        {
            // Height is the counted text lines times the normal line height, plus one padding per
            // row and one extra. Example: a header counted as 2 lines plus three one-line rows
            // gives lines = 5 and Rows.Count = 4, so the height is 5 line heights plus 5 paddings.
            var lineHeight = (lines * _styleService.GetNormalStyleLineHeight()) + ((table.Rows.Count + 1) * Constants.LineHeightPadding);

            TableData tableData = new()
            {
                Table       = table,
                Heading     = "",
                TotalHeight = lineHeight,
            };
            return tableData;
        }
        return null;
    }

    /// <summary>
    /// Returns the table together with the line count that the height estimate needs, or (null, 0)
    /// when there is nothing to show for the strong axis.
    /// </summary>
    internal (Table? table, int lines) GetStrongDataPointsTable(List<DataPointModel> dataPoints,
                                                                List<SectionalForceResultModel> sectionalForceResults,
                                                                PDFUnitService unitService)
    {
        // The table is built when any result has a nonzero strong-axis shear, deflection or
        // moment. It is also built when a result has a nonzero normal force and all weak-axis
        // values are zero. This puts pure axial results in this table, because the weak-axis table
        // does not accept them.
        if (dataPoints == null || dataPoints.Count <= 0 || sectionalForceResults == null ||
            sectionalForceResults.Count <= 0 ||
            (!sectionalForceResults.Any(item =>
                 !(item.StrongAxisShearForce == 0 && item.StrongAxisDeflection == 0) ||
                 !(item.StrongAxisBendingMoment == 0)) && !sectionalForceResults.Any(item =>
                 item.NormalForce != 0 && item.WeakAxisShearForce == 0 && item.WeakAxisDeflection == 0 &&
                 item.WeakAxisBendingMoment == 0)))
        {
            return (null, 0);
        }
        var lines = 0;

        // Sorting by xActual makes the rows run along the member in increasing position, whatever
        // order the caller supplies.
        dataPoints  = dataPoints.OrderBy(item => item.xActual).ToList();
        var widths = new[] { 1.2, 1.2, 1.2, 1.2, 1.2 };
        var xTable = TableFactory.SetupStandardInputTable(widths);
        // Header row 0 comes from the table factory; each column label carries the display unit of
        // the converter that formats that column's values.
        xTable.Rows[0].Cells[0].AddParagraph($"x [{unitService.XAxesConverter.DisplayUnit}]");
        xTable.Rows[0].Cells[1].Add(new CustomParagraph($"N [{unitService.ForceConverter.DisplayUnit}]", null).Paragraph);
        xTable.Rows[0].Cells[2].Add(new CustomParagraph($"V_{{z}} [{unitService.ForceConverter.DisplayUnit}]", null).Paragraph);
        xTable.Rows[0].Cells[3].Add(new CustomParagraph($"M_{{y}} [{unitService.BendingMomentConverter.DisplayUnit}]", null).Paragraph);
        xTable.Rows[0].Cells[4].Add(new CustomParagraph($"u_{{z}} [{unitService.GeometryConverter.DisplayUnit}]", null).Paragraph);
        // The header is counted as two lines in the height estimate, not one.
        lines += 2;
        foreach (var dataPoint in dataPoints)
        {
            // Each data point's results are looked up by position and copied into a fresh list.
            // With no match the list is empty and the point adds no rows; a point repeated at the
            // same xActual adds its rows again.
            var sectionalForceResultList =
                GetSectionalForceAtLocation(
                    sectionalForceResults?.GetSectionalForceAtLocation(dataPoint.xActual) ?? new List<SectionalForceResultModel>());
            
            foreach (var sectionalForce in sectionalForceResultList)
            {
                var lineList = new List<int>();
                var row = xTable.AddRow();
                // The location is followed by " (-)" or " (+)" when exactly two results share this
                // position, marking the two sides of the point.
                var xValue = $"{unitService.XAxesConverter.GetDisplayString(sectionalForce.Location)}{xExtensionString(sectionalForce, sectionalForceResultList)}";
                row.Cells[0].AddParagraph(xValue);
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                // Each cell's wrap is estimated from its column width and text in the normal font;
                // the tallest cell decides the row's line count.
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[0].Column.Width.Centimeter, xValue, _styleService.GetNormalStyleFont));

                var nValue = $"{unitService.ForceConverter.GetDisplayString(sectionalForce.NormalForce)}";
                row.Cells[1].AddParagraph(nValue);
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[1].Column.Width.Centimeter, nValue, _styleService.GetNormalStyleFont));

                var vValue =
                    $"{unitService.ForceConverter.GetDisplayString(sectionalForce.StrongAxisShearForce)}";
                row.Cells[2].AddParagraph(vValue);
                row.Cells[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[2].Column.Width.Centimeter, vValue, _styleService.GetNormalStyleFont));

                var mValue =
                    $"{unitService.BendingMomentConverter.GetDisplayString(sectionalForce.StrongAxisBendingMoment)}";
                row.Cells[3].AddParagraph(mValue);
                row.Cells[3].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[3].Column.Width.Centimeter, mValue, _styleService.GetNormalStyleFont));

                var uZValue =
                    $"{unitService.GeometryConverter.GetDisplayString(sectionalForce.StrongAxisDeflection)}";
                row.Cells[4].AddParagraph(uZValue);
                row.Cells[4].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[4].Column.Width.Centimeter, uZValue, _styleService.GetNormalStyleFont));
                // A row always counts at least one line, even when every estimate returns zero.
                lines += Math.Max(lineList.Max(), 1);
            }
        }

        return (xTable, lines);
    }

    /// <summary>
    /// Mirrors the strong-axis builder but reads the weak-axis shear, moment and deflection, and
    /// has its own rule for when to build the table.
    /// </summary>
    internal (Table? table, int lines) GetWeakDataPointsTable(List<DataPointModel> dataPoints,
                                                              List<SectionalForceResultModel> sectionalForceResults,
                                                              PDFUnitService unitService)
    {
        // The table is built only when a result has a nonzero weak-axis shear, deflection or
        // moment; results carrying only normal force appear in the strong-axis table instead.
        if (dataPoints == null || dataPoints.Count <= 0 || sectionalForceResults == null ||
            sectionalForceResults.Count <= 0 ||
            !sectionalForceResults.Any(item =>
                !(item.WeakAxisShearForce == 0 && item.WeakAxisDeflection == 0) ||
                !(item.WeakAxisBendingMoment == 0)))
        {
            return (null, 0);
        }
        var lines = 0;

        dataPoints  = dataPoints.OrderBy(item => item.xActual).ToList();
        var widths = new[] { 1.2, 1.2, 1.2, 1.2, 1.2 };
        var yTable = TableFactory.SetupStandardInputTable(widths);
        yTable.Rows[0].Cells[0].AddParagraph($"x [{unitService.XAxesConverter.DisplayUnit}]");
        yTable.Rows[0].Cells[1].Add(new CustomParagraph($"N [{unitService.ForceConverter.DisplayUnit}]", null).Paragraph);
        yTable.Rows[0].Cells[2].Add(new CustomParagraph($"V_{{y}} [{unitService.ForceConverter.DisplayUnit}]", null).Paragraph);
        yTable.Rows[0].Cells[3].Add(new CustomParagraph($"M_{{z}} [{unitService.BendingMomentConverter.DisplayUnit}]", null).Paragraph);
        yTable.Rows[0].Cells[4].Add(new CustomParagraph($"u_{{y}} [{unitService.GeometryConverter.DisplayUnit}]", null).Paragraph);
        // The header is counted as two lines here as well, so both tables are sized the same way.
        lines += 2;
        foreach (var dataPoint in dataPoints)
        {
            // Same lookup-and-copy as in the strong-axis table; an empty lookup adds no rows.
            var sectionalForceResultList =
                GetSectionalForceAtLocation(
                    sectionalForceResults?.GetSectionalForceAtLocation(dataPoint.xActual) ?? new List<SectionalForceResultModel>());

            foreach (var sectionalForce in sectionalForceResultList)
            {
                var lineList = new List<int>();
                var row = yTable.AddRow();
                var xValue = $"{unitService.XAxesConverter.GetDisplayString(sectionalForce.Location)}{xExtensionString(sectionalForce, sectionalForceResultList)}";
                row.Cells[0].AddParagraph(xValue);
                row.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[0].Column.Width.Centimeter, xValue, _styleService.GetNormalStyleFont));

                var nValue = $"{unitService.ForceConverter.GetDisplayString(sectionalForce.NormalForce)}";
                row.Cells[1].AddParagraph(nValue);
                row.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[1].Column.Width.Centimeter, nValue, _styleService.GetNormalStyleFont));

                var vValue =
                    $"{unitService.ForceConverter.GetDisplayString(sectionalForce.WeakAxisShearForce)}";
                row.Cells[2].AddParagraph(vValue);
                row.Cells[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[2].Column.Width.Centimeter, vValue, _styleService.GetNormalStyleFont));

                var mValue =
                    $"{unitService.BendingMomentConverter.GetDisplayString(sectionalForce.WeakAxisBendingMoment)}";
                row.Cells[3].AddParagraph(mValue);
                row.Cells[3].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[3].Column.Width.Centimeter, mValue, _styleService.GetNormalStyleFont));

                var uZValue =
                    $"{unitService.GeometryConverter.GetDisplayString(sectionalForce.WeakAxisDeflection)}";
                row.Cells[4].AddParagraph(uZValue);
                row.Cells[4].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
                lineList.Add(_styleService.GetEstimatedNumberOfLinesFromCm(
                                                                           row.Cells[4].Column.Width.Centimeter, uZValue, _styleService.GetNormalStyleFont));
                // As in the strong-axis table, the tallest cell sets the row's line count, with a
                // minimum of one.
                lines += Math.Max(lineList.Max(), 1);
            }
        }

        return (yTable, lines);
    }

    /// <summary>
    /// Gives the x-cell suffix: " (-)" for the first and " (+)" for the last of exactly two results
    /// at a location. For one, three or more results the suffix is empty. The item is compared
    /// against the same list the row loop walks, so each of the two entries matches its own
    /// position.
    /// </summary>
    private string xExtensionString(SectionalForceResultModel currentSectionalForce,
                                    List<SectionalForceResultModel> sectionalForceResults)
    {
        if (sectionalForceResults != null && sectionalForceResults.Count == 2)
        {
            if (currentSectionalForce == sectionalForceResults.First())
            {
                return " (-)";
            }

            if (currentSectionalForce == sectionalForceResults.Last())
            {
                return " (+)";
            }
        }

        return "";
    }

    /// <summary>
    /// Materialises the lookup result as new SectionalForceResultModel objects, copying only
    /// location, normal force and the three strong-axis and three weak-axis values. Rows are then
    /// formatted from these copies, and the x-suffix check compares against this list.
    /// </summary>
    private static List<SectionalForceResultModel> GetSectionalForceAtLocation(IEnumerable<SectionalForceResultModel> sectionalForceResults)
    {
        var resultList = new List<SectionalForceResultModel>();

        foreach (var sectionalForceResult in sectionalForceResults)
        {
            resultList.Add(new SectionalForceResultModel
            {
                Location                = sectionalForceResult.Location,
                NormalForce             = sectionalForceResult.NormalForce,
                StrongAxisBendingMoment = sectionalForceResult.StrongAxisBendingMoment,
                StrongAxisDeflection    = sectionalForceResult.StrongAxisDeflection,
                StrongAxisShearForce    = sectionalForceResult.StrongAxisShearForce,
                WeakAxisBendingMoment   = sectionalForceResult.WeakAxisBendingMoment,
                WeakAxisDeflection      = sectionalForceResult.WeakAxisDeflection,
                WeakAxisShearForce      = sectionalForceResult.WeakAxisShearForce
            });
        }

        return resultList;
    }
}
