/*
 * Event data for an optimal-section search. It bundles the candidate sections with a cancellation
 * token and callbacks. The callbacks draw a section, mark the optimal one, report how many
 * sections have been calculated and set a result text with its colour. The constructor is
 * internal, so only this assembly can create it.
 */
using MiviZo.Steel.Library.Models.Sections;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.EventArguments
{

    public class FindOptimiseSectionEventArgs : EventArgs
    {
        internal FindOptimiseSectionEventArgs(IEnumerable<ISection> sections, Action<ISection> drawSection, Action<ISection> setOptimalSection, Action<int> sectionsCalculated, Action<string, Brush> setResultText, CancellationToken cancellationToken)
        {
            Sections = sections;
            DrawSection = drawSection;
            SetOptimalSection = setOptimalSection;
            SectionsCalculated = sectionsCalculated;
            CancellationToken = cancellationToken;
            SetResultText = setResultText;
        }
        public IEnumerable<ISection> Sections { get; }
        public Action<ISection> DrawSection { get; }
        public Action<ISection> SetOptimalSection { get; }
        public Action<int> SectionsCalculated { get; }
        public Action<string, Brush> SetResultText { get; }
        public CancellationToken CancellationToken { get; }
    }
}
