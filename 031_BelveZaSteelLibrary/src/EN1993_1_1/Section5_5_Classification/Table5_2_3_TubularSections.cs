/*
 * Classifies a tube from its diameter-to-thickness ratio against limits of 50, 70 and 90 times
 * epsilon squared for Classes 1 to 3, with Class4 beyond; the result is fixed in the constructor.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_5_Classification
{
    public class Table5_2_3_TubularSections
    {
        #region Constructors

        public Table5_2_3_TubularSections(double d, double t, double epsilon)
        {
            this.d = d;
            this.t = t;
            this.Epsilon = epsilon;
            this.Classification = GetClassification();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Outside Diameter
        /// </summary>
        public double d { get; }
        public double t { get; }
        public double Epsilon { get; }
        public CrossSectionClassification Classification { get; }

        #endregion

        #region Methods

        private CrossSectionClassification GetClassification()
        {
            CrossSectionClassification result = CrossSectionClassification.Class4;

            // Epsilon 0.81 squares to 0.6561, giving limits of about 32.8, 45.9 and 59.0, so d/t
            // 40 is Class2.
            if (this.d / this.t <= 50 * Math.Pow(Epsilon, 2))
                return CrossSectionClassification.Class1;
            else if (this.d / this.t <= 70 * Math.Pow(Epsilon, 2))
                return CrossSectionClassification.Class2;
            else if (this.d / this.t <= 90 * Math.Pow(Epsilon, 2))
                return CrossSectionClassification.Class3;
            else
                return result;
        }

        #endregion
    }
}
