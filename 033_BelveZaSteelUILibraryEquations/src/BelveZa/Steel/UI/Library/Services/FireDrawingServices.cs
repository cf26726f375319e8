/*
 * Draws fire exposure marks and a fire label onto a canvas that already shows a steel
 * cross-section. The public SetDrawing checks the settings type at run time and calls one of two
 * private overloads. Time-based settings draw red lines on the exposed sides and a centred label
 * such as "R" plus the formatted fire time. Temperature-based settings draw no side lines and
 * label the canvas with the temperature and a degree sign. The line shape and the label are placed
 * from the canvas's ActualWidth and ActualHeight, so the canvas must already be laid out when this
 * runs.
 */
using BelveZa.Steel.Library.Models.Settings;
using GarveZa.Library.Units;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveZa.Steel.UI.Library.Services;
public class FireDrawingServices
{
	public void SetDrawing(Canvas sectionCanvas, FireSettings fireSettings, GarveZa.Library.IUnitConverter<Time> unitConverter, double fireTextFontSize = 12)
	{
		// A FireSettings object that is neither of the two handled subtypes leaves the canvas
		// unchanged.
		if (fireSettings is FireTimeSettings fireTimeSettings)
			SetDrawing(sectionCanvas, fireTimeSettings, unitConverter, fireTextFontSize);
		else if (fireSettings is FireTemperatureSettings fireTemperatureSettings)
			SetDrawing(sectionCanvas, fireTemperatureSettings, fireTextFontSize);
	}

	private void SetDrawing(Canvas sectionCanvas, FireTimeSettings fireSettings, GarveZa.Library.IUnitConverter<Time> unitConverter, double fireTextFontSize)
	{
		FireOnSectionSettings fireOnSectionSettings = new(fireSettings.FireExposure.FireTopSide, fireSettings.FireExposure.FireBottomSide, fireSettings.FireExposure.FireRightSide, fireSettings.FireExposure.FireLeftSide);
		if (fireOnSectionSettings.ShowFireOnSides)
		{
			// The shape is added before the label. Later canvas children draw on top, so the white
			// label box covers the middle of the section drawing.
			FireOnSectionDrawing fireDrawing = new(sectionCanvas.ActualHeight, sectionCanvas.ActualWidth, fireOnSectionSettings);
			sectionCanvas.Children.Add(fireDrawing);

			// The label's text comes from the unit converter, so its units and format follow that
			// converter.
			string fireText = "R" + unitConverter.GetDisplayString(fireSettings.FireTime, false, null, true);
			SetTextOnCanvas(sectionCanvas, fireText, fireTextFontSize);
		}
	}

	private void SetDrawing(Canvas sectionCanvas, FireTemperatureSettings fireSettings, double fireTextFontSize)
	{
		// All sides are off, so the added shape builds an empty geometry. Only the temperature
		// label shows.
		FireOnSectionSettings fireOnSectionSettings = new(false, false, false, false);
		FireOnSectionDrawing fireDrawing = new(sectionCanvas.ActualHeight, sectionCanvas.ActualWidth, fireOnSectionSettings);
		sectionCanvas.Children.Add(fireDrawing);

		// The temperature is formatted with the current culture's defaults, followed by a degree
		// sign.
		string fireText = $"{fireSettings.FireTemperature}°";
		SetTextOnCanvas(sectionCanvas, fireText, fireTextFontSize);
	}

	/// <summary>
	/// Wraps the text in a white box with a thin black border. The box is centred by measuring only
	/// the text, so the border and any padding are not counted.
	/// </summary>
	private void SetTextOnCanvas(Canvas sectionCanvas, string fireText, double fontSize)
	{
		TextBlock fireSurroundingText = new TextBlock();
		fireSurroundingText.Text = fireText;
		fireSurroundingText.HorizontalAlignment = HorizontalAlignment.Center;
		fireSurroundingText.VerticalAlignment = VerticalAlignment.Center;
		fireSurroundingText.FontSize = fontSize;
		fireSurroundingText.Margin = new Thickness(0);

		Border fireSurroundingTextBox = new();
		fireSurroundingTextBox.Child = fireSurroundingText;
		fireSurroundingTextBox.Background = System.Windows.Media.Brushes.White;
		fireSurroundingTextBox.BorderThickness = new Thickness(0.75);
		fireSurroundingTextBox.BorderBrush = System.Windows.Media.Brushes.Black;
		fireSurroundingTextBox.Margin = new Thickness(0);

		Size size = MeasureString(fireSurroundingText);

		// Example: a 200×100 canvas and text measuring 30×16 place the box at left 85, top 42.
		Canvas.SetLeft(fireSurroundingTextBox, sectionCanvas.ActualWidth / 2 - size.Width / 2);
		Canvas.SetTop(fireSurroundingTextBox, sectionCanvas.ActualHeight / 2 - size.Height / 2);
		sectionCanvas.Children.Add(fireSurroundingTextBox);
	}

