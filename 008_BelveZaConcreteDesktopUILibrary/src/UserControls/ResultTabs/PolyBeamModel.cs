/*
 * Declares an internal model class with no members other than its parameterless constructor.
 */
namespace BelveZa.Concrete.DesktopUI.Library.UserControls.ResultTabs
{
    internal class PolyBeamModel
    {
        public PolyBeamModel() { }
    }
}
