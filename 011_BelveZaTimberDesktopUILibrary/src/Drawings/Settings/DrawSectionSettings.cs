using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelveZa.Timber.DesktopUI.Library.Drawings.Settings
{
    //---------------------------------- Draw Section Settings ------------------------------------
    public class DrawSectionSettings
    {
        /// <summary>
        /// The constructor always installs the hatched screen brush; PDF output has to call
        /// setTimberSectionBrushForPDF afterwards to replace it.
        /// </summary>
        public DrawSectionSettings()
        {
            setTimberSectionBrushForDordeRex();
        }

        //Section
        public bool ShowAxis { get; set; } = false;
        public bool ShowMeasurements { get; set; } = false;
        public Brush TimberSectionBrush { get; set; }
        public double FontSize { get; set; } = 14;

        //Units
        public GarveZa.Library.UnitConverter<GarveZa.Library.Units.Lenght> GeometryConverter { get; set; } = new GarveZa.Library.UnitConverter<GarveZa.Library.Units.Lenght>();


        /// <summary>
        /// Builds a 15 by 15 pixel tile with a BurlyWood background and one diagonal line, repeated
        /// across the section to give a hatched wood fill.
        /// </summary>
        private void setTimberSectionBrushForDordeRex()
        {
            //Set up the Line as the background brush.
            Path LinePath = new Path
            {
                Data = Geometry.Parse("M 0 15 L 15 0"),
                Stroke = Brushes.Black,
                StrokeThickness = 0.5
            };

            //Create the background brush
            Grid grid = new Grid { Background = Brushes.BurlyWood };
            // The line must sit inside the Grid so it is painted over the background colour rather
            // than being drawn as a separate visual.
            grid.Children.Add(LinePath);

            //Set up the tile brush
            VisualBrush tileBrush = new VisualBrush
            {
                //Set the visual to the Grid containing the line.
                Visual = grid,

                //Set the pattern to tile
                TileMode = TileMode.Tile,

                //Set the visible area of the tiled image to the size of 15 pixels (content will tile)
                Viewport = new Rect(0, 0, 15, 15),

                // Set the Viewport size to 15 x 15 pixels (tiling dimensions for the image).
                // Dimensions are in pixels, because UnitType is set to Absolute.
                ViewportUnits = BrushMappingMode.Absolute,

                // Resize the content to fit Viewport. (Don't crop the content.)
                Viewbox = new Rect(0, 0, 15, 15),
                ViewboxUnits = BrushMappingMode.Absolute
            };

            // The brush holds the Grid as its visual, so each settings instance keeps its own
            // visual tree alive.
            TimberSectionBrush = tileBrush;
        }

        /// <summary>
        /// Replaces the tiled visual brush with a plain solid colour, so PDF output gets no
        /// hatching.
        /// </summary>
        public void setTimberSectionBrushForPDF()
        {
            TimberSectionBrush = Brushes.BurlyWood;
        }
    }

    public class FireOnSectionSettings
    {
        /// <summary>
        /// Turns side display on and copies the four exposed sides from the fire settings; the
        /// parameterless constructor leaves every flag false.
        /// </summary>
        public FireOnSectionSettings(BelveZa.Timber.Library.Models.Settings.FireSettings fireSettings)
        {
            ShowFireOnSides = true;
            ShowFireLeft = fireSettings.FireLeftSide;
            ShowFireTop = fireSettings.FireTopSide;
            ShowFireRight = fireSettings.FireRightSide;
            ShowFireBottom = fireSettings.FireBottomSide;
        }

        public FireOnSectionSettings()
        {

        }

        //Section
        public bool ShowFireOnSides { get; set; } = false;
        public bool ShowFireLeft { get; set; } = false;
        public bool ShowFireTop { get; set; } = false;
        public bool ShowFireRight { get; set; } = false;
        public bool ShowFireBottom { get; set; } = false;
        /// <summary>
        /// Stroke thickness used for the lines marking fire-exposed sides.
        /// </summary>
        public double StrokeThickness { get; set; } = 4;
    }
}
