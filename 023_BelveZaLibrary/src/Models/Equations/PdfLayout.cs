using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Library.Models.Equations
{
    /// <summary>
    /// PDF row structure: one proportional width per column.
    /// Unit-free on purpose, so the widths can be scaled to the space that
    /// is available after the PDF page margins.
    /// </summary>
    public sealed class PdfLayout
    {
        /// <summary>
        /// A null or empty array falls back to the same 5:7:5 widths as Default.
        /// </summary>
        public PdfLayout(params double[] columnWidths)
        {
            ColumnWidths = columnWidths is { Length: > 0 }
                ? columnWidths
                : new double[] { 5d, 7d, 5d };
        }
        /// <summary>
        /// SecondaryTableWidths stays null unless this overload is used.
        /// </summary>
        public PdfLayout(double[] columnWidths, double[] secondaryTableWidths) : this(columnWidths )
        {
            SecondaryTableWidths = secondaryTableWidths;
        }

        public IReadOnlyList<double> ColumnWidths { get; }

        public double[]? SecondaryTableWidths { get; }

        /// <summary>
        /// Returns a new array on each call, so callers may change it freely.
        /// </summary>
        public double[] ToColumnWidths() => ColumnWidths.ToArray();


        public static PdfLayout Default { get; } = new PdfLayout(5d, 7d, 5d);
    }
}
