/*
 * Event data carrying the standard section view models produced for a calculation result. The
 * internal constructor lets only this assembly create it.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.StandardSections;
using MiviZo.Steel.Library.Models;

namespace MiviZo.Steel.DesktopUI.Library.EventArguments
{
    public class CalculateStandardSectionResultEventArgs : EventArgs
    {
        internal CalculateStandardSectionResultEventArgs(IEnumerable<StandardSectionViewModel> sections)
        {
            Sections = sections;
        }
        public IEnumerable<StandardSectionViewModel> Sections { get; }
    }
}
