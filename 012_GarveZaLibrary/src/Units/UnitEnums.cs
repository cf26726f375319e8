/*
 * Defines one enum per physical quantity. Each member carries a UnitAttribute with its display
 * label and the factor that turns a value in that unit into the quantity's base unit: GetSIValue
 * multiplies by it and GetValue divides. UnitConverter uses an enum as its Unit type. The member
 * with value 0, the first one here, is what a fresh UnitSettings holds as DefaultUnit, and
 * Enum.GetValues fills the default RecomendedUnits in declaration order.
 */
namespace GarveZa.Library.Units
{
    //Base for all conversion ratio is SI-unit

    public enum Acceleration
    {
        /// <summary>
        /// A ratio of 1 marks the base unit, so GetSIValue and GetValue leave values in this unit
        /// unchanged.
        /// </summary>
        [Unit("m/s²", 1)]
        m_s2,
        [Unit("ft/s²", 0.30480060960125016)]
        ft_s2,
    }

    public enum Angle
    {
        [Unit("Rad", 1)]
        Radians,
        /// <summary>
        /// GetValue divides radians by this ratio, so π rad is shown as about 180.
        /// </summary>
        [Unit("°", 0.017453292519943295)]
        Degrees,
    }

    public enum Area
    {
        /// <summary>
        /// Ratios are in m² per unit: 2 cm² is stored as 0.0002, and mm² is the default as the
        /// first member.
        /// </summary>
        [Unit("mm²", 0.000001)]
        mm2,
        [Unit("cm²", 0.0001)]
        cm2,
        [Unit("dm²", 0.01)]
        dm2,
        [Unit("m²", 1)]
        m2,
        [Unit("km²", 1000000)]
        km2,

        [Unit("in²", 0.00064516)]
        inch2,
        [Unit("ft²", 0.09290304)]
        feet2,
        [Unit("yr²", 0.83612736)]
        yard2,
        [Unit("mi²", 2589988.110336)]
        mile2,
    }

    public enum BendingMoment
    {
        /// <summary>
        /// The ratios are in Nm, and kNmm and Nm both have ratio 1, so an SI value reads as the
        /// same number in either unit, only with a different label.
        /// </summary>
        [Unit("kNmm", 1)]
        kNmm,
        [Unit("kNcm", 10)]
        kNcm,
        [Unit("kNm", 1000)]
        kNm,
        [Unit("Nmm", 0.001)]
        Nmm,
        [Unit("Ncm", 0.01)]
        Ncm,
        [Unit("Nm", 1)]
        Nm,

        [Unit("kipin", 112.98480043059)]
        kipin,
        [Unit("kipft", 1355.8176051671)]
        kipft,
        [Unit("lbfin", 0.11298477530152812)]
        lbfin,
        [Unit("lbfft", 1.3558179483314003)]
        lbfft,
        [Unit("MNm", 1000000)]
        MNm,
    }

    public enum Density
    {
        [Unit("kg/m³", 1)]
        kg_m3,
        [Unit("lb/ft³", 16.0184634)]
        lb_ft3,
    }

    public enum Force
    {
        [Unit("N", 1)]
        N,
        [Unit("kN", 1000)]
        kN,

        [Unit("lbf", 4.448222)]
        lbf,
        [Unit("kip", 4448.22)]
        kip,
        [Unit("MN", 1000000)]
        MN,
    }

    public enum ForcePerUnitLength
    {
        /// <summary>
        /// kN_mm is the default as the first member. The base is N/m, so 2 kN/m is stored as 2000,
        /// and N_mm shares kN_m's ratio.
        /// </summary>
        [Unit("kN/mm", 1000000)]
        kN_mm,
        [Unit("kN/cm", 100000)]
        kN_cm,
        [Unit("kN/m", 1000)]
        kN_m,
        [Unit("N/mm", 1000)]
        N_mm,
        [Unit("N/cm", 100)]
        N_cm,
        [Unit("N/m", 1)]
        N_m,

        [Unit("kip/in", 175126.7717)]
        kip_in,
        [Unit("kip/ft", 14593.89764)]
        kip_ft,
        [Unit("lbf/in", 175.12679092099)]
        lbf_in,
        [Unit("lbf/ft", 14.59427904261529)]
        lbf_ft,
    }

    public enum FourthMomentOfArea
    {
        /// <summary>
        /// There is no ratio-1 member here, so 1 cm⁶ is stored as 1e-12 base units.
        /// </summary>
        [Unit("cm⁶", 0.000000000001)]
        cm6,
        [Unit("mm⁶", 0.000000000000000001)]
        mm6,

        [Unit("in⁶", 0.000000000268535866540096)]
        inch6,
    }

    public enum Frequency
    {
        [Unit("mHz", 0.001)]
        mHz,
        [Unit("Hz", 1)]
        Hz,
        [Unit("kHz", 1000)]
        kHz,
    }

    /// <summary>
    /// mm comes first and is the default, although m holds the ratio of 1.
    /// </summary>
    public enum Lenght
    {
        [Unit("mm", 0.001)]
        mm,
        [Unit("cm", 0.01)]
        cm,
        [Unit("dm", 0.1)]
        dm,
        [Unit("m", 1)]
        m,
        [Unit("km", 1000)]
        km,

        [Unit("in", 0.0254)]
        inch,
        [Unit("ft", 0.3048)]
        feet,
        [Unit("yr", 0.9144)]
        yard,
        [Unit("mi", 1609.344)]
        mile,
    }

