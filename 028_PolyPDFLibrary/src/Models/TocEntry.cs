/*
 * One table-of-contents line: a title and the 1-based page where that document starts in the
 * merged PDF.
 */
namespace PolyPDF.Library.Models
{
    internal class TocEntry
    {
        public TocEntry(string title, int startPage)
        {
            Title = title;
            StartPage = startPage;
        }

        public string Title { get; }

        public int StartPage { get; }
    }
}
