/*
 * Base for the reduced cross-section method. The constructor stores the section, material and fire
 * settings, rejects a null section, null settings or a negative or NaN fire time, and then calls
 * the abstract Calculate. The rectangular and circular subclasses start Calculate with
 * SetCharringProperties. It derives k0 from the fire time and the notional charring depth from the
 * material's charring rate. From these it builds an effective depth for each of the four sides.
 * The subclass then stores ReducedTimberSection, which GetBeamSectionFire copies into a clone of a
 * beam section for the fire checks.
 */
using BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;

public abstract class Section4_2_2Base : ITimberCalculation
{
    #region Private Fields
    private readonly Table3_1_CharringRates _table3_1_CharringRates = new();
    private readonly Table4_1_k0 _table4_1_K0 = new();
    #endregion

    #region Property

    public BeamSection BeamSection { get; } = null!;
    public ITimberSection TimberSection { get; }
    public TimberMaterial TimberMaterial { get; }
    public FireSettings FireSettings { get; }
    public double k0 { get; private set; }
    public Eq4_1Def Eq4_1DefLeft { get; private set; }
    public Eq4_1Def Eq4_1DefBottom { get; private set; }
    public Eq4_1Def Eq4_1DefRight { get; private set; }
    public Eq4_1Def Eq4_1DefTop { get; private set; }
    public Eq3_2_d_char_n Eq3_2Dchar_n { get; private set; }
    public string Description { get; } = "Reduced Cross-Section Method (EN1995-1-2 4.2.2)";
    public ITimberSection ReducedTimberSection { get; protected set; }
    public int EquationNo { get; } = 3300;
    public double Utilization { get; protected set; }
    public bool ValidInput { get; } = true;
    public bool Calculated { get; protected set; }
    public string ErrorMessage { get; protected set; }
    public EquationType EquationType => EquationType.Unknown;
    #endregion

    #region Constructors

    /// <summary>
    /// Calculate is invoked from here, before any derived constructor body runs, so derived classes
    /// must set their own fields inside Calculate.
    /// </summary>
    public Section4_2_2Base(ITimberSection timberSection, TimberMaterial timberMaterial, FireSettings fireSettings)
    {
        TimberSection = timberSection;
        TimberMaterial = timberMaterial;
        FireSettings = fireSettings;
        if (TimberSection == null)
            throw new Exception("TimberSection is not set");
        if (FireSettings == null)
            throw new Exception("FireSettings is null");
        if (FireSettings.FireTime < 0 || double.IsNaN(FireSettings.FireTime))
            throw new Exception($"FireSettings.FireTime is out of range - {FireSettings.FireTime}");
        Calculate();
    }

    #endregion

    #region Method
    protected abstract void Calculate();
    protected abstract Eq3_6_kh GetEq3_6_khCalculator();

    /// <summary>
    /// Order matters. k0 and Eq3_2Dchar_n must be set before GetEffectiveCharringDepth, which reads
    /// both for every exposed side.
    /// </summary>
    protected void SetCharringProperties()
    {
        // Get input data
        k0 = _table4_1_K0.Getk0(FireSettings.FireTime);
        double beta_n = _table3_1_CharringRates.GetBeta_n(TimberMaterial);
        Eq3_2Dchar_n = new Eq3_2_d_char_n(beta_n, FireSettings.FireTime);
        Eq4_1DefLeft = GetEffectiveCharringDepth(FireSettings.FireLeftSide);
        Eq4_1DefBottom = GetEffectiveCharringDepth(FireSettings.FireBottomSide);
        Eq4_1DefRight = GetEffectiveCharringDepth(FireSettings.FireRightSide);
        Eq4_1DefTop = GetEffectiveCharringDepth(FireSettings.FireTopSide);
    }

    /// <summary>
    /// An exposed side gets d_char_n + k0 · 0.007 through the two-argument Eq4_1Def constructor,
    /// and an unexposed side gets a zero depth. With k0 = 0.5 and d_char_n = 0.021, an exposed side
    /// gets 0.0245.
    /// </summary>
    private Eq4_1Def GetEffectiveCharringDepth(bool fireSide)
    {
        if (fireSide)
        {
            return new Eq4_1Def(Eq3_2Dchar_n.d_char_n, k0);
        }
        else
        {
            return new Eq4_1_Def_NoFireOnSide();
        }
    }
    
    /// <summary>
    /// Works on a clone so the passed beam section keeps its unreduced timber section.
    /// ReducedTimberSection stays unset when Calculate found no positive reduced dimension.
    /// </summary>
    internal BeamSection GetBeamSectionFire(BeamSection beamSection)
    {
        BeamSection result = beamSection.Clone();
        result.SetTimberSection(ReducedTimberSection);
        return result;
    }
    #endregion
}
