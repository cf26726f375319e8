using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows;

namespace MiviZo.Steel.DesktopUI.Library.Services
{
    /// <summary>
    /// One shared instance holds the spacing for paired sections.
    /// </summary>
    public class DoubleSectionSpacingContext
    {
        public static DoubleSectionSpacingContext Current { get; } = new DoubleSectionSpacingContext();
        /// <summary>
        /// Null until a spacing is assigned.
        /// </summary>
        public ValueWithUnit<Lenght>? Spacing { get; set; }

        /// <summary>
        /// Hands spacing edits to a panel only while it is loaded, so a discarded panel is not kept
        /// alive or rebuilt by later edits; back in view it listens again and is rebuilt if the
        /// spacing changed meanwhile.
        /// </summary>
        public void FollowWhileLoaded(FrameworkElement panel, EventHandler<EventArgs> handler, Action rebuild)
        {
            double? spacingWhenUnloaded = null;
            panel.Loaded += (s, e) =>
            {
                Spacing!.PropertiesChangedEvent -= handler;
                Spacing.PropertiesChangedEvent += handler;
                if (spacingWhenUnloaded is double spacing && spacing != Spacing.GetSIValue())
                    rebuild();
            };
            panel.Unloaded += (s, e) =>
            {
                Spacing!.PropertiesChangedEvent -= handler;
                spacingWhenUnloaded = Spacing.GetSIValue();
            };
        }
    }
}
