/*
 * Translates this library's load-group, load-duration, site-location and snow-load enums into
 * MeltaZo's enums, asks a MeltaZo generator for a recommended load duration or psi value, and
 * converts durations back. The generator is chosen from the DesignSettings design code: plain
 * Eurocode, the Danish annex or the Swedish annex. Each public or internal entry point builds a
 * fresh generator, translates its input, calls the generator and maps the result back. Nothing is
 * cached or shared between calls, so the methods can be called in any order.
 */
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.Settings;
using MeltaZo.Library.Enums;
using MeltaZo.Library.Models;
using MeltaZo.Library.NationalAnnex.Sweden;
using MeltaZo.Library.Services.RecommendedLoadDuration;
using MeltaZo.Library.Services.RecommendedPsiValue;
using Enums = DaldaVo.Library.Models.Enums;
using LoadGroup = DaldaVo.Library.Models.LoadCases.LoadGroup;
using DesignCode = DaldaVo.Library.Models.Enums.DesignCode;
using LoadCaseType = MeltaZo.Library.Enums.LoadCaseType;
using LoadDuration = MeltaZo.Library.Enums.LoadDuration;
using SiteLocation = MeltaZo.Library.Enums.SiteLocation;

namespace DaldaVo.Library.Adapters;

public static class PolyLoadCombinationAdopter
{
    /// <summary>
    /// Extension mapping each of the fourteen listed LoadGroupType values to the LoadCaseType of
    /// the same meaning; any other value throws NotImplementedException. The private
    /// GetLoadGroupType holds the same table, so a new group type has to be added to both switches.
    /// </summary>
    public static LoadCaseType GetLoadCaseType(
        this LoadGroupType loadGroupType)
    {
        return loadGroupType switch
        {
            LoadGroupType.PermanentLoad => LoadCaseType.DeadLoadPermanent,
            LoadGroupType.DeadLoadVariable => LoadCaseType.DeadLoadVariable,
            LoadGroupType.SnowLoad => LoadCaseType.SnowLoad,
            LoadGroupType.WindLoad => LoadCaseType.WindLoad,
            LoadGroupType.LiveLoadCategoryA => LoadCaseType.LiveLoadCategoryA,
            LoadGroupType.LiveLoadCategoryB => LoadCaseType.LiveLoadCategoryB,
            LoadGroupType.LiveLoadCategoryC => LoadCaseType.LiveLoadCategoryC,
            LoadGroupType.LiveLoadCategoryD => LoadCaseType.LiveLoadCategoryD,
            LoadGroupType.LiveLoadCategoryE => LoadCaseType.LiveLoadCategoryE,
            LoadGroupType.LiveLoadCategoryF => LoadCaseType.LiveLoadCategoryF,
            LoadGroupType.LiveLoadCategoryG => LoadCaseType.LiveLoadCategoryG,
            LoadGroupType.LiveLoadCategoryH => LoadCaseType.LiveLoadCategoryH,
            LoadGroupType.VariableLoad => LoadCaseType.VariableLoad,
            LoadGroupType.AccidentalLoad => LoadCaseType.AccidentalLoad,
            _ => throw new NotImplementedException($"{loadGroupType.GetType()} is not implementet"),
        };
    }
    /// <summary>
    /// Asks for one recommended duration for a whole set of groups. Each (type, optional duration)
    /// pair becomes an ILoadCaseTypeDuration, and a null duration is passed on as null. The
    /// generator's single MeltaZo answer is converted back to this library's LoadDuration.
    /// </summary>
    internal static Enums.LoadDuration GetRecommendedLoadDuration(
        DesignSettings designSettingse,
        IEnumerable<(LoadGroupType loadGrouptype, Enums.LoadDuration? loadDuration)> loadGrouptype)
    {
        var map = GetLoadDurationGenerator(designSettingse);
        var loadDuration = map.GetLoadDuration(GetLoadCaseTypeDuration(loadGrouptype));
        return GetLoadDuration(loadDuration);
    }

    /// <summary>
    /// Single-group version: only the group type is translated and handed to the generator, with no
    /// duration attached.
    /// </summary>
    internal static Enums.LoadDuration GetRecommendedLoadDuration(
        DesignSettings designSettings,
        LoadGroupType loadGrouptype)
    {
        var map = GetLoadDurationGenerator(designSettings);
        var loadDuration = map.GetLoadDuration(GetLoadGroupType(loadGrouptype));
        return GetLoadDuration(loadDuration);
    }
    /// <summary>
    /// Returns the Psi0 factor for the group's type. A new psi generator is built from the settings
    /// on every call, so a change to DesignCode, SiteLocation or CharacteristicSnowLoad affects the
    /// very next call. Psi1 and Psi2 below differ only in the PsiValueType they request.
    /// </summary>
    internal static double GetRecommendedPsi0(
        this LoadGroup loadGroup,
        DesignSettings designSettings)
    {
        var map = GetPsiGenerator(designSettings);
        return map.GetPsiValue(GetLoadGroupType(loadGroup.Type), PsiValueType.Psi0);
    }

