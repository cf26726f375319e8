/*
 * Builds a three-column summary of the extreme sectional results along a member. For each of
 * normal force, the two shear forces, the two bending moments and the two deflections it adds a
 * Min and a Max row, each holding the value and the x location where that value occurs.
 * GetTableData checks the input, GetSectionalForceTable fills the table row by row through
 * setTableRowValue, and ReturnTableData wraps the table with an estimated height. Values are
 * formatted by the unit service's converters, which also give the x unit shown in the header.
 * Extremes that round to zero at six decimals are left out, so the table holds between zero and
 * fourteen data rows under its header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Service;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;
using Row = MigraDocCore.DocumentObjectModel.Tables.Row;

namespace DaldaVo.Documentation.Library.Documentation.Content.LoadCombinationResultTables;

internal class SectionalForceResultTable
{
    /// <summary>
    /// Shared style instance; its normal line height is the per-row unit in the height estimate.
    /// </summary>
    private readonly StyleService _styleService = StyleService.GetInstance();

    internal TableData? GetTableData(IEnumerable<SectionalForceResultModel> sectionalForceResults, PDFUnitService unitService)
    {
        // Null or empty input gives null rather than a table with only a header.
        if ( sectionalForceResults != null && sectionalForceResults.Count() > 0 )
        {
            var sectionalForceTable = GetSectionalForceTable(sectionalForceResults, unitService);
            var tableData = ReturnTableData(sectionalForceTable);

            return tableData;
        }

        return null;
    }

    private TableData? ReturnTableData(Table table)
    {
        if ( table != null )
        {
            // Each row counts one normal line height, plus 1.55 for each row and one more.
            // Example: header plus 4 data rows with line height h gives 5h + 6 × 1.55 = 5h + 9.3.
            // The heading is left empty.
            var tableHeight = table.Rows.Count * _styleService.GetNormalStyleLineHeight() + ( table.Rows.Count + 1 ) * 1.55;
            var tableData = new TableData
            {
                Table = table,
                Heading = "",
                TotalHeight = tableHeight
            };

            return tableData;
        }

        return null;
    }

    private Table? GetSectionalForceTable(IEnumerable<SectionalForceResultModel> sectionalForceResults, PDFUnitService unitService)
    {
        if ( sectionalForceResults != null && sectionalForceResults.Any() )
        {
            // Widths of the label, value and location columns; TableFactory builds the table from
            // them, and the code below writes the header into that table's row 0.
            var columnsWidths = new double[] { 1.5, 2.25, 2.25 };
            var table = TableFactory.SetupStandardInputTable(columnsWidths);

            table.Rows[0].Cells[0].AddParagraph("");
            table.Rows[0].Cells[1].AddParagraph("Value");
            // The location column header carries the x-axis display unit.
            table.Rows[0].Cells[2].AddParagraph($"x [{unitService.XAxesConverter.DisplayUnit}]");

            //Normal force // Axial force N_(Ed)
            var normalForceMin = sectionalForceResults.MinBy(item => item.NormalForce);
            var normalForceMax = sectionalForceResults.MaxBy(item => item.NormalForce);

            //minimum
            if ( normalForceMin != null && Math.Round(normalForceMin.NormalForce, 6) != 0 )
            {
                var rowHeader = $"Min N";
                var rowValue = unitService.ForceConverter.GetDisplayString(normalForceMin.NormalForce, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(normalForceMin.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }

            //maximum
            if ( normalForceMax != null && Math.Round(normalForceMax.NormalForce, 6) != 0 )
            {

                var rowHeader = $"Max N";
                var rowValue = unitService.ForceConverter.GetDisplayString(normalForceMax.NormalForce, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(normalForceMax.Location, false);
                setTableRowValue(table, rowHeader, rowValue,xValue);
            }

            // Shear force around the weak axis // Shear force in the weak direction V_(y,Ed)
            var weakAxisShearForceMin = sectionalForceResults.MinBy(item => item.WeakAxisShearForce);
            var weakAxisShearForceMax = sectionalForceResults.MaxBy(item => item.WeakAxisShearForce);

            //minimum
            if ( weakAxisShearForceMin != null && Math.Round(weakAxisShearForceMin.WeakAxisShearForce, 6) != 0 )
            {
                // Doubled braces in an interpolated string yield literal braces, so the label text
                // is "Min V_{y}"; it reaches the first cell through CustomParagraph.
                var rowHeader = $"Min V_{{y}}";
                var rowValue = unitService.ForceConverter.GetDisplayString(weakAxisShearForceMin.WeakAxisShearForce, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(weakAxisShearForceMin.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }

            //maximum
            if ( weakAxisShearForceMax != null && Math.Round(weakAxisShearForceMax.WeakAxisShearForce, 6) != 0 )
            {
                var rowHeader = $"Max V_{{y}}";
                var rowValue = unitService.ForceConverter.GetDisplayString(weakAxisShearForceMax.WeakAxisShearForce, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(weakAxisShearForceMax.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);            
            }

            // Shear force around the strong axis // Shear force in the strong direction V_(z,Ed)
            var strongAxisShearForceMin = sectionalForceResults.MinBy(item => item.StrongAxisShearForce);
            var strongAxisShearForceMax = sectionalForceResults.MaxBy(item => item.StrongAxisShearForce);

            //minimum
            if ( strongAxisShearForceMin != null && Math.Round(strongAxisShearForceMin.StrongAxisShearForce, 6) != 0 )
            {
                var rowHeader = $"Min V_{{z}}";
                var rowValue = unitService.ForceConverter.GetDisplayString(strongAxisShearForceMin.StrongAxisShearForce, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(strongAxisShearForceMin.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);            
            }

            //maximum
            if ( strongAxisShearForceMax != null && Math.Round(strongAxisShearForceMax.StrongAxisShearForce, 6) != 0 )
            {
                var rowHeader = $"Max V_{{z}}";
                var rowValue = unitService.ForceConverter.GetDisplayString(strongAxisShearForceMax.StrongAxisShearForce, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(strongAxisShearForceMax.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue); 
            }            

            //Strong axis bending moment // Bending moment M_(y,Ed)
            var weakAxisBendingMomentMin = sectionalForceResults.MinBy(item => item.StrongAxisBendingMoment);
            var weakAxisBendingMomentMax = sectionalForceResults.MaxBy(item => item.StrongAxisBendingMoment);

            //minimum
            if ( weakAxisBendingMomentMin != null && Math.Round(weakAxisBendingMomentMin.StrongAxisBendingMoment, 6) != 0 )
            {
                var rowHeader = $"Min M_{{y}}";
                // Moments are formatted with BendingMomentConverter instead of ForceConverter.
                var rowValue = unitService.BendingMomentConverter.GetDisplayString(weakAxisBendingMomentMin.StrongAxisBendingMoment, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(weakAxisBendingMomentMin.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }

            //maximum
            if ( weakAxisBendingMomentMax != null && Math.Round(weakAxisBendingMomentMax.StrongAxisBendingMoment, 6) != 0 )
            {
                var rowHeader = $"Max M_{{y}}";
                var rowValue = unitService.BendingMomentConverter.GetDisplayString(weakAxisBendingMomentMax.StrongAxisBendingMoment, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(weakAxisBendingMomentMax.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }            

            // Weak axis bending moment // Bending moment M_(z,Ed)
            var strongAxisBendinMomentMin = sectionalForceResults.MinBy(item => item.WeakAxisBendingMoment);
            var strongAxisBendinMomentMax = sectionalForceResults.MaxBy(item => item.WeakAxisBendingMoment);

            //minimum
            if ( strongAxisBendinMomentMin != null && Math.Round(strongAxisBendinMomentMin.WeakAxisBendingMoment, 6) != 0 )
            {
                var rowHeader = $"Min M_{{z}}";
                var rowValue = unitService.BendingMomentConverter.GetDisplayString(strongAxisBendinMomentMin.WeakAxisBendingMoment, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(strongAxisBendinMomentMin.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }

            //maximum
            if ( strongAxisBendinMomentMax != null && Math.Round(strongAxisBendinMomentMax.WeakAxisBendingMoment, 6) != 0 )
            {
                var rowHeader = $"Max M_{{z}}";
                var rowValue = unitService.BendingMomentConverter.GetDisplayString(strongAxisBendinMomentMax.WeakAxisBendingMoment, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(strongAxisBendinMomentMax.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }

            // Deflection arond the weak axis //u_(y,Ed)
            var weakAxisDeflectionMin = sectionalForceResults.MinBy(item => item.WeakAxisDeflection);
            var weakAxisDeflectionMax = sectionalForceResults.MaxBy(item => item.WeakAxisDeflection);

            //minimum
            if ( weakAxisDeflectionMin != null && Math.Round(weakAxisDeflectionMin.WeakAxisDeflection, 6) != 0 )
            {
                var rowHeader = $"Min u_{{y}}";
                var rowValue = unitService.GeometryConverter.GetDisplayString(weakAxisDeflectionMin.WeakAxisDeflection, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(weakAxisDeflectionMin.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }

            //maximum
            if ( weakAxisDeflectionMax != null && Math.Round(weakAxisDeflectionMax.WeakAxisDeflection, 6) != 0 )
            {
                var rowHeader = $"Max u_{{y}}";
                var rowValue = unitService.GeometryConverter.GetDisplayString(weakAxisDeflectionMax.WeakAxisDeflection, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(weakAxisDeflectionMax.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);
            }

            // Deflection arond the strong axis //u_(z,Ed)
            var strongAxisDeflectionMin = sectionalForceResults.MinBy(item => item.StrongAxisDeflection);
            var strongAxisDeflectionMax = sectionalForceResults.MaxBy(item => item.StrongAxisDeflection);

            //minimum
            if ( strongAxisDeflectionMin != null && Math.Round(strongAxisDeflectionMin.StrongAxisDeflection, 6) != 0 )
            {
                var rowHeader = $"Min u_{{z}}";
                var rowValue = unitService.GeometryConverter.GetDisplayString(strongAxisDeflectionMin.StrongAxisDeflection, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(strongAxisDeflectionMin.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);            
            }

            //maximum
            if ( strongAxisDeflectionMax != null && Math.Round(strongAxisDeflectionMax.StrongAxisDeflection, 6) != 0 )
            {
                var rowHeader = $"Max u_{{z}}";
                var rowValue = unitService.GeometryConverter.GetDisplayString(strongAxisDeflectionMax.StrongAxisDeflection, true);
                var xValue = unitService.XAxesConverter.GetDisplayString(strongAxisDeflectionMax.Location, false);
                setTableRowValue(table, rowHeader, rowValue, xValue);            
            }

            // Rows come out in a fixed order, N, V_y, V_z, M_y, M_z, u_y, u_z, with Min before Max
            // for each, less any that were skipped as zero.
            return table;
        }

        return null;
    }

    /// <summary>
    /// Appends one data row: the label is left aligned and built through CustomParagraph, while the
    /// value and location cells use plain paragraphs and are right aligned.
    /// </summary>
    private void setTableRowValue(Table table, string description, string valueString, string xString)
    {
        var newRow = table.AddRow();

        newRow.Cells[0].Add(new CustomParagraph(description).Paragraph);
        newRow.Cells[0].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
        newRow.Cells[1].AddParagraph(valueString);
        newRow.Cells[1].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
        newRow.Cells[2].AddParagraph(xString);
        newRow.Cells[2].Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Right;
    }
}
