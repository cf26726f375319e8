/*
 * Stirrup layouts, each carrying a Description attribute with a readable label.
 */
using System.ComponentModel;

namespace BelveZa.Concrete.DesktopUI.Library.Enums
{
    public enum StirrupsType
    {
        [Description("None")]
        None,
        [Description("Two legged")]
        TwoLegged,
        [Description("Four legged")]
        FourLegged
    }
}
