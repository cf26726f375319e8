/*
 * Holds the options for drawing a steel section. These are whether to show axes, measurements, the
 * shear centre and stress points, the unit converters for lengths and slopes, and the brush that
 * fills the section. Both constructors set the fill to a tiled diagonal-hatch brush, and
 * SetSteelSectionBrushForPDF swaps it for solid steel blue. ShowShearCenter and ShowStressPoints
 * are not constructor parameters and start false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using GarveZa.Library;
using GarveZa.Library.Units;
using MiviZo.Steel.Library.Models.Geometry;

namespace MiviZo.Steel.DesktopUI.Library.Drawings.Settings
{
    public class SteelDrawSectionSettings
    {
        public IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>();
        public IUnitConverter<Number> SlopeConverter { get; set; } = new UnitConverter<Number>();

        /// <summary>
        /// This constructor keeps the default converters created by the property initializers.
        /// </summary>
        public SteelDrawSectionSettings(bool showAxis = false, bool showMeasurements = false)
        {
            ShowAxis = showAxis;
            ShowMeasurements = showMeasurements;
            SetSteelSectionBrushForPolyBeam();
        }

        public SteelDrawSectionSettings(bool showAxis, bool showMeasurements, IUnitConverter<Lenght> geometryConverter, IUnitConverter<Number> slopeConverter)
        {
            GeometryConverter = geometryConverter;
            SlopeConverter = slopeConverter;
            ShowAxis = showAxis;
            ShowMeasurements = showMeasurements;
            SetSteelSectionBrushForPolyBeam();
        }

        public bool ShowAxis { get; set; }
        public bool ShowMeasurements { get; set; }
        public bool ShowShearCenter { get; set; }
        public bool ShowStressPoints  { get; set; }
        public Brush SteelSectionBrush { get; set; }
        /// <summary>
        /// Builds the hatch by painting a steel-blue grid with one light diagonal stroke from
        /// (0,15) to (15,0) into a 15 by 15 tile. TileMode.Tile repeats the tile so the strokes
        /// join into continuous diagonals. Absolute units keep each tile 15 units wide whatever the
        /// size of the filled shape.
        /// </summary>
        private void SetSteelSectionBrushForPolyBeam()
        {
            Path path = new Path
            {
                Data = Geometry.Parse("M 0 15 L 15 0"),
                Stroke = Brushes.LightSteelBlue,
                StrokeThickness = 2,
            };
            Grid grid = new Grid
            {
                Background = Brushes.SteelBlue
            };
            grid.Children.Add(path);
            VisualBrush SteelSectionBrush = new VisualBrush
            {
                Visual = grid,
                TileMode = System.Windows.Media.TileMode.Tile,
                Viewport = new Rect(0, 0, 15, 15),
                ViewportUnits = BrushMappingMode.Absolute,
                Viewbox = new Rect(0, 0, 15, 15),
                ViewboxUnits = BrushMappingMode.Absolute
            };

            // The local brush has the same name as the property, so this. is needed to assign the
            // property.
            this.SteelSectionBrush = SteelSectionBrush;
        }
        public void SetSteelSectionBrushForPDF()
        {
            this.SteelSectionBrush = System.Windows.Media.Brushes.SteelBlue;
        }
    }
}
