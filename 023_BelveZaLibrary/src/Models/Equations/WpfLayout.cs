using System.Linq;

namespace BelveZa.Library.Models.Equations
{
    /// <summary>
    /// WPF row structure:
    /// Auto takes only its content's width, Star shares whatever is left;
    /// the middle column also honours a minimum width (<see cref="MiddleColumnMinWidth"/>),
    /// without that knowledge leaking into any calculation code.
    /// </summary>
    public sealed class WpfLayout
    {
        /// <summary>
        /// Every argument is optional. The left column has a 150 minimum width by default. All
        /// flags default to false and all gaps to 0.
        /// </summary>
        public WpfLayout(
            LayoutType leftColumn = LayoutType.Auto,
            LayoutType middleColumns = LayoutType.Star,
            LayoutType rightColumn = LayoutType.Auto,
            double middleColumnMinWidth = 0d,
            bool utilizationOverlapsParameters = false,
            bool lastCompanionSpansUtilization = false,
            double leftColumnMinWidth = 150d,
            double textRowCellMinWidth = 0d,
            bool textInUtilizationColumn = false,
            double companionGap = 0d,
            bool utilizationKeepsWidth = false,
            bool companionsAlignLeft= false)
        {
            // The assignment order does not matter; each property is independent and read-only.
            TextInUtilizationColumn = textInUtilizationColumn;
            LeftColumn = leftColumn;
            MiddleColumns = middleColumns;
            RightColumn = rightColumn;
            MiddleColumnMinWidth = middleColumnMinWidth;
            UtilizationOverlapsParameters = utilizationOverlapsParameters;
            LastCompanionSpansUtilization = lastCompanionSpansUtilization;
            LeftColumnMinWidth = leftColumnMinWidth;
            TextRowCellMinWidth = textRowCellMinWidth ;
            CompanionGap = companionGap;
            UtilizationKeepsWidth = utilizationKeepsWidth;
            CompanionsAlignLeft = companionsAlignLeft;
        }

        public LayoutType LeftColumn { get; }

        public LayoutType MiddleColumns { get; }

        public LayoutType RightColumn { get; }

        /// <summary>
        /// 0 means no minimum beyond what the content needs.
        /// </summary>
        public double MiddleColumnMinWidth { get; }

        /// <summary>
        /// Applies even though the left column is Auto, so short labels still line up.
        /// </summary>
        public double LeftColumnMinWidth { get; }

        /// <summary>
        /// True: the middle column overlaps the right column instead of shrinking, and overflow is
        /// clipped rather than scrolled. False (default): the three-column Grid, where the middle
        /// Star column shrinks and a narrow window scrolls.
        /// </summary>
        public bool UtilizationOverlapsParameters { get; }

        /// <summary>
        /// True: the last companion spans from the middle column into the right column, so the
        /// utilization ("Result" / "Utilization") pair is not left in its own right-aligned cell.
        /// </summary>
        public bool LastCompanionSpansUtilization { get; }

        /// <summary>
        /// Min width of the box a text-kind row sits in (0 = natural).
        /// </summary>
        public double TextRowCellMinWidth { get; }

        /// <summary>
        /// True: a text-kind row sits in the right-hand utilization column (the compact variant);
        /// false (default): the wide middle column.
        /// </summary>
        public bool TextInUtilizationColumn { get; }

        /// <summary>
        /// Horizontal spacing between the main equation box and each companion box (em).
        /// 0 leaves components flush inside their existing container.
        /// </summary>
        public double CompanionGap { get; }

        /// <summary>
        /// True: the utilization (Result / Utilization) column keeps its own width instead of shrinking when a companion
        /// outgrows the middle column, with the middle column scrolling. False (default) otherwise.
        /// </summary>
        public bool UtilizationKeepsWidth { get; }

        /// <summary>
        /// True: every component starts at the same left edge, wider
        /// components overflow to the right instead of growing both sides symmetrically. False
        /// (the default): components are horizontally centered in their cell.
        /// </summary>
        public bool CompanionsAlignLeft { get; }

        /// <summary>
        /// Equal to calling the constructor with no arguments. The three column types are only
        /// spelled out.
        /// </summary>
        public static WpfLayout Default { get; } =
            new WpfLayout(LayoutType.Auto, LayoutType.Star, LayoutType.Auto);
    }

}
