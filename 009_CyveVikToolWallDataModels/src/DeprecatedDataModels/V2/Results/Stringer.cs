/*
 * Plain mutable rectangle of stringer coordinates; the constructor and setters store values
 * without any range or order check.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Results
{
    internal class Stringer
    {
        public Stringer(double x1, double x2, double y1, double y2)
        {
            X1 = x1;
            X2 = x2;
            Y1 = y1;
            Y2 = y2;
        }

        public double X1 { get; set; }
        public double X2 { get; set; }
        public double Y1 { get; set; }
        public double Y2 { get; set; }
    }
}
