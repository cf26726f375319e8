/*
 * Holds which sides of a section show fire lines and the line thickness, which defaults to 4. The
 * four-flag constructor sets ShowFireOnSides to true, while the parameterless one leaves every
 * flag false.
 */
namespace BelveZa.Steel.DesktopUI.Library.Services;
public class FireOnSectionSettings
{
    /// <summary>
    /// The parameter order is top, bottom, right, left, which differs from the property order.
    /// </summary>
    public FireOnSectionSettings(bool topIsFireExposed, bool bottomIsFireExposed, bool rightSideIsFireExposed, bool leftSideIsFireExposed)
    {
        ShowFireOnSides = true;
        ShowFireLeft = leftSideIsFireExposed;
        ShowFireTop = topIsFireExposed;
        ShowFireRight = rightSideIsFireExposed;
        ShowFireBottom = bottomIsFireExposed;
    }
    public FireOnSectionSettings() { }
    public bool ShowFireOnSides { get; set; } = false;
    public bool ShowFireLeft { get; set; } = false;
    public bool ShowFireTop { get; set; } = false;
    public bool ShowFireRight { get; set; } = false;
    public bool ShowFireBottom { get; set; } = false;
    public double StrokeThickness { get; set; } = 4;
}
