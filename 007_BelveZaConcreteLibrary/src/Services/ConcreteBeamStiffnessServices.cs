/*
 * Computes stiffness values for one reinforced concrete section: uncracked and cracked moments of
 * inertia, full biaxial stiffness results, effective values with tension stiffening, and nominal
 * stiffness, each with or without creep. Each cached method builds a key from its name and inputs
 * and returns a stored entry on a hit. On a miss it gets a modulus from YoungsModulusServices and
 * either integrates a shape or runs a moment-curvature analysis, then rounds and stores the
 * result. Effective methods use the cracking moment to get zeta, which selects or blends the
 * uncracked and cracked results. The shape-returning methods and the moment-curvature accessor are
 * not cached.
 */
using MathNet.Numerics.Distributions;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Services;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section5_8_7_2_NominelStiffness;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.ConcreteSections.Fire;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.NeutralAxis;
using BelveZa.Concrete.Library.Services.GeometryService;

namespace BelveZa.Concrete.Library.Services;

/// <summary>
/// Holds one section and its partial factors for its lifetime. Its two caches are per instance, so
/// a new instance starts with nothing stored.
/// </summary>
public class ConcreteBeamStiffnessServices
{
    /// <summary>
    /// Design-level factory. GammaC and alphaCC feed the parabola stress-strain relations, GammaCE
    /// feeds every modulus, and GammaS feeds the reinforcement conversion.
    /// </summary>
    public static ConcreteBeamStiffnessServices CreateForDesign(IConcreteSection concreteSection,
        double gammaC, double gammaCE, double gammaS, double gammaCTension,
        double alphaCC = 1.0)
    {
        // The cracking-moment service is built from the same section with GammaCE and the tension
        // factor, so Mcr and stiffness share one section description.
        var crackingMomentServices = CrackingMomentServices.CreateForDesign(concreteSection, gammaCE, gammaCTension);
        return new ConcreteBeamStiffnessServices(concreteSection, gammaC, gammaCE, gammaS, alphaCC,
            crackingMomentServices);
    }

    /// <summary>
    /// Characteristic-level factory. It fixes gammaC, gammaCE, gammaS and alphaCC at 1.0 and uses
    /// the characteristic cracking-moment service.
    /// </summary>
    public static ConcreteBeamStiffnessServices CreateForCharacteristic(IConcreteSection concreteSection)
    {
        var crackingMomentServices = CrackingMomentServices.CreateForCharacteristic(concreteSection);
        return new ConcreteBeamStiffnessServices(concreteSection, 1.0, 1.0, 1.0, 1.0, crackingMomentServices);
    }

    /// <summary>
    ///     For internal memoization of the results
    /// </summary>
    private Dictionary<string, (double I, double Ecd)> memoizationCache = new();

    /// <summary>
    /// The first cache stores (I, Ecd) tuples for the single-axis methods. This one stores whole
    /// ConcreteStiffnessResult objects for the biaxial methods. Both caches hold values already
    /// rounded by RoundStiffness.
    /// </summary>
    private Dictionary<string, ConcreteStiffnessResult> memoizationCache2 = new();

    /// <summary>
    /// Private so that callers go through the two factories, which pair the factors with a matching
    /// CrackingMomentServices.
    /// </summary>
    private ConcreteBeamStiffnessServices(IConcreteSection concreteSection, double gammaC, double gammaCE, double gammaS,
        double alphaCC,
        CrackingMomentServices crackingMomentServices)
    {
        ConcreteSection = concreteSection;
        GammaC = gammaC;
        GammaCE = gammaCE;
        GammaS = gammaS;
        // For a fire section the alphaCC argument is ignored, so both factories end up with 1
        // there.
        AlphaCC = concreteSection is IConcreteSectionFire
            ? 1
            : alphaCC; // Let alphaCC = 1 for fire
        CrackingMomentServices = crackingMomentServices;
    }

    private IConcreteSection ConcreteSection { get; }
    private double GammaC { get; }
    private double GammaCE { get; }
    private double GammaS { get; }

    private double AlphaCC { get; }

    private CrackingMomentServices CrackingMomentServices { get; }

    /// <summary>
    /// A single decomposition object is handed to every moment-curvature service this instance
    /// creates.
    /// </summary>
    private TrapezoidalDecomposition _trapezoidalDecomposition = new();

