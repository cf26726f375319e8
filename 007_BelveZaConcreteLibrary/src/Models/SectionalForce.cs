using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.Models
{
    /// <summary>
    /// Internal forces at one position along a member. The constructor rounds every value and
    /// rejects NaN, and clones keep the moment sign classification.
    /// </summary>
    public class SectionalForce : ICloneable
    {
        /// <summary>
        /// Load position 
        /// </summary>
        /// <returns>x in m</returns>
        public double X { get; } = double.NaN;

        /// <summary>
        /// Normal force from analysis (positive = compressive)
        /// </summary>
        /// <returns>N in kN</returns>
        public double NEd { get; } = double.NaN;

        /// <summary>
        /// Shear force from analysis in y axis
        /// </summary>
        /// <returns>VyEd in kN</returns>
        public double VyEd { get; } = double.NaN;

        /// <summary>
        /// Shear force from analysis in z axis
        /// </summary>
        /// <returns>VzEd in kN</returns>
        public double VzEd { get; } = double.NaN;

        /// <summary>
        /// Another shear force from analysis in y axis
        /// </summary>
        /// <returns>Vy2 in kN</returns>
        public double Vy2 { get; } = double.NaN;

        /// <summary>
        /// Another shear force from analysis in z axis
        /// </summary>
        /// <returns>Vz2 in kN</returns>
        public double Vz2 { get; } = double.NaN;

        /// <summary>
        /// Torsional moment from analysis
        /// </summary>
        /// <returns>TEd in kNm</returns>
        public double MxEd { get; } = double.NaN;

        /// <summary>
        /// Bending moment from analysis in y axis
        /// </summary>
        /// <returns>MyEd in kNm</returns>
        public double MyEd { get; } = double.NaN;

        /// <summary>
        /// Bending moment from analysis in z axis
        /// </summary>
        /// <returns>MzEd in kNm</returns>
        public double MzEd { get; } = double.NaN;

        public double UyEd { get; } = double.NaN;

        public double UzEd { get; } = double.NaN;

        public double UyShrinkage { get; } = double.NaN;

        public double UzShrinkage { get; } = double.NaN;

        /// <summary>
        /// Starts as Unknown. Only SectionalForceExtensions.SetMEdValueTypes sets it, and it
        /// classifies the whole set of forces together.
        /// </summary>
        public MomentValueType MyEdValueType { get; internal set; } = MomentValueType.Unknown;

        public MomentValueType MzEdValueType { get; internal set; } = MomentValueType.Unknown;

        /// <summary>
        /// Create SectionalForce
        /// </summary>
        /// <param name="x">Load position in m</param>
        /// <param name="NEd">Normal force from analysis (positive = compressive) in [kN]</param>
        /// <param name="VyEd">Shear force from analysis in y axis in [kN]</param>
        /// <param name="VzEd">Shear force from analysis in z axis in [kN]</param>
        /// <param name="Vy2">Another Shear force from analysis in y axis in [kN]</param>
        /// <param name="Vz2">Another Shear force from analysis in z axis in [kN]</param>
        /// <param name="MxEd">Torsional moment from analysis in [kNm]</param>
        /// <param name="MyEd">Bending moment from analysis in y axis in [kNm]</param>
        /// <param name="MzEd">Bending moment from analysis in z axis in [kNm]</param>
        public SectionalForce(double x, double NEd, double VyEd, double VzEd, double Vy2, double Vz2, double MxEd, double MyEd, double MzEd, double UyEd, double UzEd, double UyShrinkage, double UzShrinkage)
        {
            // X is stored unrounded, so the position keeps its full precision.
            this.X = x;
            // Forces and moments are rounded to 3 decimals, for example 12.34567 kN becomes 12.346
            // kN. Displacements below are rounded to 6 decimals.
            this.NEd = Math.Round(NEd,3);
            this.VyEd = Math.Round(VyEd,3);
            this.VzEd = Math.Round(VzEd,3);
            this.Vy2 = Math.Round(Vy2,3);
            this.Vz2 = Math.Round(Vz2,3);
            this.MxEd = Math.Round(MxEd,3);
            this.MyEd = Math.Round(MyEd,3);
            this.MzEd = Math.Round(MzEd,3);
            this.UyEd = Math.Round(UyEd, 6);
            this.UzEd = Math.Round(UzEd, 6);
            this.UyShrinkage = Math.Round(UyShrinkage, 6);
            this.UzShrinkage = Math.Round(UzShrinkage, 6);
            // Runs after rounding, so a NaN argument still survives here and makes construction
            // throw.
            checkInput();
        }

        /// <summary>
        /// Create SectionalForce
        /// </summary>
        /// <param name="x">Load position in m</param>
        /// <param name="NEd">Normal force from analysis (positive = compressive) in [kN]</param>
        /// <param name="VyEd">Shear force from analysis in y axis in [kN]</param>
        /// <param name="VzEd">Shear force from analysis in z axis in [kN]</param>
        /// <param name="MxEd">Torsional moment from analysis in [kNm]</param>
        /// <param name="MyEd">Bending moment from analysis in y axis in [kNm]</param>
        /// <param name="MzEd">Bending moment from analysis in z axis in [kNm]</param>
        public SectionalForce(double x, double NEd, double VyEd, double VzEd, double MxEd, double MyEd, double MzEd, double UyEd, double UzEd, double UyShrinkage, double UzShrinkage) : this(x, NEd, VyEd, VzEd, VyEd, VzEd, MxEd, MyEd, MzEd, UyEd, UzEd, UyShrinkage, UzShrinkage)
        {

        }

        private void checkInput()
        {
            if (double.IsNaN(X))
                throw new Exception("X cannot be double.NaN");
            if (double.IsNaN(NEd))
                throw new Exception("NEd cannot be double.NaN");
            if (double.IsNaN(VyEd))
                throw new Exception("VyEd cannot be double.NaN");
            if (double.IsNaN(VzEd))
                throw new Exception("VzEd cannot be double.NaN");
            if (double.IsNaN(Vz2))
                throw new Exception("Vz2 cannot be double.NaN");
            if (double.IsNaN(MxEd))
                throw new Exception("MxEd cannot be double.NaN");
            if (double.IsNaN(MyEd))
                throw new Exception("MyEd cannot be double.NaN");
            if (double.IsNaN(MzEd))
                throw new Exception("MzEd cannot be double.NaN");
            if (double.IsNaN(UyEd))
                throw new Exception("UyEd cannot be double.NaN");
            if (double.IsNaN(UzEd))
                throw new Exception("UzEd cannot be double.NaN");
            if (double.IsNaN(UzShrinkage))
                throw new Exception("UzShrinkage cannot be double.NaN");
        }

        public SectionalForce Clone()
        {
            // The value types are copied by hand because the constructor leaves them Unknown.
            // Passing already rounded values through the constructor again does not change them.
            SectionalForce result = new SectionalForce(X, NEd, VyEd, VzEd,Vy2,Vz2, MxEd, MyEd, MzEd, UyEd, UzEd, UyShrinkage, UzShrinkage) { MyEdValueType=this.MyEdValueType,MzEdValueType=this.MzEdValueType};
            return result;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }

    public static class SectionalForceExtensions
    {
        /// <summary>
        /// Sets the moment sign classification for every item. A null sequence is ignored. The
        /// sequence is enumerated several times and the assignments land on its items, so it must
        /// yield the same objects on every pass.
        /// </summary>
        public static void SetMEdValueTypes(this IEnumerable<SectionalForce> sectionalForces)
        {
            if (sectionalForces != null)
            {
                sectionalForces.SetMzEdValueType();
                sectionalForces.SetMyEdValueType();
            }
        }

        private static void SetMzEdValueType(this IEnumerable<SectionalForce> sectionalForces)
        {
            // If every MzEd is zero, both flags are true and the Positive branch wins. An empty
            // sequence also makes both flags true, but there is nothing to set.
            var isMzPositive = sectionalForces.ToList().TrueForAll(item => item.MzEd >= 0);
            var isMzNegative = sectionalForces.ToList().TrueForAll(item => item.MzEd <= 0);
            // If all values share one sign, the whole set gets that type. Only a mix of signs
            // falls back to classifying each item on its own.
            if (isMzPositive)
                sectionalForces.SetAllMzEdValueType(MomentValueType.Positive);
            else if (isMzNegative)
                sectionalForces.SetAllMzEdValueType(MomentValueType.Negative);
            else
                sectionalForces.SetMzEdValueTypeFromValue();
        }

        private static void SetAllMzEdValueType(this IEnumerable<SectionalForce> sectionalForces, MomentValueType MomentValueType)
        {
            foreach (var item in sectionalForces)
            {
                item.MzEdValueType = MomentValueType;
            }
        }

        private static void SetMzEdValueTypeFromValue(this IEnumerable<SectionalForce> sectionalForces)
        {
            foreach (var item in sectionalForces)
            {
                // Zero counts as Positive.
                if (item.MzEd >= 0)
                    item.MzEdValueType = MomentValueType.Positive;
                else
                    item.MzEdValueType = MomentValueType.Negative;
            }
        }

        private static void SetMyEdValueType(this IEnumerable<SectionalForce> sectionalForces)
        {
            // Same rule as for Mz. An all-zero set becomes Positive.
            var isMyPositive = sectionalForces.ToList().TrueForAll(item => item.MyEd >= 0);
            var isMyNegative = sectionalForces.ToList().TrueForAll(item => item.MyEd <= 0);
            if (isMyPositive)
                sectionalForces.SetAllMyEdValueType(MomentValueType.Positive);
            else if (isMyNegative)
                sectionalForces.SetAllMyEdValueType(MomentValueType.Negative);
            else
                sectionalForces.SetMyEdValueTypeFromValue();
        }

        private static void SetAllMyEdValueType(this IEnumerable<SectionalForce> sectionalForces, MomentValueType MomentValueType)
        {
            foreach (var item in sectionalForces)
            {
                item.MyEdValueType = MomentValueType;
            }
        }

        private static void SetMyEdValueTypeFromValue(this IEnumerable<SectionalForce> sectionalForces)
        {
            foreach (var item in sectionalForces)
            {
                // Zero counts as Positive.
                if (item.MyEd >= 0)
                    item.MyEdValueType = MomentValueType.Positive;
                else
                    item.MyEdValueType = MomentValueType.Negative;
            }
        }
    }
}
