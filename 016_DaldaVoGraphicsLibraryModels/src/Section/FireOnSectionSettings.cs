/*
 * Records which sides of a section are fire exposed and the stroke thickness used to draw them.
 * The parameterless constructor leaves every side false, and the drawing then shows all four
 * sides.
 */
namespace DaldaVo.Graphics.Library.Models.Section
{
    public class FireOnSectionSettings
    {
        public bool ShowFireOnSides { get; set; } = false;

        public bool ShowFireLeft { get; set; } = false;

        public bool ShowFireTop { get; set; } = false;

        public bool ShowFireRight { get; set; } = false;

        public bool ShowFireBottom { get; set; } = false;

        public double StrokeThickness { get; set; } = 4;

        /// <summary>
        /// Arguments arrive in top, bottom, right, left order, which differs from the order of the
        /// properties.
        /// </summary>
        public FireOnSectionSettings(bool topIsFireExposed, bool bottomIsFireExposed, bool rightSideIsFireExposed, bool leftSideIsFireExposed)
        {
            ShowFireOnSides = true;
            ShowFireLeft = leftSideIsFireExposed;
            ShowFireTop = topIsFireExposed;
            ShowFireRight = rightSideIsFireExposed;
            ShowFireBottom = bottomIsFireExposed;
        }

        public FireOnSectionSettings()
        {
        }
    }
}
