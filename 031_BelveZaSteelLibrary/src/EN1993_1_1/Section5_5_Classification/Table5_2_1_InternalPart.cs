/*
 * Classifies an internal compression part by testing c/t against the Class 1, 2 and 3 limits in
 * turn, returning the first that holds and Class4 otherwise. The Class 1 and 2 limits depend on
 * epsilon and alpha, the Class 3 limit on epsilon and psi. The result is fixed in the constructor.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section5_5_Classification
{
    public class Table5_2_1_InternalPart
    {
        #region Constructors

        public Table5_2_1_InternalPart(double alpha, double psi, double c, double t, double epsilon)
        {
            this.Alpha = alpha;
            this.Psi = psi;
            this.c = c;
            this.t = t;
            this.Epsilon = epsilon;
            this.Classification = GetClassification();
        }

        #endregion

        #region Properties

        public double Alpha { get; }
        public double Psi { get; }
        public double c { get; }
        public double t { get; }
        public double Epsilon { get; }
        public CrossSectionClassification Classification { get; }

        #endregion

        /// <summary>
        /// Worked case with epsilon 1, alpha 1 and psi 1: the limits are 396/12 = 33, 456/12 = 38
        /// and 42/1.0 = 42, so c/t 35 is Class2.
        /// </summary>
        private CrossSectionClassification GetClassification()
        {
            CrossSectionClassification result = CrossSectionClassification.Class4;

            if (this.c / this.t <= criterionClass1())
                return CrossSectionClassification.Class1;
            else if (this.c / this.t <= criterionClass2())
                return CrossSectionClassification.Class2;
            else if (this.c / this.t <= criterionClass3())
                return CrossSectionClassification.Class3;
            else
                return result;
        }

        #region Private Methods

        /// <summary>
        /// Alpha 0 makes the limit infinite, so the part passes as Class1; a NaN alpha fails both
        /// tests and reaches the throw.
        /// </summary>
        private double criterionClass1()
        {
            if (Alpha > 0.5)
            {
                return 396 * Epsilon / (13 * Alpha - 1);
            }
            else if (Alpha <= 0.5)
            {
                return 36 * Epsilon / Alpha;
            }
            else
            {
                throw new Exception();
            }
        }

        private double criterionClass2()
        {
            if (Alpha > 0.5)
            {
                return 456 * Epsilon / (13 * Alpha - 1);
            }
            else if (Alpha <= 0.5)
            {
                return 41.5 * Epsilon / Alpha;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Both branches meet near psi -1: 42/0.34 ≈ 123.5 epsilon and 62·2·1 = 124 epsilon. A NaN
        /// psi reaches the throw.
        /// </summary>
        private double criterionClass3()
        {
            if (this.Psi > -1)
            {
                return 42 * Epsilon / (0.67 + 0.33 * Psi);
            }
            else if (this.Psi <= -1)
            {
                return 62 * Epsilon * (1 - Psi) * Math.Sqrt(-Psi);
            }
            else
            {
                throw new Exception();
            }
        }

        #endregion
    }
}
