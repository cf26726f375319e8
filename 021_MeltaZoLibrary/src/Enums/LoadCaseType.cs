/*
 * Defines load case categories and load combination kinds, with labels read by reflection in
 * EnumExtensions. Description gives the long label and ShortDescription groups cases. Both dead
 * loads read "Permanent" and all eight live categories read "Live", which LoadCaseTypeExtensions
 * compares.
 */
using System.ComponentModel;

namespace MeltaZo.Library.Enums
{
    public enum LoadCaseType
    {
        [Description("Unknown Load Case")]  [ShortDescription("Unknown")] Unknown, //0
        [Description("Permanent Load")] [ShortDescription("Permanent")] DeadLoadPermanent, // 1
        /// <summary>
        /// Shares the short description of DeadLoadPermanent, so EqualShortDescription treats the
        /// two dead loads as equal; Table2_2 also gives it a Permanent duration.
        /// </summary>
        [Description("Variable Dead Load")] [ShortDescription("Permanent")] DeadLoadVariable, // 2
        [Description("Snow Load")]  [ShortDescription("Snow")] SnowLoad, //3
        [Description("Wind Load")] [ShortDescription("Wind")] WindLoad, //4
        [Description("Live Load Category A")] [ShortDescription("Live")] LiveLoadCategoryA, // 5
        [Description("Live Load Category B")] [ShortDescription("Live")] LiveLoadCategoryB, // 6
        [Description("Live Load Category C")] [ShortDescription("Live")] LiveLoadCategoryC, // 7
        [Description("Live Load Category D")] [ShortDescription("Live")] LiveLoadCategoryD, // 8
        [Description("Live Load Category E")] [ShortDescription("Live")] LiveLoadCategoryE, // 9
        [Description("Live Load Category F")]  [ShortDescription("Live")] LiveLoadCategoryF, // 10
        [Description("Live Load Category G")] [ShortDescription("Live")] LiveLoadCategoryG, // 11
        [Description("Live Load Category H")]  [ShortDescription("Live")] LiveLoadCategoryH, // 12
        [Description("Accidental Load")] [ShortDescription("Accidental")] AccidentalLoad, // 13
        [Description("Seismic Load")] [ShortDescription("Seismic")] SeismicLoad, // 14
        /// <summary>
        /// Table2_2 maps it to MediumTerm, but the psi table has no row for it, so GetPsiFactor
        /// throws for it.
        /// </summary>
        [Description("Variable Load")] [ShortDescription("Variable")] VariableLoad, // 15
    }

    /// <summary>
    /// Members without a Description attribute, such as ULS610a or ALS, fall back to their member
    /// name in DescriptionString.
    /// </summary>
    public enum LoadCombinationType
    {
        Unknown, //0
        ULS610a, // 1
        ULS610b, // 2
        [Description("SLS Characteristic")] SLSCharacteristic, // 3
        [Description("SLS Frequent")] SLSFrequent, // 4
        [Description("SLS Quasi Permanent")] SLSQuasiPermanent, // 5
        ALS, // 6
        [Description("ALS Fire")] ALSFire, // 7
        [Description("ALS Seismic")] ALSSeismic, // 8
    }
}
