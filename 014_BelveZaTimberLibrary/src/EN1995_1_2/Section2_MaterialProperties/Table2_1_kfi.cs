/*
 * Stores the kfi factor for three material types and returns it by type, throwing for any other
 * type.
 */
using System;
using System.Collections.Generic;
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

public class Table2_1_kfi
{
    public string TableNo { get; } = "Table 2.1";

    /// <summary>
    /// Each type appears once, and GetKfi takes the first row whose type matches.
    /// </summary>
    public List<(MaterialType type, double kfi)> TableValues { get; } = new List<(MaterialType type, double kfi)>()
    {
        (MaterialType.SolidTimber, 1.25),
        (MaterialType.GluedLaminatedTimber, 1.15),
        (MaterialType.LVL, 1.1),
    };


    /// <summary>
    /// Only solid timber, glued laminated timber and LVL return a value. Every other type
    /// throws NotImplementedException.
    /// </summary>
    public double GetKfi(MaterialType type)
    {
        // Only the three listed cases reach Find, and each has a row, so a real entry is returned;
        // a case added here without a matching row would get the default tuple, whose kfi is 0.
        switch (type)
        {
            case MaterialType.SolidTimber:
            case MaterialType.GluedLaminatedTimber:
            case MaterialType.LVL:
                var value = TableValues.Find(item => item.type == type);
                return value.kfi;
            default:
                throw new NotImplementedException("Material type is not implemented for kfi values - " + type);
        }
    }
}
