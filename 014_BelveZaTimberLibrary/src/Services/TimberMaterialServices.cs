/*
 * Builds a fixed catalogue of fifteen timber grades when the service is constructed and lets
 * callers reach them by property, as a list, or by case-insensitive name. The constructor fills
 * one set of reused local variables per grade and hands them to one of two TimberMaterial
 * constructor overloads. Solid and glued laminated grades use a fourteen-argument form, and the
 * two LVL grades use a sixteen-argument form. The results go into get-only properties, which All
 * gathers into a list on each read and GetTimberMaterial searches. No state changes after
 * construction.
 */
using System;
using System.Collections.Generic;

namespace BelveZa.Timber.Library.Services;

/// <summary>
/// Deze klasse bewaart alle houtsoorten van EN1995, tevens kunnen deze houtsoorten worden opgevraagd met de GetTimberMaterial method.
/// Gebruik is als volgt: All.Find(item => item.Name.ToLower() == name.ToLower()).
/// </summary>
public class TimberMaterialServices
{
    /// <summary>
    /// A collection expression builds a new List on every read, so adding or removing items in the
    /// returned list leaves the service untouched, while the TimberMaterial objects in it are the
    /// same instances the properties hold. A new grade property must also be added here, or
    /// GetTimberMaterial will not find it.
    /// </summary>
    public List<Models.Material.TimberMaterial> All => [C14, C18, C24, C30, GL24c, GL24h, GL28c, GL28h, GL28cs, GL30c, GL30h, GL32c, GL32h, LVL35P, LVL48P];

    /// <summary>
    /// Get-only, so it can be assigned only in the constructor; the same holds for the other
    /// fourteen grade properties below.
    /// </summary>
    public Models.Material.TimberMaterial C14 { get; }

    public Models.Material.TimberMaterial C18 { get; }

    public Models.Material.TimberMaterial C24 { get; }

    public Models.Material.TimberMaterial C30 { get; }

    public Models.Material.TimberMaterial GL24c { get; }

    public Models.Material.TimberMaterial GL24h { get; }

    public Models.Material.TimberMaterial GL28c { get; }

    public Models.Material.TimberMaterial GL28h { get; }

    public Models.Material.TimberMaterial GL28cs { get; }

    public Models.Material.TimberMaterial GL30c { get; }

    public Models.Material.TimberMaterial GL30h { get; }

    public Models.Material.TimberMaterial GL32c { get; }

    public Models.Material.TimberMaterial GL32h { get; }

    public Models.Material.TimberMaterial LVL35P { get; }

    public Models.Material.TimberMaterial LVL48P { get; }


    /// <summary>
    /// Case-insensitive lookup over All: both sides are lower-cased and the first match is
    /// returned. For example, "gl24H" and "GL24h" both become "gl24h" and yield the GL24h instance.
    /// When no grade matches, Find yields null, so callers must check the result; a null name
    /// throws a NullReferenceException at name.ToLower().
    /// </summary>
    public Models.Material.TimberMaterial GetTimberMaterial(string name)
    {
        // Each call reads All and so builds a fresh fifteen-item list before searching it.
        Models.Material.TimberMaterial? material = All.Find(item => item.Name.ToLower() == name.ToLower());
        return material;
    }



