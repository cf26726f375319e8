/*
 * Pairs a title and value string with a number d, all three editable, as one rebar text entry.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Models
{
    public class RebarsTextViewModel
    {
        public RebarsTextViewModel(string title, string value, double d)
        {
            Title = title;
            Value = value;
            this.d = d;
        }

        public string Title { get; set; }
        public string Value { get; set; }
        public double d { get; set; }
    }
}
