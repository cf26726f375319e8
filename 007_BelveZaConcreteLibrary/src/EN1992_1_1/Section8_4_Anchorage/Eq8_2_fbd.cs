/*
 * Works out the design bond stress fbd = 2.25·η1·η2·fctd. fctd comes from fctk005, looked up in
 * Table3_1, and passed through Eq3_16_fctd. The diameter-based constructor sets η1 to 1 and
 * derives η2 from the bar size.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using System;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage
{
    public class Eq8_2_fbd
    {
        public string EquationNo { get; } = "Eq. 8.2";

        /// <summary>
        /// The bar size is converted from metres to millimetres. Bars up to 32 mm give 1.0. A 40 mm
        /// bar gives (132 − 40)/100 = 0.92.
        /// </summary>
        private static double GetEta2(double Ø)
        {
            double diameterMM = Ø * 1000;
            if (diameterMM <= 32)
                return 1.0;
            else
                return (132 - diameterMM) / 100;
        }

        internal Eq8_2_fbd(double Ø, double fck, double gammaC, double alphaCT)
            : this(1.0, GetEta2(Ø), fck, gammaC, alphaCT)
        {
            // Only this constructor sets Ø. An instance built directly with eta1 and eta2 leaves Ø
            // at 0.
            this.Ø = Ø;
        }

        internal Eq8_2_fbd(double eta1, double eta2, double fck, double gammaC, double alphaCT)
        {
            this.eta1 = eta1;
            this.eta2 = eta2;
            this.fck = fck;
            GammaC = gammaC;

            // fck is capped at 60·10⁶ before the fctk005 lookup, so stronger concrete gets no
            // extra bond stress.
            double fckMax = Math.Min(fck, 60 * Math.Pow(10, 6));

            fctk005 = Table3_1_ConcreteParameters.Get_fctk005(fckMax);
            Eq3_16_Fctd = new Eq3_16_fctd(fctk005, GammaC, alphaCT);
            fctd = Eq3_16_Fctd.fctd;
            fbd = Getfbd();
        }


        public double Ø { get; }
        public double eta1 { get; }
        public double eta2 { get; }
        public double fck { get; }
        public double fctk005 { get; }
        public double GammaC { get; }
        public double fctd { get; }
        public double fbd { get; }
        public Eq3_16_fctd Eq3_16_Fctd { get; }



        public double Getfbd()
        {
            return 2.25 * eta1 * eta2 * fctd;
        }
    }
}
