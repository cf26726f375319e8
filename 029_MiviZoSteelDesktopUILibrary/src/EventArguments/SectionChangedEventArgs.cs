/*
 * Event data carrying the newly selected section, which only this assembly can create.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.DesktopUI.Library.EventArguments
{
    public class SectionChangedEventArgs:EventArgs
    {
        internal SectionChangedEventArgs(ISection section) 
        { 
            SelectedSection = section;
        }

        public ISection SelectedSection { get; }
    }
}
