/*
 * Classifies an outstand flange from c/t alone against fixed limits of 9, 10 and 14 epsilon for
 * Classes 1 to 3, with Class4 beyond. No stress distribution is considered, and the result is
 * fixed in the constructor.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_5_Classification
{
    public class Table5_2_2_OutstandFlanges
    {
        #region Constructors

        public Table5_2_2_OutstandFlanges(double c, double t, double epsilon)
        {
            this.c = c;
            this.t = t;
            this.Epsilon = epsilon;
            this.Classification = GetClassification();
        }

        #endregion

        #region Properties

        public double c { get; }
        public double t { get; }
        public double Epsilon { get; }
        public CrossSectionClassification Classification { get; }

        #endregion

        #region Methods

        private CrossSectionClassification GetClassification()
        {
            CrossSectionClassification result = CrossSectionClassification.Class4;

            // Epsilon 0.81 gives limits of 7.29, 8.1 and 11.34, so c/t 8 is Class2.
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
    }
}
