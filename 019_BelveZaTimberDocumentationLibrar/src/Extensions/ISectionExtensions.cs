/*
 * Builds a seven-column MigraDoc table describing a timber cross-section and its material, then
 * appends it to the document's last section with a section image beside the values.
 * GetTimberSectionTableNew fills three label/value column pairs from TableValues lists: section
 * data in columns 0–1, material properties in 2–3 and the matching "20" variants in 4–5. Every
 * number is formatted through the shared UnitService converters. SetSectionProperties then places
 * the image in column 6.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using BelveZa.Timber.Documentation.Library.Models;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Documentation.Library.Settings;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Extensions;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using EvmeLia.Migradoc.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Factories;

namespace BelveZa.Timber.Documentation.Library.Extensions;

public static class ISectionExtensions
{
    internal static void SetSectionProperties(this ITimberSection section, Document document, TimberMaterial material, ServiceClass serviceClass, ImageData sectionImage)
    {
        var table = GetTimberSectionTableNew(section, material, serviceClass);
                    
        // The extra row is appended after all values are placed, leaving an empty bottom row that
        // the merged image cell also spans.
        table.AddRow();
        table.Rows[0].Cells[6].AddParagraph()
            .Add(sectionImage.GetMigradocImage());
        // MergeDown counts the additional rows to merge, so Rows.Count - 1 makes the image cell
        // span from row 0 to the last row; for example, 12 rows give MergeDown 11.
        table.Rows[0].Cells[6].MergeDown = table.Rows.Count - 1;
        table.Rows[0].Cells[6].Format.Alignment = ParagraphAlignment.Center;
        table.Rows[0].Cells[6].VerticalAlignment = VerticalAlignment.Top;
        
        document.LastSection.Add(table);
    }
    /// <summary>
    /// The converters are read from this shared singleton on every call, so unit settings changed
    /// elsewhere show up in later tables.
    /// </summary>
    private static readonly UnitService _unitService = UnitService.GetInstance();
    
    private static Table GetTimberSectionTableNew(this ITimberSection section, TimberMaterial material, ServiceClass serviceClass)
    {
        double[] widths = [2.4, 2, 1.8, 1.8, 1.8, 1.8, 5.4];

        var table = TableFactory.SetupStandardDesignEquationTable(widths);
        
        // Column pair 0–1; the empty value of the first entry leaves cell 1 free for the row-0
        // heading merge below.
        var tableValues1 = new TableValues(0)
        {
            (section.GetSectionName(), ""),
            ("Service Class", serviceClass.DescriptionString()),
            
        };

        tableValues1.AddRange(section.GetSectionParemeters(
            _unitService.GeometryConverter,
            _unitService.AreaConverter,
            _unitService.SectionModulusConverter, 
            _unitService.MomentOfInertiaConverter));
        
        // Column pair 2–3; row 0 holds the material name as a heading, followed by the type and
        // the mean density.
        var tableValues2 = new TableValues(2)
        {
            (material.Name, ""),
            ("Type", material.Type.DescriptionString()),
            ("ρ_{mean}", _unitService.DensityConverter.GetDisplayString(material.rho_Mean)),
        };
        

        // Glued laminated timber gets separate Edge and Flat rows for bending and shear, and other
        // types get one row each, so this list has 11 rows for glulam and 9 otherwise.
        if (material.Type == MaterialType.GluedLaminatedTimber)
        {
            tableValues2.Add(("f_{mk,Edge}", _unitService.StressConverter.GetDisplayString(material.fmkEdge)));
            tableValues2.Add(("f_{mk,Flat}", _unitService.StressConverter.GetDisplayString(material.fmkFlat)));
        }
        else
        {
            tableValues2.Add(("f_{mk}", _unitService.StressConverter.GetDisplayString(material.fmk)));
        }

        tableValues2.Add(("f_{t,0,k}", _unitService.StressConverter.GetDisplayString(material.ft0k)));
        tableValues2.Add(("f_{c,0,k}", _unitService.StressConverter.GetDisplayString(material.fc0k)));
        
        if (material.Type == MaterialType.GluedLaminatedTimber)
        {
            tableValues2.Add(("f_{vk,Edge}", _unitService.StressConverter.GetDisplayString(material.fvkEdge)));
            tableValues2.Add(("f_{vk,Flat}", _unitService.StressConverter.GetDisplayString(material.fvkFlat)));
        }
        else
        {
            tableValues2.Add(("f_{vk}", _unitService.StressConverter.GetDisplayString(material.fvk)));
        }
        
        tableValues2.Add(("E_{0}", _unitService.StressConverter.GetDisplayString(material.E0)));
        tableValues2.Add(("G_{0}", _unitService.StressConverter.GetDisplayString(material.G0)));
        
        
        // The three blank pairs shift the "20" values down so each lands on the same row as its
        // counterpart in columns 2–3 (f_{mk,20} beside f_{mk} on row 3). This holds only while
        // both lists branch on material type identically.
        var tableValues3 = new TableValues(4)
        {
            
            ("", ""),
            ("",""),
            ("","")

        };
        
        if (material.Type == MaterialType.GluedLaminatedTimber)
        {
            tableValues3.Add(("f_{mk,Edge,20}", _unitService.StressConverter.GetDisplayString(material.fmkEdge20)));
            tableValues3.Add(("f_{mk,Flat,20}", _unitService.StressConverter.GetDisplayString(material.fmkFlat20)));
        }
        else
        {
            tableValues3.Add(("f_{mk,20}", _unitService.StressConverter.GetDisplayString(material.fmk20)));
        }
        
        tableValues3.Add(("f_{t,0,k,20}", _unitService.StressConverter.GetDisplayString(material.ft0k20)));
        tableValues3.Add(("f_{c,0,k,20}", _unitService.StressConverter.GetDisplayString(material.fc0k20)));
        
        if (material.Type == MaterialType.GluedLaminatedTimber)
        {
            tableValues3.Add(("f_{vk,Edge,20}", _unitService.StressConverter.GetDisplayString(material.fvkEdge20)));
            tableValues3.Add(("f_{vk,Flat,20}", _unitService.StressConverter.GetDisplayString(material.fvkFlat20)));
        }
        else
        {
            tableValues3.Add(("f_{vk,20}", _unitService.StressConverter.GetDisplayString(material.fvk20)));
        }
        
        tableValues3.Add(("E_{0,k}", _unitService.StressConverter.GetDisplayString(material.E0k)));
        tableValues3.Add(("G_{0,k}", _unitService.StressConverter.GetDisplayString(material.G0k)));
        
        // Each list adds rows as needed, so the row count follows the longest of the three lists.
        tableValues1.InsertValuesInTable(table);
        tableValues2.InsertValuesInTable(table);
        tableValues3.InsertValuesInTable(table);
        
        // The section name heading spans columns 0–1, and the material name heading spans columns
        // 2–5, covering the blank first entry of the third list.
        table.Rows[0].Cells[0].MergeRight = 1;
        table.Rows[0].Cells[0].Style = HeadingStyleSettings.EquationDescriptionHeadingStyle;
        
        table.Rows[0].Cells[2].MergeRight = 3;
        table.Rows[0].Cells[2].Style = HeadingStyleSettings.EquationDescriptionHeadingStyle;
       

        // Padding is added only where a value column meets the next label column, separating the
        // three pairs.
        table.Columns[1].RightPadding = 10;
        table.Columns[2].LeftPadding = 10;
        table.Columns[3].RightPadding = 10;
        table.Columns[4].LeftPadding = 10;
        
        
        // Labels are left-aligned and values right-aligned.
        table.Columns[0].Format.Alignment = ParagraphAlignment.Left;
        table.Columns[1].Format.Alignment = ParagraphAlignment.Right;
        table.Columns[2].Format.Alignment = ParagraphAlignment.Left;
        table.Columns[3].Format.Alignment = ParagraphAlignment.Right;
        table.Columns[4].Format.Alignment = ParagraphAlignment.Left;
        table.Columns[5].Format.Alignment = ParagraphAlignment.Right;

        return table;
    }
}
