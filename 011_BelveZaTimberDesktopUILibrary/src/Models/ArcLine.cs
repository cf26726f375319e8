/*
 * Models a half circle whose two ends share one z, so the segment between them is a diameter. The
 * direction of the ends picks the half: with y rising from Start to End it is the half above the
 * center in z, and with y falling it is the half below, as MaxZ and MinZ report. GetZ and GetY
 * solve the circle equation around the center (a, b), which SetProperties fills in once Radius is
 * set.
 */
using System;
using System.Linq;

namespace BelveZa.Timber.DesktopUI.Library.Models
{
    public class ArcLine : Line
    {
        public ArcLine(Coordinate start, Coordinate end) : base(start, end)
        {
            // Equal z is required because the radius is taken from the y gap alone.
            if (end.z != start.z) throw new Exception("Circle must be defined by a horizontal line going through the center");

            yCenter = (end.y + start.y) / 2;
            zCenter = (end.z + start.z) / 2;

            Radius = Math.Abs(end.y - start.y) / 2;
            SetProperties();
        }
        public double Radius { get; }
        double a { get; set; }
        double b { get; set; }

        double zCenter { get; set; }
        double yCenter { get; set; }

        public override double MaxZ()
        {
            if (End.y >= Start.y)
            {
                return zCenter + Radius;
            }
            else
            {
                return zCenter;
            }
        }

        public override double MinZ()
        {
            if (End.y >= Start.y)
            {
                return zCenter;
            }
            else
            {
                return zCenter - Radius;
            }
        }

        public override double MaxY()
        {
            return Math.Max(Start.y, End.y);
        }

        public override double MinY()
        {
            return Math.Min(Start.y, End.y);
        }

        internal override double GetZ(double y)
        {
            // Returns the root above the center whichever half this arc is. With center (2, 5) and
            // radius 2, y = 3 gives 5 + sqrt(3) ≈ 6.73.
            double z = this.b + Math.Sqrt(Math.Pow(this.Radius, 2) - Math.Pow(y - this.a, 2));
            return z;
        }

        internal override double GetY(double z)
        {
            double y;
            // While both ends keep the equal z that the constructor checks, this test is false and
            // the smaller root a - sqrt(...) is returned.
            if (Start.z > End.z)
            {
                y = this.a + Math.Sqrt(Math.Pow(this.Radius, 2) - Math.Pow(z - this.b, 2));
            }
            else
            {
                y = this.a - Math.Sqrt(Math.Pow(this.Radius, 2) - Math.Pow(z - this.b, 2));
            }

            return y;
        }

        private void SetProperties()
        {
            double midY = (Start.y + End.y) / 2;
            double midZ = (Start.z + End.z) / 2;

            double distance = Math.Sqrt(Math.Pow(End.y - Start.y, 2) + Math.Pow(End.z - Start.z, 2));

            if (Start.y <= End.y)
            {
                a = midY + Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(distance / 2, 2)) * (Start.z - End.z) / distance;
                b = midZ + Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(distance / 2, 2)) * (End.y - Start.y) / distance;
            }
            else
            {
                a = midY - Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(distance / 2, 2)) * (Start.z - End.z) / distance;
                b = midZ - Math.Sqrt(Math.Pow(Radius, 2) - Math.Pow(distance / 2, 2)) * (End.y - Start.y) / distance;
            }
        }
    }
}
