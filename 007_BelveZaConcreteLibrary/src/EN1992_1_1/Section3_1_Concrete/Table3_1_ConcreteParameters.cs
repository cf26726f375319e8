/*
 * Derives Table 3.1 concrete properties from fck given in Pa: mean strengths, elastic modulus and
 * stress-strain curve parameters. Each method converts to MPa and chooses the branch for fck up to
 * 50 MPa or above 50 up to 90 MPa. Stresses and moduli are converted back to Pa, while strains are
 * returned dimensionless. Above 90 MPa the branched methods throw, but Get_fcm, Get_Ecm and
 * GetEpsilon_C1 have no range check.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete
{
    internal static class Table3_1_ConcreteParameters
    {
        #region PARAMETERS FOR 50 to 90 MPA CONCRETE STRENGTH CLASSES

        /// <summary>
        /// Mean strength is fck plus 8 MPa, so 30e6 gives 38e6.
        /// </summary>
        internal static double Get_fcm(double fck)
        {
            double fck_tmp = fck / Math.Pow(10, 6);

            return (fck_tmp + 8) * Math.Pow(10, 6);
        }

        internal static double Get_fctm(double fck)
        {
            double fck_tmp = fck / 1e6;
            // For example, 30 MPa gives 0.3·30^(2/3), about 2.90 MPa. Above 50 MPa, fcm is used
            // instead: 60 MPa gives fcm 68 and 2.12·ln(7.8), about 4.35 MPa.
            if (fck_tmp <= 50)
                return (0.3 * (Math.Pow(fck_tmp, (2.0 / 3.0)))) * Math.Pow(10, 6);
            else if (fck_tmp > 50 && fck_tmp <= 90)
                return 2.12 * Math.Log(1 + (Get_fcm(fck) / 1e6 / 10)) * Math.Pow(10, 6);
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        /// <summary>
        /// Taken as 0.7 of fctm, so it inherits the range check in Get_fctm.
        /// </summary>
        internal static double Get_fctk005(double fck)
        {
            double fctm = Get_fctm(fck);

            return 0.7 * fctm;
        }

        /// <summary>
        /// Takes fcm, not fck. For example, 38e6 gives 22·3.8^0.3 GPa, about 32.8e9 Pa.
        /// </summary>
        internal static double Get_Ecm(double fcm)
        {
            double fcm_tmp = fcm / Math.Pow(10, 6);
            double Ecm = (22 * (Math.Pow((fcm_tmp / 10), 0.3))) * Math.Pow(10, 9);

            return Ecm;
        }

        internal static double GetEpsilon_C1(double fck)
        {
            double fcm = Get_fcm(fck) / 1e6;

            // Capped at 0.0028. For example, fcm 38 gives 0.7·38^0.31/1000, about 0.00216.
            return Math.Min(0.7 * Math.Pow(fcm, 0.31) / 1000, 0.0028);    // Table 3.1
        }

        internal static double GetEpsilon_Cu1(double fck)
        {
            double fck_tmp = fck / Math.Pow(10, 6);
            double fcm = Get_fcm(fck) / 1e6;

            // Constant up to 50 MPa. Above that it depends on fcm: fck 70 gives fcm 78 and (2.8 +
            // 27·0.2^4)/1000 = 0.002843.
            if (fck_tmp <= 50)
                return 0.0035;                                // Table 3.1
            else if (fck_tmp > 50 && fck_tmp <= 90)
                return ((2.8 + 27 * (Math.Pow((98 - fcm) / 100, 4))) / 1000);    // Table 3.1
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        internal static double GetEpsilon_C2(double fck)
        {
            double fck_tmp = fck / 1e6;

            // For example, 90 MPa gives (2 + 0.085·40^0.53)/1000, about 0.0026.
            if (fck_tmp <= 50)
                return 0.002;                                // Table 3.1
            else if (fck_tmp > 50 && fck_tmp <= 90)
                return (2 + 0.085 * Math.Pow((fck_tmp - 50), 0.53)) / 1000;    // Table 3.1
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        internal static double GetEpsilon_Cu2(double fck)
        {
            double fck_tmp = fck / 1e6;

            // At 50 MPa the upper branch gives about 0.003496, close to the 0.0035 of the lower
            // branch. At 90 MPa it gives 0.0026.
            if (fck_tmp <= 50)
                return 0.0035;                                // Table 3.1
            else if (fck_tmp > 50 && fck_tmp <= 90)
                return ((2.6 + 35 * Math.Pow(((90 - fck_tmp) / 100), 4))) / 1000;    // Table 3.1
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        internal static double Get_n(double fck)
        {
            double fck_tmp = fck / 1e6;

            // Falls from about 2.0 at 50 MPa to 1.4 at 90 MPa.
            if (fck_tmp <= 50)
                return 2;                                // Table 3.1
            else if (fck_tmp > 50 && fck_tmp <= 90)
                return 1.4 + 23.4 * Math.Pow(((90 - fck_tmp) / 100), 4);    // Table 3.1
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        internal static double GetEpsilon_C3(double fck)
        {
            double fck_tmp = fck / 1e6;

            // Rises linearly from 0.00175 at 50 MPa to 0.0023 at 90 MPa.
            if (fck_tmp <= 50)
                return 0.00175;                                  // Table 3.1
            else if (fck_tmp > 50 && fck_tmp <= 90)
                return ((1.75 + 0.55 * (fck_tmp - 50) / 40)) / 1000;    // Table 3.1
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }

        internal static double GetEpsilon_Cu3(double fck)
        {
            double fck_tmp = fck / 1e6;

            // Uses the same formula as GetEpsilon_Cu2.
            if (fck_tmp <= 50)
                return 0.0035;                                // Table 3.1
            else if (fck_tmp > 50 && fck_tmp <= 90)
                return ((2.6 + 35 * Math.Pow(((90 - fck_tmp) / 100), 4))) / 1000;    // Table 3.1
            else
                throw new ArgumentException($"{nameof(fck)} is out of range - {fck}");
        }
        #endregion
    }
}