    internal static double GetRecommendedPsi1(
        this LoadGroup loadGroup,
        DesignSettings designSettings)
    {
        var map = GetPsiGenerator(designSettings);
        return map.GetPsiValue(GetLoadGroupType(loadGroup.Type), PsiValueType.Psi1);
    }

    internal static double GetRecommendedPsi2(
        this LoadGroup loadGroup,
        DesignSettings designSettings)
    {
        var map = GetPsiGenerator(designSettings);
        return map.GetPsiValue(GetLoadGroupType(loadGroup.Type), PsiValueType.Psi2);
    }


    /// <summary>
    /// Picks the duration generator from DesignCode: Eurocode gives the EN generator, EurocodeDKNA
    /// the DKNA one and EurocodeSSNA the SSNA one. Any other code throws. Unlike the psi
    /// generators, none of these constructors takes further settings.
    /// </summary>
    private static RecommendedLoadDurationGenerator GetLoadDurationGenerator(
        DesignSettings designSettings)
    {
        return designSettings.DesignCode == DesignCode.Eurocode
            ? new RecommendedLoadDurationGenerator_EN()
            : designSettings.DesignCode == DesignCode.EurocodeDKNA
            ? new RecommendedLoadDurationGenerator_DKNA()
            : designSettings.DesignCode == DesignCode.EurocodeSSNA
            ? new RecommendedLoadDurationGenerator_SSNA()
            : throw new Exception("Design code not implementet");
    }

    /// <summary>
    /// Converts the input eagerly into a list that keeps the input order, so an unmapped group type
    /// or duration throws here rather than later when the result is enumerated. The list is
    /// returned behind a read-only wrapper.
    /// </summary>
    private static IEnumerable<ILoadCaseTypeDuration> GetLoadCaseTypeDuration(
        IEnumerable<(LoadGroupType loadGrouptype, Enums.LoadDuration? loadDuration)> loadGroupTypes)
    {
        var result = new List<ILoadCaseTypeDuration>();

        foreach (var item in loadGroupTypes)
        {
            // A missing duration stays null instead of being converted, because GetLoadDuration
            // only accepts a non-null value.
            if (item.loadDuration is null) result.Add(
                new LoadCaseTypeDuration(
                    GetLoadGroupType(item.loadGrouptype),
                    null));

            else result.Add(
                new LoadCaseTypeDuration(
                    GetLoadGroupType(item.loadGrouptype),
                    GetLoadDuration(item.loadDuration.Value)));
        }

        return result.AsReadOnly();
    }

    /// <summary>
    /// Maps every element with the single-value switch below, in input order, into a read-only
    /// list; an empty input gives an empty list.
    /// </summary>
    private static IEnumerable<LoadCaseType> GetLoadGroupType(IEnumerable<LoadGroupType> loadGroupTypes)
    {
        var result = new List<LoadCaseType>();

        foreach (var loadGroup in loadGroupTypes)
        {
            result.Add(GetLoadGroupType(loadGroup));
        }

        return result.AsReadOnly();
    }

    private static LoadCaseType GetLoadGroupType(
        LoadGroupType loadGroupType)
    {
        return loadGroupType switch
        {
            LoadGroupType.PermanentLoad => LoadCaseType.DeadLoadPermanent,
            LoadGroupType.DeadLoadVariable => LoadCaseType.DeadLoadVariable,
            LoadGroupType.SnowLoad => LoadCaseType.SnowLoad,
            LoadGroupType.WindLoad => LoadCaseType.WindLoad,
            LoadGroupType.LiveLoadCategoryA => LoadCaseType.LiveLoadCategoryA,
            LoadGroupType.LiveLoadCategoryB => LoadCaseType.LiveLoadCategoryB,
            LoadGroupType.LiveLoadCategoryC => LoadCaseType.LiveLoadCategoryC,
            LoadGroupType.LiveLoadCategoryD => LoadCaseType.LiveLoadCategoryD,
            LoadGroupType.LiveLoadCategoryE => LoadCaseType.LiveLoadCategoryE,
            LoadGroupType.LiveLoadCategoryF => LoadCaseType.LiveLoadCategoryF,
            LoadGroupType.LiveLoadCategoryG => LoadCaseType.LiveLoadCategoryG,
            LoadGroupType.LiveLoadCategoryH => LoadCaseType.LiveLoadCategoryH,
            LoadGroupType.VariableLoad => LoadCaseType.VariableLoad,
            LoadGroupType.AccidentalLoad => LoadCaseType.AccidentalLoad,
            _ => throw new NotImplementedException($"{loadGroupType.GetType()} is not implementet"),
        };
    }

