/*
 * Holds the internal forces and displacements at position X along a member. Neither constructor
 * can be skipped, because every value is read-only. The first constructor takes a total torsion
 * MxEd and assigns all of it to TtEd, with TwEd and BEd set to zero. The second takes TtEd, TwEd
 * and BEd separately and derives MxEd as TtEd + TwEd. Forces and moments are rounded to 3 decimals
 * and displacements to 6, while X is kept unrounded. After assignment, checkInput throws if any
 * value is NaN.
 */
namespace BelveZa.Steel.Library.Models
{
    /// <summary>
    /// Sectional Force Class
    /// </summary>
    public class SectionalForce
    {
        /// <summary>
        /// The NaN defaults let checkInput catch any property a constructor leaves unassigned.
        /// </summary>
        public double X { get; } = double.NaN;
        public double NEd { get; } = double.NaN;
        public double VyEd { get; } = double.NaN;
        public double VzEd { get; } = double.NaN;
        public double MxEd { get; } = double.NaN;
        public double MyEd { get; } = double.NaN;
        public double MzEd { get; } = double.NaN;
        public double TtEd { get; } = double.NaN;
        public double TwEd { get; } = double.NaN;
        public double BEd { get; } = double.NaN;
        public double UzEd { get; } = double.NaN;
        public double UyEd { get; } = double.NaN;
        /// <summary>
        /// The parameter order here ends with UyEd then UzEd; the second constructor puts TtEd,
        /// TwEd and BEd where this one has MxEd.
        /// </summary>
        public SectionalForce(double x, double NEd, double VyEd, double VzEd, double MxEd, double MyEd, double MzEd, double UyEd, double UzEd)
        {
            X = x;
            this.NEd = Math.Round(NEd, 3);
            this.VyEd = Math.Round(VyEd, 3);
            this.VzEd = Math.Round(VzEd, 3);
            this.MxEd = Math.Round(MxEd, 3);
            this.MyEd = Math.Round(MyEd, 3);
            this.MzEd = Math.Round(MzEd, 3);
            // All of the torsion is treated as St. Venant torsion, so warping torsion and bimoment
            // are zero.
            this.TtEd = Math.Round(MxEd, 3);
            this.TwEd = 0;
            this.BEd = 0;
            // Displacements keep 6 decimals against 3 for forces, so small deflections are not
            // rounded to zero.
            this.UyEd = Math.Round(UyEd, 6);
            this.UzEd = Math.Round(UzEd, 6);
            checkInput();
        }

        public SectionalForce(double x, double NEd, double VyEd, double VzEd, double TtEd, double TwEd, double BEd, double MyEd, double MzEd, double UyEd, double UzEd)
        {
            X = x;
            this.NEd = Math.Round(NEd, 3);
            this.VyEd = Math.Round(VyEd, 3);
            this.VzEd = Math.Round(VzEd, 3);
            this.TtEd = Math.Round(TtEd, 3);
            this.TwEd = Math.Round(TwEd, 3);
            this.BEd = Math.Round(BEd, 3);
            // The sum is formed from the unrounded inputs, so for TtEd 1.0004 and TwEd 2.0004 the
            // result is MxEd 3.001 while TtEd and TwEd are 1.0 and 2.0.
            this.MxEd = Math.Round(TtEd + TwEd, 3);
            this.MyEd = Math.Round(MyEd, 3);
            this.MzEd = Math.Round(MzEd, 3);
            this.UyEd = Math.Round(UyEd, 6);
            this.UzEd = Math.Round(UzEd, 6);
            checkInput();
        }

        /// <summary>
        /// Math.Round leaves NaN as NaN, so a NaN argument reaches this check and throws a plain
        /// Exception that names the field.
        /// </summary>
        private void checkInput()
        {
            if (double.IsNaN(X)) throw new Exception("X cannot be double.NaN");
            if (double.IsNaN(NEd)) throw new Exception("NEd cannot be double.NaN");
            if (double.IsNaN(VyEd)) throw new Exception("VyEd cannot be double.NaN");
            if (double.IsNaN(VzEd)) throw new Exception("VzEd cannot be double.NaN");
            if (double.IsNaN(MxEd)) throw new Exception("MxEd cannot be double.NaN");
            if (double.IsNaN(MyEd)) throw new Exception("MyEd cannot be double.NaN");
            if (double.IsNaN(MzEd)) throw new Exception("MzEd cannot be double.NaN");
            if (double.IsNaN(TtEd)) throw new Exception("TtEd cannot be double.NaN");
            if (double.IsNaN(TwEd)) throw new Exception("TwEd cannot be double.NaN");
            if (double.IsNaN(BEd)) throw new Exception("BEd cannot be double.NaN");
            if (double.IsNaN(UzEd)) throw new Exception("UzEd cannot be double.NaN");
            if (double.IsNaN(UyEd)) throw new Exception("UyEd cannot be double.NaN");
        }
    }

}