    public enum MomentSpring
    {
        [Unit("kNmm/Rad", 1)]
        kNmm_Rad,
        [Unit("kNcm/Rad", 10)]
        kNcm_Rad,
        [Unit("kNm/Rad", 1000)]
        kNm_Rad,

        [Unit("Nmm/Rad", 0.001)]
        Nmm_Rad,
        [Unit("Ncm/Rad", 0.01)]
        Ncm_Rad,
        [Unit("Nm/Rad", 1)]
        Nm_Rad,

        [Unit("kipin/Rad", 112.98480043059)]
        kipin_Rad,
        [Unit("kipft/Rad", 1355.8176051671)]
        kipft_Rad,
        [Unit("lbfin/Rad", 0.11298477530152812)]
        lbfin_Rad,
        [Unit("lbfft/Rad", 1.3558179483314003)]
        lbfft_Rad,
    }

    /// <summary>
    /// Percentage is the default, so 50 % is stored as 0.5. Decimals has an empty label, so
    /// GetDisplayString appends nothing even when showUnits is true.
    /// </summary>
    public enum Number
    {
        [Unit("%", 0.01)]
        Percentage,
        [Unit("", 1)]
        Decimals,
        [Unit("‰", 0.001)]
        Permille,
    }

    public enum SecondMomentOfArea
    {
        [Unit("cm⁴", 0.00000001)]
        cm4,
        [Unit("mm⁴", 0.000000000001)]
        mm4,

        [Unit("in⁴", 0.000000416231426)]
        inch4,
    }

    public enum Slope
    {
        /// <summary>
        /// The first member's label is empty, so the default slope is shown as a bare number.
        /// </summary>
        [Unit("", 1)]
        Slope,
        [Unit("%", 0.01)]
        Percentage,
        [Unit("‰", 0.001)]
        Promille,
    }

    public enum SpecificWeight
    {
        [Unit("N/m³", 1)]
        N_m3,
        [Unit("kN/m³", 1000)]
        kN_m3,
        [Unit("MN/m³", 1000000)]
        MN_m3,
        [Unit("N/mm³", 1000000000)]
        N_mm3,

        [Unit("lbf/ft³", 157.0874640)]
        lbf_ft3,
        [Unit("lbf/in³", 271447.14)]
        lbf_in3,
        [Unit("kip/ft³", 157087.46400)]
        kip_ft3,
        [Unit("kip/in³", 271447137.5)]
        kip_in3,
    }

    public enum Stiffness
    {
        [Unit("Nm²", 1)]
        Nm2,
        [Unit("kNm²", 1000)]
        kNm2,
    }

    public enum Stress
    {
        [Unit("Pa", 1)]
        Pa,
        [Unit("kPa", 1000)]
        kPa,
        [Unit("MPa", 1000000)]
        MPa,
        /// <summary>
        /// N_m2 shares Pa's ratio, kN_m2 shares kPa's and N_mm2 shares MPa's; lb_in2 and psi also
        /// share a ratio. Each pair shows identical numbers under different labels.
        /// </summary>
        [Unit("N/m²", 1)]
        N_m2,
        [Unit("kN/m²", 1000)]
        kN_m2,
        [Unit("N/mm²", 1000000)]
        N_mm2,

        [Unit("lb/in²", 6894.759086775369)]
        lb_in2,
        [Unit("kip/ft²", 47880.258888889)]
        kip_ft2,
        [Unit("psi", 6894.759086775369)]
        psi,
        [Unit("ksi", 6894759.086775369)]
        ksi,
    }

    public enum Time
    {
        /// <summary>
        /// Ratios are in seconds per unit, so 2 hours is stored as 7200. Day comes first and is the
        /// default.
        /// </summary>
        [Unit("Days", 86400)]
        Day,
        [Unit("Hours", 3600)]
        Hour,
        [Unit("Min", 60)]
        Minute,
        [Unit("Sec", 1)]
        Second,
        [Unit("MS", 0.001)]
        MilliSeconds,
    }

    public enum Velocity
    {
        [Unit("m/s", 1)]
        m_s,
        [Unit("ft/s", 0.3048)]
        ft_s,
    }

    public enum Volume
    {
        [Unit("mm³", 0.000000001)]
        mm3,
        [Unit("cm³", 0.000001)]
        cm3,
        [Unit("dm³", 0.001)]
        dm3,
        [Unit("m³", 1)]
        m3,

        /// <summary>
        /// The explicit 5 makes the numeric values run 0 to 3 and then 5 to 7, so 4 names no
        /// member, and GetMember on such a value finds nothing for First to return.
        /// </summary>
        [Unit("in³", 0.0000163870640)]
        inch3 = 5,
        [Unit("ft³", 0.0283168466)]
        feet3,
        [Unit("yr³", 0.764554858)]
        yard3,
    }

    public enum Weight
    {
        /// <summary>
        /// g comes first and is the default, while kg holds the ratio of 1.
        /// </summary>
        [Unit("g", 0.001)]
        g,
        [Unit("kg", 1)]
        kg,
        [Unit("t", 1000)]
        ton,

        [Unit("lb", 0.45359237)]
        lb,
        [Unit("st", 6.35029318)]
        st,
    }

    public enum WeightPerUnitLenght
    {
        /// <summary>
        /// kg/m is the base, so each ratio is in kg/m per unit.
        /// </summary>
        [Unit("kg/m", 1)]
        kg_m,

        [Unit("lb/ft", 1.48816394)]
        lb_ft,
        /// <summary>
        /// A weight per length in kN/m is shown as its mass per length: 1 kN/m = 1000 / 9.80665 kg/m.
        /// </summary>
        [Unit("kN/m", 1000 / 9.80665)]
        kN_m,
    }
}
