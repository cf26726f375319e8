/*
 * Immutable row of section details holding a title, a property label and a display value.
 */
namespace BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;



public class SectionDetailListItemViewModel
{
    public SectionDetailListItemViewModel(string title, string property, string value)
    {
        Title = title;
        Property = property;
        Value = value;
    }

    public string Title { get; }
    public string Property { get; }
    public string Value { get; }
}