    /// <summary>
    /// Converts MeltaZo durations to this library's durations one to one; the MeltaZo long-term
    /// member is spelled LongTerms. Any other value throws.
    /// </summary>
    private static Enums.LoadDuration GetLoadDuration(
        LoadDuration loadDuration)
    {
        return loadDuration switch
        {
            LoadDuration.Permanent => Enums.LoadDuration.Permanent,
            LoadDuration.LongTerms => Enums.LoadDuration.LongTerm,
            LoadDuration.MediumTerm => Enums.LoadDuration.MediumTerm,
            LoadDuration.ShortTerm => Enums.LoadDuration.ShortTerm,
            LoadDuration.Instantaneous => Enums.LoadDuration.Instantaneous,
            _ => throw new Exception("Unable to convert load duration"),
        };
    }

    /// <summary>
    /// Inverse of the conversion above over the same five values, so a round trip returns the
    /// starting value.
    /// </summary>
    private static LoadDuration GetLoadDuration(
        Enums.LoadDuration loadDuration)
    {
        return loadDuration switch
        {
            Enums.LoadDuration.Permanent => LoadDuration.Permanent,
            Enums.LoadDuration.LongTerm => LoadDuration.LongTerms,
            Enums.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
            Enums.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
            Enums.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
            _ => throw new Exception("Unable to convert load duration"),
        };
    }
    /// <summary>
    /// Picks the psi generator from DesignCode. The EN generator needs the converted site location,
    /// the SSNA generator needs the converted characteristic snow-load range, and DKNA needs
    /// neither. Only the setting required by the chosen code is converted, so an unmapped
    /// SiteLocation throws only under Eurocode and an unmapped snow-load option only under
    /// EurocodeSSNA.
    /// </summary>
    private static RecommendedPsiValueGenerator GetPsiGenerator(
        DesignSettings designSettings)
    {
        return designSettings.DesignCode == DesignCode.Eurocode
            ? new RecommendedPsiValueGenerator_EN(GetSiteLocation(designSettings.SiteLocation))
            : designSettings.DesignCode == DesignCode.EurocodeDKNA
            ? new RecommendedPsiValueGenerator_DKNA()
            : designSettings.DesignCode == DesignCode.EurocodeSSNA
            ? new RecommendedPsiValueGenerator_SSNA(
                GetCharacteristicSnowLoadOption(designSettings.CharacteristicSnowLoad))
            : throw new Exception("Design code not implementet");
    }

    /// <summary>
    /// Maps the three site-location values by name; any other value throws.
    /// </summary>
    private static SiteLocation GetSiteLocation(
        Library.Models.Enums.SiteLocation siteLocation)
    {
        return siteLocation switch
        {
            Models.Enums.SiteLocation.CENMemberStateBelow1000m => SiteLocation.CENMemberStateBelow1000m,
            Models.Enums.SiteLocation.CENMemberStateAbove1000m => SiteLocation.CENMemberStateAbove1000m,
            Models.Enums.SiteLocation.FinlandIcelandNorwaySweden => SiteLocation.FinlandIcelandNorwaySweden,
            _ => throw new Exception("Unable to convert site location"),
        };
    }

    /// <summary>
    /// Maps the three characteristic snow-load ranges by name; any other value throws.
    /// </summary>
    private static CharacteristicSnowLoadOption GetCharacteristicSnowLoadOption(
        CharacteristicSnowLoadOptions characteristicSnowLoadOptions)
    {
        return characteristicSnowLoadOptions switch
        {
            CharacteristicSnowLoadOptions.Between1_2 => CharacteristicSnowLoadOption.Between1_2,
            CharacteristicSnowLoadOptions.Between2_3 => CharacteristicSnowLoadOption.Between2_3,
            CharacteristicSnowLoadOptions.Above3 => CharacteristicSnowLoadOption.Above3,
            _ => throw new Exception("Unable to convert characteristicSnowLoadOptions"),
        };
    }
}
