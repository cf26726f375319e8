/*
 * Holds one row of a buckling-curve table: a section type, its curve, and optional h/b bounds
 * where NaN means that bound is absent.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT
{
    public class Table6_4_Value
    {
        public Table6_4_Value(Table6_4_CrossSectionType crossSectionType, BucklingCurve bucklingCurve, double belowEqualHBRatioLimit = double.NaN, double aboveHBRatioLimit = double.NaN)
        {
            CrossSectionType = crossSectionType;
            BelowEqualHBRatioLimit = belowEqualHBRatioLimit;
            AboveHBRatioLimit = aboveHBRatioLimit;
            BucklingCurve = bucklingCurve;
        }

        public Table6_4_CrossSectionType CrossSectionType { get; }
        public BucklingCurve BucklingCurve { get; }
        /// <summary>
        /// These initializers are overwritten by the constructor, whose parameters also default to
        /// NaN.
        /// </summary>
        public double BelowEqualHBRatioLimit { get; } = double.NaN;
        public double AboveHBRatioLimit { get; } = double.NaN;
        /// <summary>
        /// True when at least one of the two limits is set; a row built with both limits NaN, like
        /// the OtherSection row, reports false.
        /// </summary>
        public bool HBRatioRelevant
        {
            get 
            {
                if (double.IsNaN(BelowEqualHBRatioLimit) && double.IsNaN(AboveHBRatioLimit))
                {
                    return false;
                }
                return true; 
            }
        }
    }
}
