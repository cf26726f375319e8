/*
 * Builds a small filled arrow as a WPF stream geometry wrapped in an EmptyShape with a black fill.
 * A caller gets a builder from NewBuilder, sets the tip with SetToPoint and then the shaft length
 * with SetArrowLenghtPoint, and each setter returns the next step interface. It then calls one of
 * the four Build methods. Every Build method traces the same closed figure: a triangular head of
 * fixed size 5 at the tip, then a straight shaft of the set length running away from the tip.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Shapes;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.ShapeBuilders
{
    internal class ArrowShapeBuilder : 
        IArrowShapeBuilderStep1, IArrowShapeBuilderStep2, IArrowShapeBuilderStep3
    {
        /// <summary>
        /// The geometry handed to the returned shape; it is created once per builder instance.
        /// </summary>
        protected StreamGeometry _geometryStream = new();
        protected StreamGeometryContext _streamContentext;
        private Point? _toPoint;        
        /// <summary>
        /// Stays 0 unless SetArrowLenghtPoint is called, and then the shaft segment ends on the tip
        /// itself, so only the head shows.
        /// </summary>
        private double _arrowLenght = 0;

        /// <summary>
        /// Private so that instances come only from NewBuilder, which returns the first step
        /// interface.
        /// </summary>
        private ArrowShapeBuilder()
        {
        }

        internal static IArrowShapeBuilderStep1 NewBuilder()
        {
            return new ArrowShapeBuilder();
        }

        public IArrowShapeBuilderStep2 SetToPoint(Point point)
        {
            _toPoint = point;
            return this;
        }

        public IArrowShapeBuilderStep3 SetArrowLenghtPoint(double lenght)
        {
            _arrowLenght = lenght;
            return this;
        }

        /// <summary>
        /// Throws when SetToPoint was never called. Worked example: tip (100, 50) and length 20
        /// give head corners (95, 47.5) and (95, 52.5), a return to the tip, and a shaft ending at
        /// (80, 50), so the head and shaft lie on the smaller-X side of the tip.
        /// </summary>
        public Shape BuildLeftPointing()
        {
            if (_toPoint is null) throw new Exception("toPoint is null");

            var X = _toPoint.Value.X;
            var Y = _toPoint.Value.Y;
            var length = 5d;

            _streamContentext = _geometryStream.Open();
            _streamContentext.BeginFigure(new Point(X, Y), isFilled: true, isClosed: true);

            // The head half-width is length / 2, so the triangle is 5 deep and 5 wide.
            _streamContentext.LineTo(new Point(X - length, Y - length / 2), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(new Point(X - length, Y + length / 2), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(_toPoint.Value, isStroked: true, isSmoothJoin: true);
            // The shaft is drawn after returning to the tip; because the figure is closed, WPF
            // adds a segment from the shaft end back to the tip, so the shaft has no area and
            // shows only through the shape's stroke.
            _streamContentext.LineTo(new Point(X - _arrowLenght, Y), isStroked: true, true);

            // Closing the context commits the figure to the geometry; the shape is built only
            // after this.
            _streamContentext.Close();
            
            return new EmptyShape(_geometryStream)
            {
                Fill = Brushes.Black
            };
        }

        /// <summary>
        /// Mirror of BuildLeftPointing: with tip (100, 50) and length 20, the head base sits at x =
        /// 105 and the shaft ends at (120, 50), all on the larger-X side of the tip.
        /// </summary>
        public Shape BuildRightPointing()
        {
            if (_toPoint is null) throw new Exception("toPoint is null");

            var X = _toPoint.Value.X;
            var Y = _toPoint.Value.Y;
            var length = 5d;

            _streamContentext = _geometryStream.Open();
            _streamContentext.BeginFigure(new Point(X, Y), isFilled: true, isClosed: true);

            _streamContentext.LineTo(new Point(X + length, Y - length / 2), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(new Point(X + length, Y + length / 2), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(_toPoint.Value, isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(new Point(X + _arrowLenght, Y), isStroked: true, true);

            _streamContentext.Close();
            return new EmptyShape(_geometryStream)
            {
                Fill = Brushes.Black
            };
        }

        /// <summary>
        /// WPF's Y axis grows downward, so the head base at Y - 5 and the shaft end at Y - length
        /// both lie above the tip on screen; tip (100, 50) and length 20 give base corners (97.5,
        /// 45) and (102.5, 45) and a shaft end at (100, 30).
        /// </summary>
        public Shape BuildDownPointing()
        {
            if (_toPoint is null) throw new Exception("toPoint is null");

            var X = _toPoint.Value.X;
            var Y = _toPoint.Value.Y;
            var length = 5d;

            _streamContentext = _geometryStream.Open();
            _streamContentext.BeginFigure(new Point(X, Y), isFilled: true, isClosed: true);

            _streamContentext.LineTo(new Point(X - length / 2, Y - length), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(new Point(X + length / 2, Y - length), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(_toPoint.Value, isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(new Point(X, Y - _arrowLenght), isStroked: true, true);

            _streamContentext.Close();
            return new EmptyShape(_geometryStream)
            {
                Fill = Brushes.Black
            };
        }

        /// <summary>
        /// Vertical mirror of BuildDownPointing: the head base at Y + 5 and the shaft end at Y +
        /// length lie below the tip on screen.
        /// </summary>
        public Shape BuildUpPointing()
        {
            if (_toPoint is null) throw new Exception("toPoint is null");

            var X = _toPoint.Value.X;
            var Y = _toPoint.Value.Y;
            var length = 5d;

            _streamContentext = _geometryStream.Open();
            _streamContentext.BeginFigure(new Point(X, Y), isFilled: true, isClosed: true);

            _streamContentext.LineTo(new Point(X + length / 2, Y + length), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(new Point(X - length / 2, Y + length), isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(_toPoint.Value, isStroked: true, isSmoothJoin: true);
            _streamContentext.LineTo(new Point(X, Y + _arrowLenght), isStroked: true, true);

            _streamContentext.Close();
            return new EmptyShape(_geometryStream)
            {
                Fill = Brushes.Black
            };
        }
    }
}