    // Inclding creep
    public ConcreteStiffnessResult GetIEff_IncludingCreep_IncludingTensionStiffening_Biaxial(double NEd, double MyEd,
        double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
        // The key combines the method name with every input, so entries from different methods in
        // the same dictionary never share a key.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIEff_IncludingCreep_IncludingTensionStiffening_Biaxial),
            (NEd, 0), (MyEd, 0), (MzEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache2.ContainsKey(cacheKey))
        {
            return memoizationCache2[cacheKey];
        }

        // Not used further in this method. The returned result carries the modulus chosen by the
        // uncracked or cracked branch.
        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        // Mcr is taken under creep with both moments acting. It is compared against the total
        // design moment inside the zeta calculation.
        double Mcr = CrackingMomentServices.GetMcr_Biaxial_IncludingCreep(NEd, MyEd, MzEd, RH, t0,
            M0Eqp_M0Ed_Ratio);

        // The uncracked result is computed and cached before zeta is known, so a later call of the
        // uncracked method with matching inputs is a cache hit.
        var resultUncracked = GetIUncracked_IncludingCreep_Biaxial(RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        // Neither eccentricity is disregarded here, unlike the single-axis variants.
        double zeta = GetZetaValueForTensionStiffening(MyEd, MzEd, NEd, Mcr, disregardEccentricityZ: false,
            disregardEccentricityY: false);
        // Exactly zero zeta is treated as uncracked, and the cracked moment-curvature analysis is
        // skipped entirely.
        if (zeta == 0)
        {
            return SaveResultToMemoryAndReturnResult(cacheKey, resultUncracked);
        }

        // The biaxial path returns the cracked result unchanged for any non-zero zeta. It does not
        // interpolate between cracked and uncracked as the single-axis methods do.
        var resultCracked = GetICracked_FullParabola_IncludingCreep_Biaxial(NEd, MyEd, MzEd, RH, t0,
            M0Eqp_M0Ed_Ratio);
        return SaveResultToMemoryAndReturnResult(cacheKey, resultCracked);
    }

    public (double EIyEff, double Ecd) GetIyEff_IncludingCreep_IncludingTensionStiffening(double NEd,
        double MyEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
        // The first tuple element stored and returned is an inertia, not EI. Multiply it by the
        // returned Ecd to get a stiffness.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIyEff_IncludingCreep_IncludingTensionStiffening),
            (NEd, 0), (MyEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        // This effective (creep) modulus is returned beside the blended inertia. The uncracked and
        // cracked inertias are also referred to it, so the blend compares like with like.
        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        double Mcr = CrackingMomentServices.GetMcr_Biaxial_IncludingCreep(NEd, MyEd, 0, RH, t0,
            M0Eqp_M0Ed_Ratio);

        double IyUncracked = GetIyUncracked_IncludingCreep(RH, t0, NEd, M0Eqp_M0Ed_Ratio).I;
        // MzEd is zeroed and the y-direction eccentricity is disregarded, so the total moment
        // reflects bending about y only.
        double zeta = GetZetaValueForTensionStiffening(MyEd, 0, NEd, Mcr, disregardEccentricityZ: false,
            disregardEccentricityY: true);
        if (zeta == 0)
        {
            return SaveResultToMemoryAndReturnResult(cacheKey, IyUncracked, Ecd);
        }

        double IyCracked = GetIyCracked_FullParabola_IncludingCreep(NEd, MyEd, RH, t0, M0Eqp_M0Ed_Ratio).I;
        var eff = new Eq7_18_EffectiveParameter(1 / IyUncracked, 1 / IyCracked, zeta);
        double IyEff = 1 / eff.Alpha;
        return SaveResultToMemoryAndReturnResult(cacheKey, IyEff, Ecd);
    }

    public (double EIzEff, double Ecd) GetIzEff_IncludingCreep_IncludingTensionStiffening(double NEd,
        double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
        // Mirror of the y-direction method with MyEd zeroed and the z-direction eccentricity
        // disregarded.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIzEff_IncludingCreep_IncludingTensionStiffening),
            (NEd, 0), (MzEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        double Mcr = CrackingMomentServices.GetMcr_Biaxial_IncludingCreep(NEd, 0, MzEd, RH, t0,
            M0Eqp_M0Ed_Ratio);

        double IzUncracked = GetIzUncracked_IncludingCreep(RH, t0, NEd, M0Eqp_M0Ed_Ratio).I;
        double zeta = GetZetaValueForTensionStiffening(0, MzEd, NEd, Mcr, disregardEccentricityZ: true,
            disregardEccentricityY: false);
        if (zeta == 0)
        {
            return SaveResultToMemoryAndReturnResult(cacheKey, IzUncracked, Ecd);
        }

        double IzCracked = GetIzCracked_FullParabola_IncludingCreep(NEd, MzEd, RH, t0, M0Eqp_M0Ed_Ratio).I;
        // Same flexibility blend as for y, using the z-direction uncracked and cracked inertias.
        var eff = new Eq7_18_EffectiveParameter(1 / IzUncracked, 1 / IzCracked, zeta);
        double IzEff = 1 / eff.Alpha;
        return SaveResultToMemoryAndReturnResult(cacheKey, IzEff, Ecd);
    }

    // Inclding tension stiffening

    public ConcreteStiffnessResult GetIEff_IncludingTensionStiffening_Biaxial(double NEd, double MyEd,
        double MzEd)
    {
        // Short-term counterpart of the creep biaxial method. Mcr and modulus come from the
        // non-creep service calls.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIEff_IncludingTensionStiffening_Biaxial),
            (NEd, 0), (MyEd, 0), (MzEd, 0));
        if (memoizationCache2.ContainsKey(cacheKey))
        {
            return memoizationCache2[cacheKey];
        }

        // Not used further here.
        double Mcr = CrackingMomentServices.GetMcr_Biaxial(NEd, MyEd, MzEd);
        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        var resultUncracked = GetIUncracked_Biaxial();
        // Both disregard flags keep their default of false, matching the biaxial creep variant.
        double zeta = GetZetaValueForTensionStiffening(MyEd, MzEd, NEd, Mcr);
        if (zeta == 0)
        {
            return SaveResultToMemoryAndReturnResult(cacheKey, resultUncracked);
        }

        // As with creep, a non-zero zeta selects the cracked result directly, with no Eq. (7.18)
        // blend.
        var resultCracked = GetICracked_FullParabola_Biaxial(NEd, MyEd, MzEd);
        return SaveResultToMemoryAndReturnResult(cacheKey, resultCracked);
    }

    /// <summary>
    /// Short-term y-direction effective inertia. It follows the same cache, zeta and blend steps as
    /// the creep version, but uses GetEcd and non-creep relations.
    /// </summary>
    public (double EIyEff, double Ecd) GetIyEff_IncludingTensionStiffening(double NEd, double MyEd)
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIyEff_IncludingTensionStiffening),
            (NEd, 0), (MyEd, 0));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        var Mcr = CrackingMomentServices.GetMcr_Biaxial(NEd, MyEd, 0);
        var Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        var IyUncracked = GetIyUncracked().I;
        var zeta = GetZetaValueForTensionStiffening(MyEd, 0, NEd, Mcr, disregardEccentricityZ: false,
            disregardEccentricityY: true);
        if (zeta == 0)
        {
            return SaveResultToMemoryAndReturnResult(cacheKey, IyUncracked, Ecd);
        }

