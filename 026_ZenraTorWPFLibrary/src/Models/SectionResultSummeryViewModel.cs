/*
 * Holds one titled result whose value and color are set together by SetResult, which also marks it
 * calculated; ClearResult restores the empty, black, uncalculated state.
 */
namespace ZenraTor.WPF.Library.Models;

public class SectionResultSummeryViewModel
{
    public SectionResultSummeryViewModel(string title)
    {
        Title = title;
    }

    public string Title { get; }
    public string Value { get; private set; } = "";
    public string Color { get; private set; } = "black";

    public bool IsCalculated { get; private set; }

    public void SetResult(string value, string color)
    {
        Value = value;
        Color = color;
        IsCalculated = true;
    }

    public void ClearResult() {
        Value = "";
        Color = "black";
        IsCalculated = false;
    }
}
