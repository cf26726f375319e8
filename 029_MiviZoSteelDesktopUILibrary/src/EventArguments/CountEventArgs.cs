/*
 * Event data holding one count, which only this assembly can create.
 */
namespace MiviZo.Steel.DesktopUI.Library.EventArguments
{
    public class CountEventArgs
    {
        internal CountEventArgs(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }
}