        var IyCracked = GetIyCracked_FullParabola(NEd, MyEd).I;
        // With TensionStiffeningIsAllowed false, zeta is 1, so Alpha equals 1/I cracked and the
        // cracked inertia is returned.
        var eff = new Eq7_18_EffectiveParameter(1 / IyUncracked, 1 / IyCracked, zeta);
        var EIyEff = 1 / eff.Alpha;
        return SaveResultToMemoryAndReturnResult(cacheKey, EIyEff, Ecd);
    }

    /// <summary>
    /// Short-term z-direction effective inertia, mirroring the y method with MyEd zeroed.
    /// </summary>
    public (double EIzEff, double Ecd) GetIzEff_IncludingTensionStiffening(double NEd, double MzEd)
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIzEff_IncludingTensionStiffening),
            (NEd, 0), (MzEd, 0));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        var Mcr = CrackingMomentServices.GetMcr_Biaxial(NEd, 0, MzEd);
        var Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        var IzUncracked = GetIzUncracked().I;
        var zeta = GetZetaValueForTensionStiffening(0, MzEd, NEd, Mcr, disregardEccentricityZ: true,
            disregardEccentricityY: false);
        if (zeta == 0)
        {
            return SaveResultToMemoryAndReturnResult(cacheKey, IzUncracked, Ecd);
        }

        var IzCracked = GetIzCracked_FullParabola(NEd, MzEd).I;
        var eff = new Eq7_18_EffectiveParameter(1 / IzUncracked, 1 / IzCracked, zeta);
        var EIzEff = 1 / eff.Alpha;
        return SaveResultToMemoryAndReturnResult(cacheKey, EIzEff, Ecd);
    }

    // Uncracked shapes

    public ConcreteStiffnessResult GetIUncracked_IncludingCreep_Biaxial(double RH, double t0,
        double NEd, double M0Eqp_M0Ed_Ratio)
    {
        // Only the creep inputs are in the key, because the uncracked result depends on loads only
        // through the effective modulus.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIUncracked_IncludingCreep_Biaxial), (RH, 0),
            (t0, 0), (NEd, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache2.ContainsKey(cacheKey))
        {
            return memoizationCache2[cacheKey];
        }

        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        // The shape is built with the effective modulus passed to the converter.
        var shape = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);

        double A = shape.A();
        // Centroid coordinates are taken before the move below, so YTp and ZTp are in the
        // section's original coordinates. YTp uses Sz and ZTp uses Sy.
        double YTp = shape.Sz() / A;
        double ZTp = shape.Sy() / A;

        // Moving to the centroid must follow the centroid calculation. Without the move, Iy, Iz
        // and Iyz would be about the original origin rather than the centroid.
        shape.MoveCenterToCentroid();
        double Iy = shape.Iy();
        double Iz = shape.Iz();
        double Iyz = shape.Iyz();

        var concreteStiffnessResult = new ConcreteStiffnessResult
        {
            EA = Ecd * A,
            EIy = Ecd * Iy,
            EIz = Ecd * Iz,
            EIyz = Ecd * Iyz,
            Ec_eff = Ecd,
            YTp = YTp,
            ZTp = ZTp,
        };
        return SaveResultToMemoryAndReturnResult(cacheKey, concreteStiffnessResult);
    }

    /// <summary>
    /// angle is zero, so the rotation call turns the shape by 0 radians. Iy is read directly from
    /// that shape, without the MoveCenterToCentroid step used in the biaxial variant.
    /// </summary>
    public (double I, double Ecd) GetIyUncracked_IncludingCreep(double RH, double t0, double NEd,
        double M0Eqp_M0Ed_Ratio)
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIyUncracked_IncludingCreep), (RH, 0),
            (t0, 0), (NEd, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        double angle = 0.0;
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotatedFirst = ShapeConverter.GetRotatedShape(shapeOriginal,
            angle * (Math.PI / 180.0));
        double IyShapeRotatedFirst = shapeRotatedFirst.Iy();
        return SaveResultToMemoryAndReturnResult(cacheKey, IyShapeRotatedFirst, Ecd);
    }

    /// <summary>
    /// Same as the y method but reads Iz from the unrotated shape.
    /// </summary>
    public (double I, double Ecd) GetIzUncracked_IncludingCreep(double RH, double t0, double NEd,
        double M0Eqp_M0Ed_Ratio)
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIzUncracked_IncludingCreep), (RH, 0),
            (t0, 0), (NEd, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        double angle = 0.0;
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotatedFirst = ShapeConverter.GetRotatedShape(shapeOriginal,
            angle * (Math.PI / 180.0));
        double IzShapeRotatedFirst = shapeRotatedFirst.Iz();
        return SaveResultToMemoryAndReturnResult(cacheKey, IzShapeRotatedFirst, Ecd);
    }


    /// <summary>
    /// No inputs affect this result, so the key is the method name alone and the value is computed
    /// at most once per instance.
    /// </summary>
    public ConcreteStiffnessResult GetIUncracked_Biaxial()
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIUncracked_Biaxial));
        if (memoizationCache2.ContainsKey(cacheKey))
        {
            return memoizationCache2[cacheKey];
        }

        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        var shape = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);

        double A = shape.A();
        double YTp = shape.Sz() / A;
        double ZTp = shape.Sy() / A;

        shape.MoveCenterToCentroid();
        double Iy = shape.Iy();
        double Iz = shape.Iz();
        double Iyz = shape.Iyz();

        var concreteStiffnessResult = new ConcreteStiffnessResult
        {
            EA = Ecd * A,
            EIy = Ecd * Iy,
            EIz = Ecd * Iz,
            EIyz = Ecd * Iyz,
            Ec_eff = Ecd,
            YTp = YTp,
            ZTp = ZTp,
        };
        return SaveResultToMemoryAndReturnResult(cacheKey, concreteStiffnessResult);
    }

    /// <summary>
    /// Non-creep single-axis uncracked inertia. It is cached under the method name only, like the
    /// biaxial uncracked result.
    /// </summary>
    public (double I, double Ecd) GetIyUncracked()
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIyUncracked));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        double angle = 0.0;
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotatedFirst = ShapeConverter.GetRotatedShape(shapeOriginal,
            angle * (Math.PI / 180.0));
        double IyShapeRotatedFirst = shapeRotatedFirst.Iy();
        return SaveResultToMemoryAndReturnResult(cacheKey, IyShapeRotatedFirst, Ecd);
    }

    /// <summary>
    /// Non-creep counterpart for Iz, also cached once per instance.
    /// </summary>
    public (double I, double Ecd) GetIzUncracked()
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIzUncracked));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        double angle = 0.0;
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotatedFirst = ShapeConverter.GetRotatedShape(shapeOriginal,
            angle * (Math.PI / 180.0));
        double IzShapeRotatedFirst = shapeRotatedFirst.Iz();
        return SaveResultToMemoryAndReturnResult(cacheKey, IzShapeRotatedFirst, Ecd);
    }

    // Cracked shapes
    /// <summary>
    ///     Creep should be included.
    /// </summary>
    public ConcreteStiffnessResult GetICracked_FullParabola_IncludingCreep_Biaxial(double NEd, double MyEd,
        double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetICracked_FullParabola_IncludingCreep_Biaxial),
            (NEd, 0), (MyEd, 0), (MzEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache2.ContainsKey(cacheKey))
        {
            return memoizationCache2[cacheKey];
        }

        // Section and reinforcement are converted to the bending-capacity models. Reinforcement
        // uses GammaS and the section's maximum y coordinate.
        var section = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
        var reinforcement =
            BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements,
                GammaS, section.GetYMax());

        // The non-linear creep coefficient depends on NEd as well as RH and t0. Different axial
        // loads therefore give different creep and different cache entries.
        double phiCreep = Section3_1_4_Creep.Eq3_7_NonLinearCreepCoefficient(ConcreteSection, RH, t0,
            NEd);
        // The effective creep coefficient scales by the moment ratio. For example, a coefficient
        // of 2.0 and a ratio of 0.6 give phiEff 1.2.
        double phiEff = phiCreep * M0Eqp_M0Ed_Ratio;

        var stressStrainRelationships =
            GetFullParabolaStressStrainRelations_IncludingCreep(
                phiEff); // Present value of creep effect (effektiva krypningstalet Ï†ef.. 

        // The boolean flags are (true, false, false). The Iy-only cracked methods use (true,
        // false, true) and the Iz-only ones use (false, true, false).
        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd, true,
            false, false);
        // The biaxial moment-curvature service supplies EA, EIy, EIz, EIyz and the centroid
        // directly. Unlike the single-axis methods, nothing is divided by Ecd.
        var momentCurvature =
            new MomentCurvatureService_Biaxial(section, reinforcement, loads,
                stressStrainRelationships,
                _trapezoidalDecomposition);
        double EIy = momentCurvature.EIy;
        double EIz = momentCurvature.EIz;
        double EIyz = momentCurvature.EIyz;

        // This modulus is stored only as Ec_eff, for reference beside the analysed stiffnesses.
        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd,
            M0Eqp_M0Ed_Ratio);

        var concreteStiffnessResult = new ConcreteStiffnessResult
        {
            EA = momentCurvature.EA, EIy = EIy, EIz = EIz, EIyz = EIyz, Ec_eff = Ecd,
            YTp = momentCurvature.YTp, ZTp = momentCurvature.ZTp,
        };
        return SaveResultToMemoryAndReturnResult(cacheKey, concreteStiffnessResult);
    }

    /// <summary>
    ///     Creep should be included.
    /// </summary>
    public (double I, double Ecd) GetIyCracked_FullParabola_IncludingCreep(double NEd, double MyEd,
        double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
        // Single-axis cracked inertia under creep. EI from a moment-curvature analysis is
        // converted to an equivalent inertia referred to the effective modulus.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIyCracked_FullParabola_IncludingCreep),
            (NEd, 0), (MyEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        var section = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
        var reinforcement =
            BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements,
                GammaS, section.GetYMax());

        double phiCreep = Section3_1_4_Creep.Eq3_7_NonLinearCreepCoefficient(ConcreteSection, RH, t0,
            NEd);
        double phiEff = phiCreep * M0Eqp_M0Ed_Ratio;

        var stressStrainRelationships =
            GetFullParabolaStressStrainRelations_IncludingCreep(
                phiEff); // Present value of creep effect (effektiva krypningstalet Ï†ef.. 

        // The neutral-axis angle for bending about y comes from MyEd alone and is passed in
        // degrees to the service factory.
        double angle = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInDegrees(MyEd);
        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, 0, true,
            false,
            true);
        // The factory chooses the moment-curvature implementation. Only its EI is read here.
        var momentCurvature = IMomentCurvatureService.Create(section, reinforcement, loads,
            stressStrainRelationships, angle, _trapezoidalDecomposition);
        double EI = momentCurvature.EI;

        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        // Dividing by the same Ecd that is returned lets the rounding step rebuild EI as I·Ecd.
        // For example, EI 1,234,567.8 becomes 1,235,000 after rounding.
        double I = EI / Ecd;
        return SaveResultToMemoryAndReturnResult(cacheKey, I, Ecd);
    }

    /// <summary>
    ///     Creep should be included.
    /// </summary>
    public (double I, double Ecd) GetIzCracked_FullParabola_IncludingCreep(double NEd, double MzEd,
        double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
        // Mirror of the y method for bending about z, with MyEd zero and the z angle from MzEd.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIzCracked_FullParabola_IncludingCreep),
            (NEd, 0), (MzEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        var section = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
        var reinforcement =
            BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements,
                GammaS, section.GetYMax());

        double phiCreep = Section3_1_4_Creep.Eq3_7_NonLinearCreepCoefficient(ConcreteSection, RH, t0,
            NEd);
        double phiEff = phiCreep * M0Eqp_M0Ed_Ratio;

        var stressStrainRelationships =
            GetFullParabolaStressStrainRelations_IncludingCreep(
                phiEff); // Present value of creep effect (effektiva krypningstalet Ï†ef.. 

        // The angle for z bending comes only from MzEd, and the loads use flags (false, true,
        // false).
        double angle = NeutralAxisCalculator.GetNeutralAxisAngleMzBendingInDegrees(MzEd);
        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, 0, MzEd, false,
            true,
            false);
        var momentCurvature = IMomentCurvatureService.Create(section, reinforcement, loads,
            stressStrainRelationships, angle, _trapezoidalDecomposition);
        double EI = momentCurvature.EI;

        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        double I = EI / Ecd;
        return SaveResultToMemoryAndReturnResult(cacheKey, I, Ecd);
    }

    /// <summary>
    /// Builds the same y-direction creep analysis as the cached Iy method but returns the service
    /// object itself. It skips caching and rounding, so every call runs a new analysis.
    /// </summary>
    public MomentCurvatureService_StrainNeutralAxisDepth
        GetIyCracked_FullParabola_IncludingCreep_MomentCurvatureService_Temp(double NEd, double MyEd,
            double RH, double t0, double M0Eqp_M0Ed_Ratio)
    {
        var section = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
        var reinforcement =
            BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements,
                GammaS, section.GetYMax());

        double phiCreep = Section3_1_4_Creep.Eq3_7_NonLinearCreepCoefficient(ConcreteSection, RH, t0,
            NEd);
        double phiEff = phiCreep * M0Eqp_M0Ed_Ratio;

        var stressStrainRelationships =
            GetFullParabolaStressStrainRelations_IncludingCreep(phiEff);

        double angle = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInDegrees(MyEd);
        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, 0, true,
            false,
            true);

        var momentCurvature = new MomentCurvatureService_StrainNeutralAxisDepth(section, reinforcement, loads,
            stressStrainRelationships, angle, _trapezoidalDecomposition);
        return momentCurvature;
    }

    /// <summary>
    ///     Creep is not included.
    /// </summary>
    public ConcreteStiffnessResult GetICracked_FullParabola_Biaxial(double NEd, double MyEd, double MzEd)
    {
        // Short-term biaxial cracked stiffness, using the parabola relations without creep.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetICracked_FullParabola_Biaxial), (NEd, 0), (MyEd, 0),
            (MzEd, 0));
        if (memoizationCache2.ContainsKey(cacheKey))
        {
            return memoizationCache2[cacheKey];
        }

        var section = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
        var reinforcement =
            BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements,
                GammaS, section.GetYMax());

        // Picks fire or ordinary relations from the section type. See
        // GetFullParabolaStressStrainRelations.
        var stressStrainRelationships = GetFullParabolaStressStrainRelations();

        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd, true,
            false, false);
        var momentCurvature =
            new MomentCurvatureService_Biaxial(section, reinforcement, loads,
                stressStrainRelationships,
                _trapezoidalDecomposition);
        double EIy = momentCurvature.EIy;
        double EIz = momentCurvature.EIz;
        double EIyz = momentCurvature.EIyz;

        // The short-term modulus is stored as Ec_eff for reference. The stiffness terms come from
        // the analysis unchanged.
        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);

        var concreteStiffnessResult = new ConcreteStiffnessResult
        {
            EA = momentCurvature.EA, EIy = EIy, EIz = EIz, EIyz = EIyz, Ec_eff = Ecd, YTp = momentCurvature.YTp,
            ZTp = momentCurvature.ZTp,
        };
        return SaveResultToMemoryAndReturnResult(cacheKey, concreteStiffnessResult);
    }

    /// <summary>
    ///     Creep is not included.
    /// </summary>
    public (double I, double Ecd) GetIyCracked_FullParabola(double NEd, double MyEd)
    {
        // Short-term y-direction cracked inertia: EI from the analysis divided by the short-term
        // modulus.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIyCracked_FullParabola), (NEd, 0),
            (MyEd, 0));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        var section = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
        var reinforcement =
            BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements,
                GammaS, section.GetYMax());

        var stressStrainRelationships = GetFullParabolaStressStrainRelations();

        double angle = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInDegrees(MyEd);
        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, 0, true,
            false,
            true);
        // Same factory and angle handling as the creep variant. Only the stress-strain relations
        // differ.
        var momentCurvature = IMomentCurvatureService.Create(section, reinforcement, loads,
            stressStrainRelationships, angle, _trapezoidalDecomposition);
        double EI = momentCurvature.EI;

        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        // The inertia is referred to the short-term modulus, so multiplying back by the returned
        // Ecd recovers the rounded EI.
        double I = EI / Ecd;
        return SaveResultToMemoryAndReturnResult(cacheKey, I, Ecd);
    }


    /// <summary>
    ///     Creep is not included.
    /// </summary>
    public (double I, double Ecd) GetIzCracked_FullParabola(double NEd, double MzEd)
    {
        // Short-term z-direction cracked inertia, mirroring the y method.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIzCracked_FullParabola), (NEd, 0),
            (MzEd, 0));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        var section = BendingMomentCapacityServices.ConvertConcreteSection(ConcreteSection);
        var reinforcement =
            BendingMomentCapacityServices.ConvertReinforcement(ConcreteSection.LongitudinalReinforcements,
                GammaS, section.GetYMax());

        var stressStrainRelationships = GetFullParabolaStressStrainRelations();

        double angle = NeutralAxisCalculator.GetNeutralAxisAngleMzBendingInDegrees(MzEd);
        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, 0, MzEd, false,
            true,
            false);
        var momentCurvature = IMomentCurvatureService.Create(section, reinforcement, loads,
            stressStrainRelationships, angle, _trapezoidalDecomposition);
        double EI = momentCurvature.EI;

        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        double I = EI / Ecd;
        return SaveResultToMemoryAndReturnResult(cacheKey, I, Ecd);
    }


    /// <summary>
    ///     Creep should be included.
    /// </summary>
    public (double I, double Ecd) GetIy_IncludingCreep_NominelStiffness(double NEd,
        double RH, double t0, double M0Eqp_M0Ed_Ratio, double L0)
    {
        // L0 is part of the key, so the same loads with a different effective length are computed
        // separately.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIy_IncludingCreep_NominelStiffness),
            (NEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5), (L0, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        // The nominal-stiffness calculation gets all factors, including alphaCC, which is 1 for
        // fire sections.
        var nominalStiffness = new Section5_8_7_2(ConcreteSection, NEd, GammaC, GammaCE, RH, t0, AlphaCC);
        double EIy = nominalStiffness.GetEIy(M0Eqp_M0Ed_Ratio, L0);
        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd,
            M0Eqp_M0Ed_Ratio);
        // Nominal EI is turned into an inertia referred to the effective creep modulus, matching
        // the other creep methods.
        double I = EIy / Ecd;
        return SaveResultToMemoryAndReturnResult(cacheKey, I, Ecd);
    }

    /// <summary>
    ///     Creep should be included.
    /// </summary>
    public (double I, double Ecd) GetIz_IncludingCreep_NominelStiffness(double NEd,
        double RH, double t0, double M0Eqp_M0Ed_Ratio, double L0)
    {
        // Same as the y version but reads EIz from the nominal-stiffness object.
        var cacheKey = CacheKeyGenerator.GetCacheKey(nameof(GetIz_IncludingCreep_NominelStiffness),
            (NEd, 0), (RH, 0), (t0, 0), (M0Eqp_M0Ed_Ratio, 5), (L0, 5));
        if (memoizationCache.ContainsKey(cacheKey))
        {
            return memoizationCache[cacheKey];
        }

        var nominalStiffness = new Section5_8_7_2(ConcreteSection, NEd, GammaC, GammaCE, RH, t0, AlphaCC);
        double EIz = nominalStiffness.GetEIz(M0Eqp_M0Ed_Ratio, L0);
        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd,
            M0Eqp_M0Ed_Ratio);
        double I = EIz / Ecd;
        return SaveResultToMemoryAndReturnResult(cacheKey, I, Ecd);
    }


    /// <summary>
    ///     Creep should be included.
    /// </summary>
    public (Shape shape, double Ecd) GetIyUncrackedShape_LinearElastic_IncludingCreep(double RH,
        double t0,
        double NEd, double M0Eqp_M0Ed_Ratio)
    {
        // Not cached. Each call builds a new shape, so the caller may change the returned shape
        // without affecting later calls.
        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        double angle = 0.0;
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotatedFirst = ShapeConverter.GetRotatedShape(shapeOriginal,
            angle * (Math.PI / 180.0));
        // Unlike the cached uncracked-inertia methods, this shape is moved to its centroid before
        // it is returned.
        shapeRotatedFirst.MoveCenterToCentroid();
        return (shapeRotatedFirst, Ecd);
    }

    /// <summary>
    /// Short-term counterpart, using GetEcd in place of the creep modulus.
    /// </summary>
    public (Shape shape, double Ecd) GetIyUncrackedShape_LinearElastic()
    {
        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        double angle = 0.0;
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotatedFirst = ShapeConverter.GetRotatedShape(shapeOriginal,
            angle * (Math.PI / 180.0));
        shapeRotatedFirst.MoveCenterToCentroid();
        return (shapeRotatedFirst, Ecd);
    }

    public (Shape shape, double Ecd) GetIyCrackedShape_LinearElastic_IncludingCreep(double NEd, double MyEd,
        double RH, double t0,
        double M0Eqp_M0Ed_Ratio)
    {
        // The linear-elastic cracked shape uses the creep modulus to build the section. It is also
        // returned for converting the shape's properties into stiffness.
        double Ecd = YoungsModulusServices.GetEcd_eff(ConcreteSection, GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
        double angleRadians = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInRadians(MyEd);
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotated = ShapeConverter.GetRotatedShape(shapeOriginal,
            angleRadians);
        // The shape is first rotated to the neutral-axis angle for My. The finder then works on
        // the rotated shape with MyEd and NEd.
        var crackedNeutralAxisFinder = new CrackedNeutralAxisFinder(shapeRotated, MyEd, NEd);
        var shapeCracked = crackedNeutralAxisFinder.GetCrackedSectionShape();
        // The cracked shape's centroid differs from the gross centroid, so the move comes after
        // cracking.
        shapeCracked.MoveCenterToCentroid();
        return (shapeCracked, Ecd);
    }

    /// <summary>
    /// Short-term version of the linear-elastic cracked shape.
    /// </summary>
    public (Shape shape, double Ecd) GetIyCrackedShape_LinearElastic(double NEd, double MyEd)
    {
        double Ecd = YoungsModulusServices.GetEcd(ConcreteSection, GammaCE);
        double angleRadians = NeutralAxisCalculator.GetNeutralAxisAngleMyBendingInRadians(MyEd);
        var shapeOriginal = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
        var shapeRotated = ShapeConverter.GetRotatedShape(shapeOriginal,
            angleRadians);
        var crackedNeutralAxisFinder = new CrackedNeutralAxisFinder(shapeRotated, MyEd, NEd);
        var shapeCracked = crackedNeutralAxisFinder.GetCrackedSectionShape();
        shapeCracked.MoveCenterToCentroid();
        return (shapeCracked, Ecd);
    }

    /// <summary>
    ///     Denna metoden rundar in stivheten till 1000-tal. Det är ett försök till att göra avbrottkriteriet snabbare (och
    ///     optimera).
    /// </summary>
    private (double I, double Ecd) RoundStiffness(double I, double Ecd)
    {
        double EI = Math.Round(I * Ecd / 1000, 0) * 1000;
        double IRounded = EI / Ecd;
        return (IRounded, Ecd);
    }

    private (double I, double Ecd) SaveResultToMemoryAndReturnResult(string cacheKey, double I, double Ecd)
    {
        // The rounded value is both stored and returned. A first call and later cache hits
        // therefore give identical numbers.
        memoizationCache[cacheKey] = RoundStiffness(I, Ecd);
        return memoizationCache[cacheKey];
    }

    private ConcreteStiffnessResult SaveResultToMemoryAndReturnResult(string cacheKey,
        ConcreteStiffnessResult concreteStiffnessResult)
    {
        // Whole results are rounded before caching in the same way as the tuple path.
        memoizationCache2[cacheKey] = RoundStiffness(concreteStiffnessResult);
        return memoizationCache2[cacheKey];
    }

    /// <summary>
    ///     This method rounds the stiffness to 1000. This is used to make the convergence criterion faster.
    /// </summary>
    private ConcreteStiffnessResult RoundStiffness(ConcreteStiffnessResult concreteStiffnessResult)
    {
        // EA, EIy, EIz and EIyz are each rounded to a multiple of 1000. Ec_eff and the centroid
        // coordinates are copied unrounded. EIyz can be negative, and rounding works symmetrically
        // about zero.
        double EA = Math.Round(concreteStiffnessResult.EA / 1000, 0) * 1000;
        double EIy = Math.Round(concreteStiffnessResult.EIy / 1000, 0) * 1000;
        double EIz = Math.Round(concreteStiffnessResult.EIz / 1000, 0) * 1000;
        double EIyz = Math.Round(concreteStiffnessResult.EIyz / 1000, 0) * 1000;
        var result = new ConcreteStiffnessResult
        {
            EA = EA,
            EIy = EIy,
            EIz = EIz,
            EIyz = EIyz,
            Ec_eff = concreteStiffnessResult.Ec_eff,
            YTp = concreteStiffnessResult.YTp,
            ZTp = concreteStiffnessResult.ZTp,
        };
        return result;
    }

    /// <summary>
    /// Reduces the two moments and axial force to one total moment via GetLoads. The disregard
    /// flags are forwarded as GetLoads' last two arguments.
    /// </summary>
    private double GetZetaValueForTensionStiffening(double MyEd, double MzEd, double NEd, double Mcr,
        bool disregardEccentricityZ = false, bool disregardEccentricityY = false)
    {
        var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd, true,
            disregardEccentricityZ, disregardEccentricityY);
        double MEd = loads.MTotal;

        return GetZetaValueForTensionStiffening(MEd, Mcr);
    }

    /// <summary>
    /// Static, so it applies to every instance at once. Entries already cached keep the values
    /// computed before a change.
    /// </summary>
    public static bool TensionStiffeningIsAllowed { get; set; } = true; // For testing purposes

    /// <summary>
    /// With tension stiffening allowed, zeta comes from Eq. (7.19) using the total moment and Mcr.
    /// </summary>
    private double GetZetaValueForTensionStiffening(double MEd, double Mcr)
    {
        if (TensionStiffeningIsAllowed)
        {
            // A zeta of exactly zero sends every effective method back to its uncracked result.
            var zetaValue = new Eq7_19_DistributionCoefficient(MEd, Mcr);
            return zetaValue.Zeta;
        }

        return 1; // When zeta=1, we say that tension stiffening we use I_cracked. No tension stiffening is though modelled when we do not include tension reinforcement in the cross-section.
    }

    private IStressStrainRelations GetFullParabolaStressStrainRelations()
    {
        // Fire sections must be matched before the catch-all pattern, or they would receive the
        // ordinary relations.
        switch (ConcreteSection)
        {
            case IConcreteSectionFire concreteSectionFire:
                return BendingMomentCapacityServices.GetFullParabolaStressStrainRelations_Fire(
                    ConcreteSection.Material,
                    GammaC, GammaCE, concreteSectionFire.TemperaturePointM,
                    concreteSectionFire.ConcreteFireParameters);
            // The pattern { } matches any non-null section, so only a null section reaches the
            // throw below.
            case { } _:
                return BendingMomentCapacityServices.GetFullParabolaStressStrainRelations(ConcreteSection.Material,
                    GammaC, GammaCE, AlphaCC);
        }

        throw new NotImplementedException();
    }

    private IStressStrainRelations GetFullParabolaStressStrainRelations_IncludingCreep(double phiEff)
    {
        // Same type dispatch as the non-creep version, with phiEff added to both branches.
        switch (ConcreteSection)
        {
            case IConcreteSectionFire concreteSectionFire:
                return BendingMomentCapacityServices.GetFullParabolaStressStrainRelations_IncludingCreep_Fire(
                    ConcreteSection.Material, GammaC, GammaCE, phiEff,
                    concreteSectionFire.TemperaturePointM,
                    concreteSectionFire.ConcreteFireParameters);
            case { } _:
                return BendingMomentCapacityServices.GetFullParabolaStressStrainRelations_IncludingCreep(
                    ConcreteSection.Material,
                    GammaC, GammaCE, phiEff, AlphaCC);
        }

        throw new NotImplementedException();
    }
}
