/*
 * Classifies an outstand flange using its stress distribution. Alpha and the signs of the two end
 * stresses select fully tensioned, fully compressed, tension-tip or compression-tip limits. These
 * are tested against c/t in Class 1 to 3 order, falling back to Class4. The Class3 limit for the
 * tip cases uses kSigma instead of a fixed factor, and the result is fixed in the constructor.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_5_Classification
{
    public class Table5_2_2_OutstandFlanges_Ver2
    {
        #region Constructors

        public Table5_2_2_OutstandFlanges_Ver2(double alpha, double psi, double sigmaX1, double sigmaX2, double kSigma, double c, double t, double epsilon)
        {
            Alpha = alpha;
            Psi = psi;
            this.SigmaX1 = sigmaX1;
            this.SigmaX2 = sigmaX2;
            this.kSigma = kSigma;
            this.c = c;
            this.t = t;
            this.Epsilon = epsilon;
            this.Classification = GetClassification();
        }

        #endregion

        #region Properties

        public double Alpha { get; }
        public double Psi { get; }

        public double SigmaX1 { get; }
        public double SigmaX2 { get; }
        
        public double kSigma { get; }
        public double c { get; }
        public double t { get; }
        public double Epsilon { get; }
        public CrossSectionClassification Classification { get; }

        #endregion

        #region Methods
        
        private CrossSectionClassification GetClassification()
        {
            // The comparisons are exact: alpha 0 or 1 decides first, before any sign test, so a
            // value like 0.9999 falls through to the sign checks. SigmaX1 negative with SigmaX2
            // positive uses the tension-tip limits, and the reverse uses the compression-tip
            // limits.
            if (Alpha == 0) // Part in Tension
                return GetClassificationPartInTension();
            else if (Alpha == 1) // Part in Compression
                return GetClassificationPartInCompression();
            else if (SigmaX1 < 0 && SigmaX2 > 0) // Tip in Tension
                return GetClassificationTipInTension();
            else if (SigmaX1 > 0 && SigmaX2 < 0) // Tip in Compression
                return GetClassificationTipInCompression();
            else if (SigmaX1 > 0 && SigmaX2 > 0)
                return GetClassificationPartInTension();
            else if (SigmaX1 < 0 && SigmaX2 < 0)
                return GetClassificationPartInCompression();
            else
            {
                // Cases not matched above, such as a zero end stress with alpha neither 0 nor 1,
                // are treated as fully compressed.
                return GetClassificationPartInCompression();
            }
        }

        #region Part In Tension

        private CrossSectionClassification GetClassificationPartInTension()
        {
            // A part without compression is Class1 whatever its c/t.
            return CrossSectionClassification.Class1;
        }

        #endregion

        #region Part in Compression

        private CrossSectionClassification GetClassificationPartInCompression()
        {
            CrossSectionClassification result = CrossSectionClassification.Class4;

            if (this.c / this.t <= 9 * Epsilon)
                return CrossSectionClassification.Class1;
            else if (this.c / this.t <= 10 * Epsilon)
                return CrossSectionClassification.Class2;
            else if (this.c / this.t <= 14 * Epsilon)
                return CrossSectionClassification.Class3;
            else
                return result;
        }

        #endregion

        #region Tip Part In Compression

        private CrossSectionClassification GetClassificationTipInCompression()
        {
            CrossSectionClassification result = CrossSectionClassification.Class4;

            // Epsilon 1 and alpha 0.75 give Class1 and Class2 limits of 12 and about 13.3; with
            // kSigma 1 the Class3 limit is 21, so c/t 13 is Class2.
            if (this.c / this.t <= 9 * Epsilon / Alpha)
                return CrossSectionClassification.Class1;
            else if (this.c / this.t <= 10 * Epsilon / Alpha)
                return CrossSectionClassification.Class2;
            else if (this.c / this.t <= 21 * Epsilon * Math.Sqrt(kSigma))
                return CrossSectionClassification.Class3;
            else
                return result;
        }

        #endregion

        #region Tip Part In Tension

        private CrossSectionClassification GetClassificationTipInTension()
        {
            CrossSectionClassification result = CrossSectionClassification.Class4;

            // Dividing by alpha·√alpha raises the limits more than in the compression-tip case:
            // alpha 0.64 gives 0.512, so with epsilon 1 the Class1 limit is about 17.6.
            if (this.c / this.t <= 9 * Epsilon / (Alpha * Math.Sqrt(Alpha)))
                return CrossSectionClassification.Class1;
            else if (this.c / this.t <= 10 * Epsilon / (Alpha * Math.Sqrt(Alpha)))
                return CrossSectionClassification.Class2;
            else if (this.c / this.t <= 21 * Epsilon * Math.Sqrt(kSigma))
                return CrossSectionClassification.Class3;
            else
                return result;
        }

        #endregion

        #endregion
    }
}
