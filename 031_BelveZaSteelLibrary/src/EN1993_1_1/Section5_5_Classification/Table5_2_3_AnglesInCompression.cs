/*
 * Classifies an angle in compression as Class3 or Class4 only; no Class1 or Class2 result exists,
 * and the result is fixed in the constructor.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_5_Classification
{
    public class Table5_2_3_AnglesInCompression
    {
        #region Constructors

        public Table5_2_3_AnglesInCompression(double h, double b, double t, double epsilon)
        {
            this.h = h;
            this.b = b;
            this.t = t;
            this.Epsilon = epsilon;
            this.Classification = GetClassification();
        }

        #endregion

        #region Properties

        public double h { get; }
        public double b { get; }
        public double t { get; }
        public double Epsilon { get; }
        public CrossSectionClassification Classification { get; }

        #endregion

        #region Methods

        private CrossSectionClassification GetClassification()
        {
            CrossSectionClassification result = CrossSectionClassification.Class4;

            // Both tests must hold: h 100, b 100, t 10 and epsilon 1 give h/t 10 ≤ 15 and 200/20 =
            // 10 ≤ 11.5, so the angle is Class3.
            if (this.h / this.t <= 15 * Epsilon && (this.b + this.h) / (2 * this.t) <= 11.5 * Epsilon)
                return CrossSectionClassification.Class3;
            else
                return result;
        }

        #endregion
    }
}