	/// <summary>
	/// Measures the text with the block's font family, style, weight, stretch and size at a
	/// pixels-per-dip of 1. The result is a width and height in device-independent units,
	/// independent of the monitor's DPI.
	/// </summary>
	internal static Size MeasureString(TextBlock textBlock)
	{
		var formattedText = new FormattedText(
			textBlock.Text,
			System.Globalization.CultureInfo.CurrentCulture,
			FlowDirection.LeftToRight,
			new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
			textBlock.FontSize,
			System.Windows.Media.Brushes.Black,
			new NumberSubstitution(),
			1);

		return new Size(formattedText.Width, formattedText.Height);
	}
}

/// <summary>
/// A shape that draws one straight line for each exposed side of the section. The lines are inset
/// from the canvas edges and cover the middle of each side. The canvas size is fixed when the shape
/// is built, so resizing the canvas does not move the lines.
/// </summary>
internal class FireOnSectionDrawing : System.Windows.Shapes.Shape
{
	/// <summary>
	/// Inset from each edge, as a fraction of canvas width for the left and right lines and of
	/// canvas height for the top and bottom lines.
	/// </summary>
	private double spacingFromEdge { get; } = 0.04;
	/// <summary>
	/// Each line starts and ends this fraction in from the ends of its side, so it covers the
	/// middle 60 percent.
	/// </summary>
	private double FireLengthFromEdge { get; } = 0.2;
	internal FireOnSectionDrawing(double canvasHeight, double canvasWidth, FireOnSectionSettings fireOnSectionSettings)
	{
		CanvasHeight = canvasHeight;
		CanvasWidth = canvasWidth;

		FireOnSectionSettings = fireOnSectionSettings;

		// Default must run first, because the inset below uses StrokeThickness.
		Default(fireOnSectionSettings.StrokeThickness);
		// Keeps a stroke at least one pixel clear of the edge on small canvases. Example: a
		// 200×100 canvas with stroke 4 gives insets of max(8, 5) = 8 horizontally and max(4, 5) =
		// 5 vertically.
		spacingFromEdgeWidthPx = Math.Max(CanvasWidth * spacingFromEdge, StrokeThickness + 1);
		spacingFromEdgeHeightPx = Math.Max(CanvasHeight * spacingFromEdge, StrokeThickness + 1);
	}

	private double CanvasHeight { get; }
	private double CanvasWidth { get; }
	private double spacingFromEdgeWidthPx { get; }
	private double spacingFromEdgeHeightPx { get; }
	private FireOnSectionSettings FireOnSectionSettings { get; }

	public void Default(double strokeThickness)
	{
		StrokeThickness = strokeThickness;
		Stroke = System.Windows.Media.Brushes.Red;
		Fill = System.Windows.Media.Brushes.Black;
	}

	/// <summary>
	/// WPF reads this whenever it needs the geometry, and a new StreamGeometry is built each time
	/// from the stored settings.
	/// </summary>
	protected override Geometry DefiningGeometry
	{get { return GenerateGeometry(); } }

	/// <summary>
	/// Each exposed side adds its own two-point figure. With the 200×100 example, the left figure
	/// runs from (8, 20) to (8, 80) and the top figure from (40, 5) to (160, 5).
	/// </summary>
	private Geometry GenerateGeometry()
	{
		StreamGeometry geometry = new StreamGeometry();
		using (StreamGeometryContext context = geometry.Open())
		{
			if (this.FireOnSectionSettings.ShowFireLeft)
			{
				context.BeginFigure(new Point(spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, true);
				context.LineTo(new Point(spacingFromEdgeWidthPx, CanvasHeight * (1- FireLengthFromEdge)), false, false);
			}
			if (this.FireOnSectionSettings.ShowFireTop)
			{
				context.BeginFigure(new Point(CanvasWidth * FireLengthFromEdge, spacingFromEdgeHeightPx), false, true);
				context.LineTo(new Point(CanvasWidth * (1 - FireLengthFromEdge), spacingFromEdgeHeightPx), false, false);
			}
			if (this.FireOnSectionSettings.ShowFireRight)
			{
				context.BeginFigure(new Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight * FireLengthFromEdge), false, true);
				context.LineTo(new Point(CanvasWidth - spacingFromEdgeWidthPx, CanvasHeight * (1 - FireLengthFromEdge)), false, false);
			}
			if (this.FireOnSectionSettings.ShowFireBottom)
			{
				context.BeginFigure(new Point(CanvasWidth * FireLengthFromEdge, CanvasHeight - spacingFromEdgeHeightPx), false, true);
				context.LineTo(new Point(CanvasWidth * (1 - FireLengthFromEdge), CanvasHeight - spacingFromEdgeHeightPx), false, false);
			}
		}

		return geometry;
	}
}
/// <summary>
/// Chooses which sides of the section show fire lines, and the stroke width they use. The
/// parameterless constructor leaves every flag false and the stroke width at 4.
/// </summary>
public class FireOnSectionSettings
{
	public double StrokeThickness { get; set; } = 4;
	/// <summary>
	/// The parameter order is top, bottom, right, left. A caller must pass the exposure flags in
	/// that order. This constructor always sets ShowFireOnSides to true.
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
	{ }

	public bool ShowFireOnSides { get; set; }
	public bool ShowFireLeft { get; set; }
	public bool ShowFireTop { get; set; }
	public bool ShowFireRight { get; set; }
	public bool ShowFireBottom { get; set; }
}
