using System;
using System.Collections.Generic;

namespace BelveZa.Library.Models.Equations
{
    /// <summary>
    /// Immutable result of one design check, shown on screen and in PDF reports. The static
    /// factories below set Kind and leave Lines empty.
    /// </summary>
    public sealed class EquationBlock
    {
        // Layout

        /// <summary>
        /// Row structure of the WPF panel: which columns are Auto vs. share leftover space,
        /// and the minimum width of the middle (equation) column.
        /// </summary>
        public WpfLayout WpfLayout { get; init; } = WpfLayout.Default;
        /// <summary>
        /// The utilization pair. Optional, there is no utilization row unless one is passed.
        /// One-formula form, e.g. TMaxTEdCriterion: new EquationLine(@"H_{y,Ed} / M_{y,Rd}",
        /// @"T_{max} / T_{Rd} \le 1"). Two-formula form, e.g. MEdCriterion: the second
        /// element of the pair is a second line, e.g. new EquationLine(utilLatex,
        /// @"\le &amp; 1.0");
        /// </summary>
        public EquationBlock(
            string title,
            IReadOnlyList<EquationLine> lines,
            EquationLine? utilization = null,
            LocationInfo? location = null,
            double utilizationValue = double.NaN,
            string? message = null,
            EquationBlockKind kind = EquationBlockKind.Normal,
            PdfLayout? pdfLayout = null,
            string? footerNote = null,
            string? headerNote = null)
        {
            // Title and lines are required. Use Array.Empty rather than null when there are no
            // lines.
            Title = title ?? throw new ArgumentNullException(nameof(title));
            Lines = lines ?? throw new ArgumentNullException(nameof(lines));
            Utilization = utilization;
            Location = location;
            UtilizationValue = utilizationValue;
            Message = message;
            Kind = kind;
            // A null pdfLayout becomes the shared 5:7:5 default, so PdfLayout is never null.
            PdfLayout = pdfLayout ?? PdfLayout.Default;
            HeaderNote = headerNote;
            FooterNote = footerNote;
        }


        public string Title { get; }


        /// <summary>
        /// Null when no location is given. The Error and Empty factories never set one.
        /// </summary>
        public LocationInfo? Location { get; }

        public IReadOnlyList<EquationLine> Lines { get; }

        public EquationLine? Utilization { get;  }

        /// <summary>
        /// NaN by default, so "no value" can be told apart from a real 0 utilization.
        /// </summary>
        public double UtilizationValue { get; }

        /// <summary>Normal, Fallback, Empty or Error.</summary>
        public EquationBlockKind Kind { get; }

        public PdfLayout PdfLayout { get; }

        /// <summary>Shown in place of the equations (fallback text).</summary>
        public string? Message { get; }

        /// <summary>One-off note printed once at the top of the block, e.g. a ratio floor or cap.</summary>
        public string? HeaderNote { get; }

        public string? FooterNote { get; }


        /// <summary>
        /// Error blocks carry no location. The message is shown instead of the equations.
        /// </summary>
        public static EquationBlock Error(string title, string message, EquationLine? utilization = null, double utilizationValue = double.NaN)
            => new EquationBlock(title, Array.Empty<EquationLine>(), utilization,
                                 null, utilizationValue, message, EquationBlockKind.Error);

        /// <summary>
        /// Creates a block whose calculation details are not available.
        /// </summary>
        public static EquationBlock Fallback(string title, EquationLine? utilization = null, LocationInfo? location = null,
                                             double utilizationValue = double.NaN, string message = "Calculation details not available")
            => new EquationBlock(title, Array.Empty<EquationLine>(), utilization,
                                 location, utilizationValue, message, EquationBlockKind.Fallback);
        /// <summary>
        /// Unlike Error and Fallback, Empty defaults utilizationValue to 0 rather than NaN, so a
        /// block with no relevant checks reads as 0 utilization.
        /// </summary>
        public static EquationBlock Empty(string title, EquationLine? utilization = null,
                                          double utilizationValue = 0d, string message = "No Relevant Design Checks")
            => new EquationBlock(title, Array.Empty<EquationLine>(), utilization,
                                 null, utilizationValue, message, EquationBlockKind.Empty);
    }
}
