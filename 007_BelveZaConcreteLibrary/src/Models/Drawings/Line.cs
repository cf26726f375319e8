/*
 * Base for drawing segments, holding a start and end coordinate that the constructor sets and
 * SetCoordinates can later replace together; subclasses add straight or arc specifics.
 */
namespace BelveZa.Concrete.Library.Models.Drawings
{
    public abstract class Line
    {
        public Line(Coordinate start, Coordinate end) 
        {
            Start = start;
            End = end;       
        }

        public Coordinate Start { get; private set; }        
        public Coordinate End { get; private set; }

        public void SetCoordinates(Coordinate start, Coordinate end)
        {
            Start = start;
            End = end;
        }

    }
}
