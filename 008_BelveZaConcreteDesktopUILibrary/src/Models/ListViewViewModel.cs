/*
 * Pairs an editable title with an editable value string, as one row for a list view.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Models
{
    public class ListViewViewModel
    {
        public ListViewViewModel(string title, string value)
        {
            Title = title;
            Value = value;
        }

        public string Title { get; set; }
        public string Value { get; set; }
    }
}
