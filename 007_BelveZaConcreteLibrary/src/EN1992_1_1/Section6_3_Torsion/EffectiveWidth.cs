/*
 * Computes the effective wall thickness tef for one side line of a rectangular or circular
 * concrete section. The constructor copies the area and perimeter from the section, evaluates tef
 * once and stores it, and every property is read-only afterwards. The result combines three
 * candidates: Ac/u, twice the smallest distance from a longitudinal bar to the given side (or to
 * the circular edge), and half the section dimension across that side. Any section type other than
 * rectangular or circular raises an exception during construction.
 */
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion
{
    /// <summary>
    /// Calculates the effective wall thickness for torsion.
    /// </summary>
    public class EffectiveWidth
    {
        #region initialization
        internal EffectiveWidth(IConcreteSection concreteSection, Line line)
        {
            this.ConcreteSection = concreteSection;
            this.Ac = this.ConcreteSection.Ac;
            this.u = this.ConcreteSection.u;
            this.Line = line;

            // Must run after Ac, u and Line are assigned, because GetTef reads all three.
            this.tef = GetTef();


        }

        #endregion


        /// <summary>
        /// Concrete section.
        /// </summary>
        public IConcreteSection ConcreteSection { get; }



        /// <summary>
        /// Area of the concrete section.
        /// </summary>
        public double Ac { get; }


        /// <summary>
        /// Local concrete side.
        /// </summary>
        public Line Line { get; }
        

        /// <summary>
        /// Perimeter of the concrete section.
        /// </summary>
        public double u { get; }
        

        /// <summary>
        /// Effective thickness, i-th wall.
        /// </summary>
        public double tef { get; }


        #region private methods

        private double GetTef()
        {
            double tef_1 = Ac/u;
            double tef_2 = GetTef2();
            double tef_3 = GetTef3();

            // tef = min(max(Ac/u, tef_2), tef_3). Example: a rectangle 300 wide and 500 high has
            // Ac = 150000 and u = 1600, so Ac/u = 93.75. A bar 50 from the left side gives tef_2 =
            // 100, and the left side gives tef_3 = 150. The result is min(max(93.75, 100), 150) =
            // 100.
            return Math.Min(Math.Max(tef_1,tef_2),tef_3);
        }


        private double GetTef2()
        {
            if (ConcreteSection is RectangularConcreteSection rectangularConcreteSection)
            {
                return GetTef2(rectangularConcreteSection);
            }
            if (ConcreteSection is CircularConcreteSection circularConcreteSection)
            {
                return GetTef2(circularConcreteSection);
            }
            throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
        }


        private double GetTef3()
        {
            if (ConcreteSection is RectangularConcreteSection rectangularConcreteSection)
            {
                return GetTef3(rectangularConcreteSection);
            }
            if (ConcreteSection is CircularConcreteSection circularConcreteSection)
            {
                return GetTef3(circularConcreteSection);
            }
            throw new Exception($"'{ConcreteSection.GetType()}' is not implemented");
        }


        private double GetTef2(RectangularConcreteSection concreteSection)
        {
            double yMin = Math.Min(Line.Start.y, Line.End.y);
            double yMax = Math.Max(Line.Start.y, Line.End.y);
            double zMin = Math.Min(Line.Start.z, Line.End.z);
            double zMax = Math.Max(Line.Start.z, Line.End.z);

            List<double> tefList = new List<double>();


            foreach (var item in concreteSection.LongitudinalReinforcements)
            {
                // distance to the edge line
                double di;

                // Coordinates are rounded to 8 decimals before comparing. A side whose ends have
                // equal y is treated as constant-y, and the bar distance is measured in y.
                // Otherwise a side with equal z measures the distance in z, and a sloped line
                // throws.
                if (Math.Round(yMin,8) == Math.Round(yMax, 8))
                {
                    di = Math.Abs(yMin - item.yPosition);
                }
                else if(Math.Round(zMin,8) == Math.Round(zMax, 8))
                {
                    di = Math.Abs(zMin - item.zPosition);
                }
                else
                {
                    throw new Exception("Line is neither vertical nor horizontal");
                }

                 di = 2 * di;
                 
                
                 // A bar outside the concrete contributes 0, which becomes the minimum. tef_2 is
                 // then 0, and the outer Max in GetTef falls back to Ac/u.
                 if(concreteSection.IsRebarOutsideConcreteSection(item))
                 {
                    di = 0;
                 }
                 tefList.Add(di);

            }

            // LINQ Min throws InvalidOperationException when the section has no longitudinal
            // reinforcement.
            return tefList.Min();

        }


        private double GetTef2(CircularConcreteSection concreteSection)
        {

            List<double> tefList = new List<double>();

            double diameter = concreteSection.Diameter;
            double r = diameter / 2;

            foreach (var item in concreteSection.LongitudinalReinforcements)
            {
                // This is the radial distance of the bar from y = 0, z = 0, so di is measured
                // against a circle centred there. Example: r = 200 and a bar at (0, 150) give di =
                // 2·(200 − 150) = 100.
                double ri = Math.Sqrt(Math.Pow(item.zPosition,2)+ Math.Pow(item.yPosition, 2));

                double di = 2 * (r - ri);

                if (concreteSection.IsRebarOutsideConcreteSection(item))
                {
                    di = 0;
                }

                tefList.Add(di);
            }

            return tefList.Min();
        }


        /// <summary>
        /// Line must match one of the four section sides when compared with ==. Left and right
        /// sides give half the width, top and bottom give half the height, and anything else
        /// throws.
        /// </summary>
        private double GetTef3(RectangularConcreteSection concreteSection)
        {
            if (Line == concreteSection.ConcreteLeftLine || Line == concreteSection.ConcreteRightLine)
                return concreteSection.Width / 2;
            else if (Line == concreteSection.ConcreteTopLine || Line == concreteSection.ConcreteBottomLine)
                return concreteSection.Height / 2;
            else
                throw new Exception("Line is not on section side");
        }




        private double GetTef3(CircularConcreteSection concreteSection)
        {
            return concreteSection.Diameter / 2;
        }
        #endregion
    }
}