    /// <summary>
    /// Every grade region reassigns the shared locals it passes before its new call, because a
    /// value left unassigned in a region would silently carry over from the grade above it. Regions
    /// run top to bottom, and each one sets exactly one property.
    /// </summary>
    public TimberMaterialServices()
    {
        #region naaldhout-C14
        // name is the key GetTimberMaterial compares after lower-casing, so each grade needs a
        // distinct name. This region also declares the locals that every later region reuses.
        string name = "C14";
        Enums.MaterialType type = Enums.MaterialType.SolidTimber;
        // Strengths and stiffnesses are stored at 10^6 times the written figure, so 14 becomes
        // 14,000,000 (1.4e7); the densities rhok and rhomean stay unscaled.
        double fm = 14 * Math.Pow(10, 6);
        double ft0 = 7.2 * Math.Pow(10, 6);
        double fv = 3.0 * Math.Pow(10, 6);
        double fm90 = 0.4 * Math.Pow(10, 6);
        double fc0 = 16 * Math.Pow(10, 6);
        double E0mean = 7000 * Math.Pow(10, 6);
        double E0low = 4700 * Math.Pow(10, 6);
        double gmean = 440 * Math.Pow(10, 6);
        double rhok = 350;
        double rhomean = 290;
        // Solid timber has no refstrength figure, so NaN fills it. Any arithmetic with NaN gives
        // NaN and every ordered comparison with it is false, so code reading this value should
        // test it with double.IsNaN.
        double refstrength = double.NaN;
        double brittle = 2.0 * Math.Pow(10, 6);

        // Target-typed new picks the fourteen-argument overload. Arguments are positional, and the
        // call order (fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90,
        // brittle) differs from the order the locals are assigned above. The call, not the
        // assignment block, fixes which value lands where.
        C14 = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout-C18
        name = "C18";
        type = Enums.MaterialType.SolidTimber;
        fm = 18 * Math.Pow(10, 6);
        ft0 = 10 * Math.Pow(10, 6);
        fv = 3.4 * Math.Pow(10, 6);
        fm90 = 0.4 * Math.Pow(10, 6);
        fc0 = 18 * Math.Pow(10, 6);
        E0mean = 9000 * Math.Pow(10, 6);
        E0low = 6000 * Math.Pow(10, 6);
        gmean = 560 * Math.Pow(10, 6);
        rhok = 380;
        rhomean = 320;
        refstrength = double.NaN;
        brittle = 2.2 * Math.Pow(10, 6);

        C18 = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout-C24
        name = "C24";
        type = Enums.MaterialType.SolidTimber;
        fm = 24 * Math.Pow(10, 6);
        ft0 = 14.5 * Math.Pow(10, 6);
        fv = 4 * Math.Pow(10, 6);
        fm90 = 0.4 * Math.Pow(10, 6);
        fc0 = 21 * Math.Pow(10, 6);
        E0mean = 11000 * Math.Pow(10, 6);
        E0low = 7400 * Math.Pow(10, 6);
        gmean = 690 * Math.Pow(10, 6);
        rhok = 420;
        rhomean = 350;
        refstrength = double.NaN;
        brittle = 2.5 * Math.Pow(10, 6);

        C24 = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout-C30
        name = "C30";
        type = Enums.MaterialType.SolidTimber;
        fm = 30 * Math.Pow(10, 6);
        ft0 = 19 * Math.Pow(10, 6);
        fv = 4 * Math.Pow(10, 6);
        fm90 = 0.4 * Math.Pow(10, 6);
        fc0 = 24 * Math.Pow(10, 6);
        E0mean = 12000 * Math.Pow(10, 6);
        E0low = 8000 * Math.Pow(10, 6);
        gmean = 750 * Math.Pow(10, 6);
        rhok = 460;
        rhomean = 380;
        refstrength = double.NaN;
        brittle = 2.7 * Math.Pow(10, 6);

        C30 = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL24c
        name = "GL24c";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 24 * Math.Pow(10, 6);
        ft0 = 17 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 21.5 * Math.Pow(10, 6);
        E0mean = 11000 * Math.Pow(10, 6);
        E0low = 9100 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 400;
        rhomean = 365;
        // Glued laminated grades carry a numeric refstrength, 540 × 10^6 = 5.4e8 in every GL
        // region, instead of the NaN used for solid timber.
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL24c = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL24h
        name = "GL24h";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 24 * Math.Pow(10, 6);
        ft0 = 19.2 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 24 * Math.Pow(10, 6);
        E0mean = 11500 * Math.Pow(10, 6);
        E0low = 9600 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 420;
        rhomean = 385;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL24h = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL28c
        name = "GL28c";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 28 * Math.Pow(10, 6);
        ft0 = 19.5 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 24 * Math.Pow(10, 6);
        E0mean = 12500 * Math.Pow(10, 6);
        E0low = 10400 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 420;
        rhomean = 390;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL28c = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL28h
        name = "GL28h";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 28 * Math.Pow(10, 6);
        ft0 = 22.3 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 28 * Math.Pow(10, 6);
        E0mean = 12600 * Math.Pow(10, 6);
        E0low = 10500 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 460;
        rhomean = 425;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL28h = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL28cs
        name = "GL28cs";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 28 * Math.Pow(10, 6);
        ft0 = 19.5 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 24.5 * Math.Pow(10, 6);
        E0mean = 12500 * Math.Pow(10, 6);
        E0low = 10400 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 430;
        rhomean = 390;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL28cs = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL30c
        name = "GL30c";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 30 * Math.Pow(10, 6);
        ft0 = 19.5 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 24.5 * Math.Pow(10, 6);
        E0mean = 13000 * Math.Pow(10, 6);
        E0low = 10800 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 430;
        rhomean = 390;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL30c = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL30h
        name = "GL30h";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 30 * Math.Pow(10, 6);
        ft0 = 24 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 30 * Math.Pow(10, 6);
        E0mean = 13600 * Math.Pow(10, 6);
        E0low = 11300 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 480;
        rhomean = 430;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL30h = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL32c
        name = "GL32c";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 32 * Math.Pow(10, 6);
        ft0 = 19.5 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 24.5 * Math.Pow(10, 6);
        E0mean = 13500 * Math.Pow(10, 6);
        E0low = 11200 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 440;
        rhomean = 400;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL32c = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region naaldhout gelijmd-GL32h
        name = "GL32h";
        type = Enums.MaterialType.GluedLaminatedTimber;
        fm = 32 * Math.Pow(10, 6);
        ft0 = 25.6 * Math.Pow(10, 6);
        fv = 3.5 * Math.Pow(10, 6);
        fm90 = 0.5 * Math.Pow(10, 6);
        fc0 = 32 * Math.Pow(10, 6);
        E0mean = 14200 * Math.Pow(10, 6);
        E0low = 11800 * Math.Pow(10, 6);
        gmean = 650 * Math.Pow(10, 6);
        rhok = 490;
        rhomean = 440;
        refstrength = 540 * Math.Pow(10, 6);
        brittle = 2.5 * Math.Pow(10, 6);

        GL32h = new(name, type, fm, ft0, fc0, fv, E0mean, E0low, gmean, rhok, rhomean, refstrength, fm90, brittle);
        #endregion
        #region Laminated Veneer Lumber-LVL35
        name = "LVL35P";
        // LVL regions use the sixteen-argument overload, which takes E90mean, E90low and ft90 but
        // no ft0. ft0 keeps the GL32h value but is never passed from here on.
        type = Enums.MaterialType.LVL;
        fm = 30 * Math.Pow(10, 6);
        fv = 35 * Math.Pow(10, 6);
        fc0 = 22 * Math.Pow(10, 6);
        fm90 = 25 * Math.Pow(10, 6);
        gmean = 500 * Math.Pow(10, 6);
        // ft90, E90mean and E90low are declared here because only the LVL overload uses them; the
        // LVL48P region reuses these locals.
        double ft90 = 0.5 * Math.Pow(10, 6);
        brittle = 6 * Math.Pow(10, 6);
        E0mean = 3.2 * Math.Pow(10, 6);
        E0low = 2.3 * Math.Pow(10, 6);
        double E90mean = 12000 * Math.Pow(10, 6);
        double E90low = 10000 * Math.Pow(10, 6);
        rhok = 480;
        rhomean = 510;
        refstrength = 350 * Math.Pow(10, 6);

        // In this overload rhomean comes before rhok, the reverse of the fourteen-argument call,
        // so swapping these two positions would exchange the densities stored.
        LVL35P = new(name, type, fm, fv, fc0, fm90, E0mean, E0low, E90mean, E90low, gmean, rhomean, rhok, refstrength, ft90, brittle);
        #endregion
        #region Laminated Veneer Lumber-LVL48
        // Every local passed at the end of this region is reassigned inside it, so no LVL35P value
        // leaks into LVL48P.
        name = "LVL48P";
        type = Enums.MaterialType.LVL;
        fm = 44 * Math.Pow(10, 6);
        fv = 48 * Math.Pow(10, 6);
        fc0 = 35 * Math.Pow(10, 6);
        fm90 = 29 * Math.Pow(10, 6);
        gmean = 600 * Math.Pow(10, 6);
        ft90 = 0.8 * Math.Pow(10, 6);
        brittle = 6 * Math.Pow(10, 6);
        E0mean = 4.2 * Math.Pow(10, 6);
        E0low = 2.3 * Math.Pow(10, 6);
        E90mean = 13800 * Math.Pow(10, 6);
        E90low = 11600 * Math.Pow(10, 6);
        rhok = 480;
        rhomean = 510;
        refstrength = 400 * Math.Pow(10, 6);

        // Final assignment: from here on every get-only property is non-null, so each of All's
        // fifteen entries is a real instance.
        LVL48P = new(name, type, fm, fv, fc0, fm90, E0mean, E0low, E90mean, E90low, gmean, rhomean, rhok, refstrength, ft90, brittle);
        #endregion

    }

}
