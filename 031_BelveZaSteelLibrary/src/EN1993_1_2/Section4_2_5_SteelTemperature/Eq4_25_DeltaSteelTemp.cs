using BelveZa.Steel.Material.Library;
using System;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_5_SteelTemperature
{
    /// <summary>
    /// Eq. 4.25 temperature rise over one time step. Inputs are checked before the value is
    /// computed in the constructor.
    /// </summary>
    public class Eq4_25_DeltaSteelTemp
    {
        public double rho { get; } = SteelMaterialProperties.Density;
        public Eq4_25_DeltaSteelTemp(double ksh, double amV, double ca, double hnet, double delta_t)
        {
            this.ksh = ksh;
            this.AmV = amV;
            this.ca = ca;
            this.hnet = hnet;
            this.delta_t = delta_t;
            checkInput();   
            deltaSteelTemp = Eq4_25();
        }
     
        /// <summary>
        /// correction factor shodow effect
        /// </summary>
        ///<unit name="-"/>
        public double ksh { get; }
        /// <summary>
        /// section factor
        /// </summary>
        /// <unit name="m⁻¹"/>
        public double AmV { get; }
        /// <summary>
        /// specific heat of steel
        /// </summary>
        ///<unit name="J/kgK"/>
        public double ca { get; }
        /// <summary>
        /// design value of net heat flux per unit area
        /// </summary>
        ///<unit name="W/m²"/>
        public double hnet { get; }
        ///<summary>
        /// delta of time
        ///</summary>
        ///<unit name="s"/>
        public double delta_t { get; }
        /// <summary>
        /// deltatemperature
        /// </summary>
        ///<unit name="K"/>
        public double deltaSteelTemp { get; }
        private double Eq4_25()
        {
            // Example: ksh 1, Am/V 200, ca 600, rho 7850, hnet 20000 and delta_t 5 give
            // 1*200/(600*7850)*20000*5, which is about 4.25 K.
            return ((ksh * AmV) / (ca * rho)) * hnet * delta_t;
        }

        /// <summary>
        /// All factors must be positive. hnet may be zero but not negative, and delta_t may be at
        /// most 5 s.
        /// </summary>
        private void checkInput()
        {
            if (ksh <= 0) throw new ArgumentException($"ksh value out of range - {ksh}");
            if (AmV <= 0) throw new ArgumentException($"AmV value out of range - {AmV}");
            if (ca <= 0) throw new ArgumentException($"ca value out of range - {ca}");
            if (rho <= 0) throw new ArgumentException($"rho value out of range - {rho}");
            if (hnet < 0) throw new ArgumentException($"hnet value out of range - {hnet}");
            if (delta_t > 5) throw new ArgumentException($"delta_t value out of range - {delta_t}");
        }
    }

}
