/*
 * Chooses a buckling curve for a section from a small row list. Rolled and welded I-sections are
 * matched on their h/b ratio against each row's limits, and other sections take a fixed row. A NaN
 * limit means no bound on that side, so each I-section row covers one side of h/b = 2. Example: a
 * rolled section with h = 300 and b = 150 gives ratio 2 and curve a, while h = 400 and b = 180
 * give 2.22222 and curve b.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT
{
    public class Table6_4_BucklingCurves
    {
        public List<Table6_4_Value> Table6_4 = new() 
        { 
            new(Table6_4_CrossSectionType.RolledISection, BucklingCurve.a, 2, double.NaN) 
            , new(Table6_4_CrossSectionType.RolledISection, BucklingCurve.b, double.NaN, 2) 
            , new(Table6_4_CrossSectionType.WeldedISection, BucklingCurve.c, 2, double.NaN) 
            , new(Table6_4_CrossSectionType.WeldedISection, BucklingCurve.d, double.NaN, 2) 
            , new(Table6_4_CrossSectionType.OtherSection, BucklingCurve.d)
        };

        public BucklingCurve GetBucklingCurve(Section section)
        {
            Table6_4_Value? tableValue = null;
            switch (section.Table6_4_CrossSectionType)
            {
                case Table6_4_CrossSectionType.RolledISection:
                case Table6_4_CrossSectionType.WeldedISection:
                    {
                        // Rounding to five decimals keeps a ratio such as 2.000001 on the ≤ 2
                        // side. If b is zero and h nonzero, the ratio is infinite and falls above
                        // 2; if both are zero, the NaN ratio fails both comparisons and no row
                        // matches.
                        var hbRatio = Math.Round(section.h / section.b, 5);
                        tableValue = Table6_4.Find(item => item.CrossSectionType == section.Table6_4_CrossSectionType
                                                && (double.IsNaN(item.BelowEqualHBRatioLimit) || hbRatio <= item.BelowEqualHBRatioLimit)
                                                && (double.IsNaN(item.AboveHBRatioLimit) || hbRatio > item.AboveHBRatioLimit));
                    }
                    break;
                case Table6_4_CrossSectionType.OtherSection:
                    {
                        tableValue = Table6_4.Find(item => item.CrossSectionType == section.Table6_4_CrossSectionType);
                    }
                    break;
            }
            if (tableValue != null)
            {
                return tableValue.BucklingCurve;
            }
            // Reached for a cross-section type with no case above or an I-section ratio no row
            // accepts.
            throw new Exception("Unknown buckling curve");
        }
    }
}
