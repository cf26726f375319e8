using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DaldaVo.Graphics.Library.Models.InputModels;

namespace DaldaVo.DesktopUI.UserControls;

/// <summary>
/// A plain drawing of the column along its height: the column line, the supports with their
/// restraints (N, F, M: X fixed, F free, S spring), the reactions and one sectional force
/// diagram, all from the graphics inputs that Services/GraphicsConverters build.
/// </summary>
public class ColumnGraphicsCanvas : Canvas
{
    private const double _margin = 40;

    public ColumnGraphicsCanvas()
    {
        Background = Brushes.White;
        ClipToBounds = true;
    }

    /// <summary>
    /// Location 0 is drawn at the bottom. Nothing is drawn before the canvas has a size or while
    /// the column has no length.
    /// </summary>
    internal void Draw(double minLocation, double maxLocation, IEnumerable<SupportInput> supports, IEnumerable<ReactionInput> reactions, SectionalForceInput? sectionalForces)
    {
        Children.Clear();
        double length = maxLocation - minLocation;
        if (ActualHeight <= 2 * _margin || ActualWidth <= 2 * _margin || length <= 0) return;

        double scale = (ActualHeight - 2 * _margin) / length;
        double x0 = ActualWidth / 2;
        double Y(double location) => ActualHeight - _margin - (location - minLocation) * scale;

        Children.Add(new Line { X1 = x0, X2 = x0, Y1 = Y(minLocation), Y2 = Y(maxLocation), Stroke = Brushes.Black, StrokeThickness = 3 });

        if (sectionalForces != null && sectionalForces.SectionalForces.Count > 0)
        {
            double maxValue = sectionalForces.SectionalForces.Max(item => Math.Abs(item.Value));
            double valueScale = maxValue > 0 ? (ActualWidth / 2 - _margin) * 0.6 / maxValue : 0;
            double sign = sectionalForces.IsPositiveRightWards ? 1 : -1;
            Polyline diagram = new() { Stroke = Brushes.Blue, StrokeThickness = 1.5 };
            diagram.Points.Add(new Point(x0, Y(sectionalForces.SectionalForces[0].Location)));
            foreach (var force in sectionalForces.SectionalForces)
                diagram.Points.Add(new Point(x0 + sign * force.Value * valueScale, Y(force.Location)));
            diagram.Points.Add(new Point(x0, Y(sectionalForces.SectionalForces[^1].Location)));
            Children.Add(diagram);

            if (sectionalForces.ShowTexts)
            {
                var extreme = sectionalForces.SectionalForces.MaxBy(item => Math.Abs(item.Value))!;
                AddText(extreme.DisplayValue, x0 + sign * extreme.Value * valueScale + 4, Y(extreme.Location), Brushes.Blue);
            }
        }

        foreach (var support in supports)
        {
            Rectangle marker = new() { Width = 14, Height = 14, Fill = Brushes.Gray };
            SetLeft(marker, x0 - 7);
            SetTop(marker, Y(support.Location) - 7);
            Children.Add(marker);
            AddText($"N:{Short(support.RestraintN)} F:{Short(support.RestraintF)} M:{Short(support.RestraintM)}", x0 - 150, Y(support.Location) - 8, Brushes.Black);
        }

        foreach (var reaction in reactions)
        {
            string text = string.Join("  ", new[] { reaction.DisplayValueN, reaction.DisplayValueF, reaction.DisplayValueM }.Where(item => !string.IsNullOrEmpty(item)));
            AddText(text, x0 + 12, Y(reaction.Location) - 8, Brushes.DarkRed);
        }
    }

    private static string Short(Graphics.Library.Enums.RestraintType restraintType) => restraintType switch
    {
        Graphics.Library.Enums.RestraintType.Fixed => "X",
        Graphics.Library.Enums.RestraintType.Spring => "S",
        _ => "F",
    };

    private void AddText(string text, double x, double y, Brush brush)
    {
        TextBlock block = new() { Text = text, Foreground = brush };
        SetLeft(block, x);
        SetTop(block, y);
        Children.Add(block);
    }
}
