/*
 * Gives timber sections extension methods that render them onto a WPF Canvas. Each call builds a
 * new drawing object for the section and draws it, or returns its canvas helpers.
 * TimberSectionDrawing.GetTimberSectionDrawing picks the front-view drawing from the section,
 * canvas, settings and material type. The tapered side view builds TimberSectionSideDrawing
 * directly instead.
 */
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Helpers;
using BelveZa.Timber.DesktopUI.Library.Models;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.Extensions
{
    public static class ITimberSectionExtensions
    {
        public static void DrawSection(this ITimberSection timberSection, Canvas canvas, DrawSectionSettings drawSettings, MaterialType materialType)
        {
            // A null section draws nothing and does not throw.
            if (timberSection is not null)
            {
                var timberDrawing = TimberSectionDrawing.GetTimberSectionDrawing(timberSection,  canvas, drawSettings, materialType);
                timberDrawing.DrawSection();
            }
        }
        public static void DrawSectionFire(this ITimberSection timberSection, Canvas canvas, ITimberSection? reducedTimberSection, DrawSectionSettings drawSettings, MaterialType materialType)
        {
            if (timberSection is not null)
            {
                // The reduced section may be null. It is handed to the factory together with the
                // full section so that DrawSectionFire can show both.
                var timberDrawing = TimberSectionDrawing.GetTimberSectionDrawing(timberSection, reducedTimberSection, canvas, drawSettings, materialType);
                timberDrawing.DrawSectionFire();
            }
        }
        public static void DrawTaperedTimberSectionSide(this ITimberTaperedSection? timberSection, Canvas canvas, DrawSectionSettings drawSettings, MaterialType materialType)
        {
            if (timberSection is not null)
            {
                var timberDrawing = new TimberSectionSideDrawing(timberSection, canvas, drawSettings, materialType);
                timberDrawing.DrawSection();
            }
        }
        /// <summary>
        /// Unlike the drawing methods, this needs a result, so a null section throws
        /// ArgumentNullException instead of being skipped.
        /// </summary>
        public static CanvasDrawingHelpers GetTimberCanvasDrawingHelpers(this ITimberSection? timberSection, Canvas canvas, DrawSectionSettings drawSettings, MaterialType materialType)
        {
            if (timberSection is not null)
            {
                var timberDrawing = TimberSectionDrawing.GetTimberSectionDrawing(timberSection, canvas, drawSettings, materialType);
                return timberDrawing.GetCanvasDrawingHelpers();
            }
            else
                throw new ArgumentNullException(nameof(timberSection), "Timber section cannot be null.");
        }
    }
}
