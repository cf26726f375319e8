/*
 * Chooses the buckling curve for rolled and welded I-sections by their h/b ratio. It reuses the
 * Table6_4_Value row type, where a NaN limit leaves that side unbounded.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_3_ChiLT
{
    //Rolled: h / b ≤ 2 - Use curve b
    //Rolled: h / b > 2 - Use curve c
    //Welded: h / b ≤ 2 - Use curve c
    //Welded: h / b > 2 - Use curve d

    public class Table6_5_BucklingCurves
    {
        /// <summary>
        /// Has no OtherSection row, unlike Table 6.4, since only I-sections reach this method.
        /// </summary>
        public List<Table6_4_Value> Table6_5 = new()
        {
            new(Table6_4_CrossSectionType.RolledISection, BucklingCurve.b, 2, double.NaN)
            , new(Table6_4_CrossSectionType.RolledISection, BucklingCurve.c, double.NaN, 2)
            , new(Table6_4_CrossSectionType.WeldedISection, BucklingCurve.c, 2, double.NaN)
            , new(Table6_4_CrossSectionType.WeldedISection, BucklingCurve.d, double.NaN, 2)
        };

        public BucklingCurve GetBucklingCurve(Section section)
        {
            Table6_4_Value? tableValue = null;
            switch (section.Table6_4_CrossSectionType)
            {
                case Table6_4_CrossSectionType.RolledISection:
                case Table6_4_CrossSectionType.WeldedISection:
                    {
                        // Rounding to five decimals puts 2.000004 on the ≤ 2 side. Example: a
                        // welded section with h = 450 and b = 200 gives 2.25 and matches the curve
                        // d row.
                        var hbRatio = Math.Round(section.h / section.b, 5);
                        tableValue = Table6_5.Find(item => item.CrossSectionType == section.Table6_4_CrossSectionType
                                                && (double.IsNaN(item.BelowEqualHBRatioLimit) || hbRatio <= item.BelowEqualHBRatioLimit)
                                                && (double.IsNaN(item.AboveHBRatioLimit) || hbRatio > item.AboveHBRatioLimit));
                    }
                    break;
            }
            // Any section type besides the two I-section types, or a NaN ratio from h and b both
            // zero, leaves tableValue null and ends in the throw.
            if (tableValue != null)
            {
                return tableValue.BucklingCurve;
            }
            throw new Exception("Buckling Curve could not be found");
        }
    }
}
