/*
 * Event data carrying the newly selected tapered section. Only this assembly can create it.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.EventArguments
{
    public class TaperedSectionChangedEventArgs : EventArgs
    {
        internal TaperedSectionChangedEventArgs(ITaperedSection section)
        {
            SelectedSection = section;
        }

        public ITaperedSection SelectedSection { get; }
    }
}
