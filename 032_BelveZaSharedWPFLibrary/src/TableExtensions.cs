using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using EvmeLia.Migradoc.Library.Models;

namespace EvmeLia.Migradoc.Library.Extensions
{
    /// <summary>
    /// Adds table rows of equation images (and paragraphs), one item a cell from the left. A null item, or one past
    /// the table's column count, leaves its cell empty.
    /// </summary>
    public static class TableExtensions
    {
        public static Row AddTableRowWithImages(this Table table, EquationImage? image0 = null, EquationImage? image1 = null,
            EquationImage? image2 = null, EquationImage? image3 = null)
        {
            return table.AddTableRowWithImagesOrParagraph(new List<object?> { image0, image1, image2, image3 });
        }

        /// <summary>
        /// Generic so that a call with one target-typed <c>new(latex)</c> argument still binds to the overload above.
        /// </summary>
        public static Row AddTableRowWithImages<T>(this Table table, List<T> images) where T : EquationImage?
        {
            return table.AddTableRowWithImagesOrParagraph(images.Cast<object?>().ToList());
        }

        /// <summary>
        /// Each item is an <see cref="EquationImage"/> or a <see cref="Paragraph"/>.
        /// </summary>
        public static Row AddTableRowWithImagesOrParagraph(this Table table, List<object?> items)
        {
            Row row = table.AddRow();

            for (int i = 0; i < items.Count && i < table.Columns.Count; i++)
            {
                Cell cell = row.Cells[i];
                switch (items[i])
                {
                    case EquationImage { MigraDocImage: not null } equationImage:
                        cell.AddParagraph().Add(equationImage.MigraDocImage);
                        break;
                    case Paragraph paragraph:
                        cell.Add(paragraph);
                        break;
                    default:
                        continue;
                }
                cell.VerticalAlignment = VerticalAlignment.Center;
            }

            return row;
        }
    }
}
