/*
 * Converts an input data model, in which nearly every field may be null, into a fully populated
 * calculation model. The static entry point creates a private adapter instance. The constructor
 * creates the target model for the chosen design code, and BuildModel then fills it section by
 * section in a fixed order. The adapter instance holds the shared state: the source data, the
 * target model, and a name-to-group dictionary that links load groups to load cases. Throughout, a
 * null or unrecognized input value leaves the default that the target object already holds, so a
 * sparse input still produces a complete model. Materials named "custom" are built from their
 * input values; any other name is looked up in a standard catalogue.
 */
using DaldaVo.DataModels.Concrete;
using DaldaVo.DataModels.LoadCombinations;
using DaldaVo.DataModels.LoadGroups;
using DaldaVo.DataModels.Loads;
using DaldaVo.DataModels.Settings;
using DaldaVo.DataModels.Steel;
using DaldaVo.DataModels.Supports;
using DaldaVo.DataModels.Timber;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Models.Materials.Steel;
using DaldaVo.Library.Models.Materials.Timber;
using DaldaVo.Library.Models.Settings;
using DaldaVo.Library.Models.Supports;
using ColumnType = DaldaVo.DataModels.ColumnType;
using DesignCode = DaldaVo.Library.Models.Enums.DesignCode;
using ImperfectionType = DaldaVo.Library.Models.Enums.ImperfectionType;
using LoadAttackPoint = DaldaVo.Library.Models.Enums.LoadAttackPoint;
using LoadCaseAndFactor = DaldaVo.Library.Models.LoadCombinations.LoadCaseAndFactor;
using LoadCombination = DaldaVo.Library.Models.LoadCombinations.LoadCombination;
using LoadDuration = DaldaVo.Library.Models.Enums.LoadDuration;
using LoadGroup = DaldaVo.Library.Models.LoadCases.LoadGroup;
using DaldaVoDataModel = DaldaVo.DataModels.DaldaVoDataModel;
using SLSLoadCombination = DaldaVo.Library.Models.LoadCombinations.SLSLoadCombination;
using SteelGrade = DaldaVo.Library.Models.Materials.Steel.SteelGrade;
using Support = DaldaVo.Library.Models.Supports.Support;
using SupportCondition = DaldaVo.Library.Models.Supports.SupportCondition;
using SteelColumnProperties = DaldaVo.Library.Models.ColumnProperties.SteelColumnProperties;
using TimberColumnProperties = DaldaVo.Library.Models.ColumnProperties.TimberColumnProperties;
using RectangularConcreteColumnProperties = DaldaVo.Library.Models.ColumnProperties.RectangularConcreteColumnProperties;
using RectangularConcreteBeamProperties = DaldaVo.Library.Models.ColumnProperties.RectangularConcreteBeamProperties;
using RoundConcreteColumnProperties = DaldaVo.Library.Models.ColumnProperties.RoundConcreteColumnProperties;
using ConcreteWallProperties = DaldaVo.Library.Models.ColumnProperties.ConcreteWallProperties;

namespace DaldaVo.Library.Adapters;

/// <summary>
/// Holds the state for one conversion. Because the constructor is private, the only way to use it
/// is through GetModel, which gives every conversion a fresh instance.
/// </summary>
public class DataModelToModelAdapter
{
    /// <summary>
    /// Public entry point. It throws ArgumentNullException for a null data model. It also throws
    /// when a load case names an unknown load group or a combination names an unknown load case. A
    /// duplicate load group name throws as well.
    /// </summary>
    public static DaldaVoModel GetModel(DaldaVoDataModel dataModel)
    {
        // A new adapter per call keeps LoadGroupMapping and Model from leaking between
        // conversions.
        var adapter = new DataModelToModelAdapter(dataModel);
        return adapter.BuildModel();
    }

    /// <summary>
    /// Maps each input load group name to the converted group. SetLoadGroups fills it and
    /// GetLoadCase reads it. Lookups use the default string comparer, so names must match exactly,
    /// including letter case. This adapter places groups into the model only through the load cases
    /// that reference them.
    /// </summary>
    private readonly Dictionary<string, LoadGroup> LoadGroupMapping = [];

    /// <summary>
    /// Takes the input and creates an empty target model whose design code is already fixed, before
    /// any other section is converted.
    /// </summary>
    private DataModelToModelAdapter(DaldaVoDataModel dataModel)
    {
        // DataModel must be assigned before the next line runs, because GetDesignCode reads it.
        DataModel = dataModel ?? throw new ArgumentNullException(nameof(dataModel));
        // The design code is passed to the DaldaVoModel constructor. The defaults of the model's
        // settings may therefore depend on it.
        Model = new DaldaVoModel(GetDesignCode());
    }

    /// <summary>
    /// The model under construction. Every Set method writes into it, and BuildModel returns it.
    /// </summary>
    private DaldaVoModel Model { get; }
    private DaldaVoDataModel DataModel { get; }

    /// <summary>
    /// Runs every conversion step exactly once. The order matters in two places. Load groups must
    /// exist before load cases so that GetLoadCase can resolve group names. Load cases must be in
    /// Model.LoadCases before any combination is built, because GetLoadCasesAndFactors searches
    /// that list by name.
    /// </summary>
    private DaldaVoModel BuildModel()
    {
        SetSupports();
        // Fills LoadGroupMapping. A load case that references a group by name fails if this has
        // not run yet.
        SetLoadGroups();
        // Must run before all four combination steps below. Otherwise every named load case lookup
        // would throw.
        SetLoadCases();

        // ULS, fire and ALS combinations share GetLoadCombination. SLS combinations use
        // GetSLSLoadCombination, which also copies the deflection, crack width and stress check
        // settings.
        SetULSLoadCombinations();
        SetSLSLoadCombinations();
        SetFireLoadCombinations();
        SetALSLoadCombinations();

        // The settings steps below depend on no other section, so they can run in any order after
        // the model exists.
        SetFireSettings();
        SetColumnProperties();
        SetDesignSettings();
        SetBucklingSettings();
        SetDocumentationSettings();

        return Model;
    }

    /// <summary>
    /// Copies fire exposure and fire calculation options onto the model's existing FireSettings
    /// object. When the input has no fire section, every default stays in place.
    /// </summary>
    private void SetFireSettings()
    {
        if (DataModel.FireSettings is null)
            return;

        // Each side's exposure flag is copied only when it is given. For example, an input with
        // only TopFireExposed = true changes that one flag and leaves the other three sides at
        // their defaults.
        Model.FireSettings.LeftSideFireExposed = DataModel.FireSettings.LeftSideFireExposed ?? Model.FireSettings.LeftSideFireExposed;
        Model.FireSettings.RightSideFireExposed = DataModel.FireSettings.RightSideFireExposed ?? Model.FireSettings.RightSideFireExposed;
        Model.FireSettings.TopFireExposed = DataModel.FireSettings.TopFireExposed ?? Model.FireSettings.TopFireExposed;
        Model.FireSettings.BottomFireExposed = DataModel.FireSettings.BottomFireExposed ?? Model.FireSettings.BottomFireExposed;
        Model.FireSettings.FireTime = DataModel.FireSettings.FireTime ?? Model.FireSettings.FireTime;
        // A switch statement with no default branch. A null or unlisted fire type therefore leaves
        // the current FireType untouched.
        switch (DataModel.FireSettings.FireType)
        {
            case DaldaVo.DataModels.Settings.FireType.StandardFire:
                Model.FireSettings.FireType = DaldaVo.Library.Models.Enums.FireType.StandardFire;
                break;
            case DaldaVo.DataModels.Settings.FireType.ExternalFire:
                Model.FireSettings.FireType = DaldaVo.Library.Models.Enums.FireType.ExternalFire;
                break;
        }

        // The input's FireTemperature is stored as the model's SteelFireTemperature.
        Model.FireSettings.SteelFireTemperature = DataModel.FireSettings.FireTemperature ?? Model.FireSettings.SteelFireTemperature;

        // Chooses whether the steel fire check is driven by a temperature or by a fire time. As
        // above, a null or unknown method keeps the default.
        switch (DataModel.FireSettings.FireCalculationMethod)
        {
            case DaldaVo.DataModels.Settings.SteelFireCalculationMethod.FireTemperature:
                Model.FireSettings.SteelFireCalculationMethod = Library.Models.Enums.SteelFireCalculationMethod.FireTemperature;
                break;
            case DaldaVo.DataModels.Settings.SteelFireCalculationMethod.FireTime:
                Model.FireSettings.SteelFireCalculationMethod = Library.Models.Enums.SteelFireCalculationMethod.FireTime;
                break;
        }
    }

    /// <summary>
    /// Converts each input group and records it under its name. A null list adds nothing.
    /// Dictionary.Add throws on a duplicate name, so two groups with the same name stop the
    /// conversion.
    /// </summary>
    private void SetLoadGroups()
    {
        if (DataModel.LoadGroups is null)
            return;

        foreach (var loadGroup in DataModel.LoadGroups)
        {
            LoadGroupMapping.Add(loadGroup.Name, GetLoadGroup(loadGroup));
        }
    }

    /// <summary>
    /// Builds one calculation-model load group from an input group. It starts from the group's
    /// defaults and overrides only the fields that are given.
    /// </summary>
    private LoadGroup GetLoadGroup(DaldaVo.DataModels.LoadGroups.LoadGroup loadGroup)
    {
        var newLoadGroup = new LoadGroup();

        // The three custom psi combination factors are copied one by one. Any of them that is null
        // keeps the group's default.
        newLoadGroup.CustomPsi0 = loadGroup.CustomPsi0 ?? newLoadGroup.CustomPsi0;
        newLoadGroup.CustomPsi1 = loadGroup.CustomPsi1 ?? newLoadGroup.CustomPsi1;
        newLoadGroup.CustomPsi2 = loadGroup.CustomPsi2 ?? newLoadGroup.CustomPsi2;
        // An unrecognized or missing group type keeps the LoadGroup default.
        newLoadGroup.Type = loadGroup.Type switch
        {
            DaldaVo.DataModels.LoadGroups.LoadGroupType.PermanentLoad => Library.Models.Enums.LoadGroupType.PermanentLoad,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.DeadLoadVariable => Library.Models.Enums.LoadGroupType.DeadLoadVariable,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.SnowLoad => Library.Models.Enums.LoadGroupType.SnowLoad,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.WindLoad => Library.Models.Enums.LoadGroupType.WindLoad,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryA => Library.Models.Enums.LoadGroupType.LiveLoadCategoryA,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryB => Library.Models.Enums.LoadGroupType.LiveLoadCategoryB,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryC => Library.Models.Enums.LoadGroupType.LiveLoadCategoryC,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryD => Library.Models.Enums.LoadGroupType.LiveLoadCategoryD,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryE => Library.Models.Enums.LoadGroupType.LiveLoadCategoryE,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryF => Library.Models.Enums.LoadGroupType.LiveLoadCategoryF,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryG => Library.Models.Enums.LoadGroupType.LiveLoadCategoryG,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryH => Library.Models.Enums.LoadGroupType.LiveLoadCategoryH,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.VariableLoad => Library.Models.Enums.LoadGroupType.VariableLoad,
            DaldaVo.DataModels.LoadGroups.LoadGroupType.AccidentalLoad => Library.Models.Enums.LoadGroupType.AccidentalLoad,
            _ => newLoadGroup.Type
        };
        // Uses the same duration mapping as GetLoadDuration. A null or unlisted duration keeps the
        // group's current CustomLoadDuration.
        newLoadGroup.CustomLoadDuration = loadGroup.CustomLoadDuration switch
        {
            DaldaVo.DataModels.LoadGroups.LoadDuration.Permanent => Library.Models.Enums.LoadDuration.Permanent,
            DaldaVo.DataModels.LoadGroups.LoadDuration.LongTerm => Library.Models.Enums.LoadDuration.LongTerm,
            DaldaVo.DataModels.LoadGroups.LoadDuration.MediumTerm => Library.Models.Enums.LoadDuration.MediumTerm,
            DaldaVo.DataModels.LoadGroups.LoadDuration.ShortTerm => Library.Models.Enums.LoadDuration.ShortTerm,
            DaldaVo.DataModels.LoadGroups.LoadDuration.Instantaneous => Library.Models.Enums.LoadDuration.Instantaneous,
            _ => newLoadGroup.CustomLoadDuration
        };

        return newLoadGroup;
    }

    /// <summary>
    /// Converts load cases in input order and appends them to Model.LoadCases. Combination lookups
    /// later search this list in that order.
    /// </summary>
    private void SetLoadCases()
    {
        if (DataModel.LoadCases is null)
            return;

        foreach (var dtoLoadCase in DataModel.LoadCases)
        {
            Model.LoadCases.Add(GetLoadCase(dtoLoadCase));
        }
    }

    /// <summary>
    /// Builds one load case. It sets the name and the self-weight flag, resolves the group
    /// reference, and then converts the three kinds of loads. A null load list is skipped, and an
    /// empty one adds nothing.
    /// </summary>
    private LoadCase GetLoadCase(DaldaVo.DataModels.LoadCase loadCase)
    {
        var newLoadCase = new LoadCase();

        newLoadCase.Name = loadCase.Name ?? newLoadCase.Name;
        newLoadCase.IncludeSelfWeight = loadCase.IncludeSelfWeight ?? newLoadCase.IncludeSelfWeight;
        // A missing group reference leaves the case's default group. A name that is not in
        // LoadGroupMapping throws instead of being ignored. For example, a case referencing "Snow"
        // fails when the only group is named "snow", because the lookup is case-sensitive.
        if (loadCase.LoadGroup is not null)
            newLoadCase.LoadGroup = LoadGroupMapping.GetValueOrDefault(loadCase.LoadGroup) ?? throw new Exception($"No load group named {loadCase.LoadGroup} found");

        if (loadCase.PointLoads is not null)
        {
            foreach (var dtoLoad in loadCase.PointLoads)
            {
                newLoadCase.PointLoads.Add(GetPointLoad(dtoLoad));
            }
        }

        if (loadCase.DistributedLoads is not null)
        {
            foreach (var distributedLoad in loadCase.DistributedLoads)
            {
                newLoadCase.DistributedLoads.Add(GetDistributedLoad(distributedLoad));
            }
        }

        // Input axial point loads become the model's NormalPointLoads.
        if (loadCase.AxialPointLoads is not null)
        {
            foreach (var axialPointLoad in loadCase.AxialPointLoads)
            {
                newLoadCase.NormalPointLoads.Add(GetAxialPointLoad(axialPointLoad));
            }
        }

        return newLoadCase;
    }

    /// <summary>
    /// Converts a point load and maps the local Y/Z axes to weak and strong axes.
    /// </summary>
    private Library.Models.Loads.PointLoad GetPointLoad(DaldaVo.DataModels.Loads.PointLoad pointLoad)
    {
        var newLoad = new Library.Models.Loads.PointLoad();

        newLoad.Location = pointLoad.Location ?? newLoad.Location;
        // Forces along Z act on the strong axis, and forces along Y act on the weak axis.
        newLoad.StrongAxisLoad = pointLoad.LoadZ ?? newLoad.StrongAxisLoad;
        newLoad.WeakAxisLoad = pointLoad.LoadY ?? newLoad.WeakAxisLoad;
        // Moments are mapped the other way round from forces. A moment about Z becomes the
        // weak-axis moment, and a moment about Y becomes the strong-axis moment.
        newLoad.WeakAxisMoment = pointLoad.MomentZ ?? newLoad.WeakAxisMoment;
        newLoad.StrongAxisMoment = pointLoad.MomentY ?? newLoad.StrongAxisMoment;
        newLoad.Comment = pointLoad.Comment ?? newLoad.Comment;

        return newLoad;
    }

    /// <summary>
    /// Converts a distributed load. It may vary linearly from a start value to an end value over a
    /// start-to-end location range, and it may carry an axial component with eccentricities.
    /// </summary>
    private Library.Models.Loads.DistributedLoad GetDistributedLoad(DaldaVo.DataModels.Loads.DistributedLoad distributedLoad)
    {
        var newLoad = new Library.Models.Loads.DistributedLoad();

        // Writes into the Location object that the new load already holds, rather than replacing
        // it. Either end can therefore keep its default on its own.
        newLoad.Location.Start = distributedLoad.StartLocation ?? newLoad.Location.Start;
        newLoad.Location.End = distributedLoad.EndLocation ?? newLoad.Location.End;
        // The axial part of the input becomes the model's distributed normal load, and its
        // eccentricities are copied separately for each axis.
        newLoad.DistributedNormalLoad = distributedLoad.AxialLoad ?? newLoad.DistributedNormalLoad;
        newLoad.NormalloadStrongAxisEccentricity = distributedLoad.AxialLoadStrongAxisEccentricity ?? newLoad.NormalloadStrongAxisEccentricity;
        newLoad.NormalloadWeakAxisEccentricity = distributedLoad.AxialLoadWeakAxisEccentricity ?? newLoad.NormalloadWeakAxisEccentricity;
        // Start and end values are set independently. Given only StartLoadY = 2, the weak-axis
        // load starts at 2 and keeps the default end value.
        newLoad.DistributedWeakAxisLoad.Start = distributedLoad.StartLoadY ?? newLoad.DistributedWeakAxisLoad.Start;
        newLoad.DistributedWeakAxisLoad.End = distributedLoad.EndLoadY ?? newLoad.DistributedWeakAxisLoad.End;
        newLoad.DistributedStrongAxisLoad.Start = distributedLoad.StartLoadZ ?? newLoad.DistributedStrongAxisLoad.Start;
        newLoad.DistributedStrongAxisLoad.End = distributedLoad.EndLoadZ ?? newLoad.DistributedStrongAxisLoad.End;
        newLoad.Comment = distributedLoad.Comment ?? newLoad.Comment;

        return newLoad;
    }

    /// <summary>
    /// Converts an axial point load into a normal point load with optional eccentricities.
    /// </summary>
    private Library.Models.Loads.NormalPointLoad GetAxialPointLoad(AxialPointLoad axialPointLoad)
    {
        var newLoad = new Library.Models.Loads.NormalPointLoad();

        newLoad.Location = axialPointLoad.Location ?? newLoad.Location;
        newLoad.NormalLoad = axialPointLoad.Load ?? newLoad.NormalLoad;
        // Eccentricity along Z maps to the strong axis and eccentricity along Y to the weak axis,
        // matching the force mapping in GetPointLoad.
        newLoad.StrongAxisEccentricity = axialPointLoad.EccentricityZ ?? newLoad.StrongAxisEccentricity;
        newLoad.WeakAxisEccentricity = axialPointLoad.EccentricityY ?? newLoad.WeakAxisEccentricity;
        newLoad.Comment = axialPointLoad.Comment ?? newLoad.Comment;

        return newLoad;
    }

    /// <summary>
    /// Converts supports in input order and appends them to Model.Supports. A null list adds
    /// nothing.
    /// </summary>
    private void SetSupports()
    {
        if (DataModel.Supports is null)
            return;

        foreach (var dtoSupport in DataModel.Supports)
        {
            Model.Supports.Add(GetSupport(dtoSupport));
        }
    }

    /// <summary>
    /// Builds one support. It maps the three input displacements and the three rotations to the
    /// model's six restraint slots.
    /// </summary>
    private Support GetSupport(DaldaVo.DataModels.Supports.Support support)
    {
        var newSupport = new Support();

        newSupport.Location = support.Location ?? newSupport.Location;
        // DisplacementX is the elongation restraint. Z is the strong-axis deflection, and Y is the
        // weak-axis deflection.
        newSupport.ElongationSupport = GetSupportCondition(support.DisplacementX) ?? newSupport.ElongationSupport;
        newSupport.StrongAxisDeflectionSupport = GetSupportCondition(support.DisplacementZ) ?? newSupport.StrongAxisDeflectionSupport;
        newSupport.WeakAxisDeflectionSupport = GetSupportCondition(support.DisplacementY) ?? newSupport.WeakAxisDeflectionSupport;
        // RotationX is torsion. RotationY is strong-axis rotation, and RotationZ is weak-axis
        // rotation. Whenever GetSupportCondition returns null, the support's default condition for
        // that slot is kept.
        newSupport.TorsionSupport = GetSupportCondition(support.RotationX) ?? newSupport.TorsionSupport;
        newSupport.StrongAxisRotationSupport = GetSupportCondition(support.RotationY) ?? newSupport.StrongAxisRotationSupport;
        newSupport.WeakAxisRotationSupport = GetSupportCondition(support.RotationZ) ?? newSupport.WeakAxisRotationSupport;
        newSupport.Comment = support.Comment ?? newSupport.Comment;

        return newSupport;
    }

    /// <summary>
    /// Turns an input restraint into a model condition. It returns null when the input is null, so
    /// the caller falls back to the default.
    /// </summary>
    private SupportCondition? GetSupportCondition(DaldaVo.DataModels.Supports.SupportCondition? supportCondition)
    {
        if (supportCondition is null)
            return null;

        // Free and Fixed become plain conditions. Spring becomes a spring condition only when a
        // stiffness is given. A Spring with no stiffness, or any other type, returns null and so
        // keeps the default.
        return supportCondition.Type switch
        {
            DaldaVo.DataModels.Supports.SupportConditionType.Free => new SupportCondition(false),
            DaldaVo.DataModels.Supports.SupportConditionType.Fixed => new SupportCondition(true),
            DaldaVo.DataModels.Supports.SupportConditionType.Spring when supportCondition.SpringStiffness.HasValue => new SpringSupportCondition(supportCondition.SpringStiffness.Value),
            _ => null
        };
    }

    /// <summary>
    /// Every ULS combination goes through GetLoadCombination. A null list leaves the model's ULS
    /// list unchanged.
    /// </summary>
    private void SetULSLoadCombinations()
    {
        if (DataModel.ULSLoadCombinations is null)
            return;

        foreach (var dtoLoadCombination in DataModel.ULSLoadCombinations)
        {
            Model.ULSLoadCombinations.Add(GetLoadCombination(dtoLoadCombination));
        }
    }

    /// <summary>
    /// SLS combinations use their own builder, because SLSLoadCombination carries serviceability
    /// check settings.
    /// </summary>
    private void SetSLSLoadCombinations()
    {
        if (DataModel.SLSLoadCombinations is null)
            return;

        foreach (var dtoLoadCombination in DataModel.SLSLoadCombinations)
        {
            Model.SLSLoadCombinations.Add(GetSLSLoadCombination(dtoLoadCombination));
        }
    }

    /// <summary>
    /// Fire combinations use the same builder as ULS.
    /// </summary>
    private void SetFireLoadCombinations()
    {
        if (DataModel.FireLoadCombinations is null)
            return;

        foreach (var dtoLoadCombination in DataModel.FireLoadCombinations)
        {
            Model.FireLoadCombinations.Add(GetLoadCombination(dtoLoadCombination));
        }
    }

    /// <summary>
    /// Accidental (ALS) combinations also use the generic builder.
    /// </summary>
    private void SetALSLoadCombinations()
    {
        if (DataModel.ALSLoadCombinations is null)
            return;

        foreach (var dtoLoadCombination in DataModel.ALSLoadCombinations)
        {
            Model.ALSLoadCombinations.Add(GetLoadCombination(dtoLoadCombination));
        }
    }

    /// <summary>
    /// Builds a combination from its name, its load case and factor pairs, and its imperfection and
    /// duration options. It requires every referenced load case to be in Model.LoadCases already.
    /// </summary>
    private LoadCombination GetLoadCombination(DaldaVo.DataModels.LoadCombinations.LoadCombination loadCombination)
    {
        var newLoadCombination = new LoadCombination();

        newLoadCombination.Name = loadCombination.Name ?? newLoadCombination.Name;
        // Pairs are added in input order. A null pair list leaves the combination with no pairs
        // added.
        if (loadCombination.LoadCasesAndFactors is not null)
        {
            foreach (var dtoLoadCasesAndFactors in loadCombination.LoadCasesAndFactors)
            {
                newLoadCombination.LoadCasesAndFactors.Add(GetLoadCasesAndFactors(dtoLoadCasesAndFactors));
            }
        }

        // GetImperfectionType and GetLoadDuration return null for a missing or unknown value, so
        // the ?? keeps the combination's default.
        newLoadCombination.Imperfection = GetImperfectionType(loadCombination.Imperfection) ?? newLoadCombination.Imperfection;
        newLoadCombination.LoadDuration = GetLoadDuration(loadCombination.LoadDuration) ?? newLoadCombination.LoadDuration;
        newLoadCombination.ImperfectionFactor = loadCombination.ImperfectionFactor ?? newLoadCombination.ImperfectionFactor;

        return newLoadCombination;
    }

    /// <summary>
    /// Same steps as GetLoadCombination, except for the imperfection factor. It additionally copies
    /// the serviceability options: deflection, final deflection, crack width and relative stress
    /// checks, with their limits.
    /// </summary>
    private SLSLoadCombination GetSLSLoadCombination(DaldaVo.DataModels.LoadCombinations.LoadCombination loadCombination)
    {
        var newLoadCombination = new SLSLoadCombination();

        newLoadCombination.Name = loadCombination.Name ?? newLoadCombination.Name;
        if (loadCombination.LoadCasesAndFactors is not null)
        {
            foreach (var dtoLoadCasesAndFactors in loadCombination.LoadCasesAndFactors)
            {
                newLoadCombination.LoadCasesAndFactors.Add(GetLoadCasesAndFactors(dtoLoadCasesAndFactors));
            }
        }

        newLoadCombination.Imperfection = GetImperfectionType(loadCombination.Imperfection) ?? newLoadCombination.Imperfection;
        newLoadCombination.LoadDuration = GetLoadDuration(loadCombination.LoadDuration) ?? newLoadCombination.LoadDuration;
        // Each check flag and limit is copied only when it is given. For example, DeflectionCheck
        // = true with no DeflectionLimit turns the check on with the default limit.
        newLoadCombination.DeflectionCheck = loadCombination.DeflectionCheck ?? newLoadCombination.DeflectionCheck;
        newLoadCombination.DeflectionLimit = loadCombination.DeflectionLimit ?? newLoadCombination.DeflectionLimit;
        newLoadCombination.FinalDeflectionCheck = loadCombination.FinalDeflectionCheck ?? newLoadCombination.FinalDeflectionCheck;
        newLoadCombination.CrackWidthCheck = loadCombination.CrackWidthCheck ?? newLoadCombination.CrackWidthCheck;
        newLoadCombination.CrackWidthLimit = loadCombination.CrackWidthLimit ?? newLoadCombination.CrackWidthLimit;
        newLoadCombination.RelativeStressCheck = loadCombination.RelativeStressCheck ?? newLoadCombination.RelativeStressCheck;
        newLoadCombination.CrackWidthLimit = loadCombination.CrackWidthLimit ?? newLoadCombination.CrackWidthLimit;
        newLoadCombination.RelativeStressLimit = loadCombination.RelativeStressLimit ?? newLoadCombination.RelativeStressLimit;

        return newLoadCombination;
    }

    /// <summary>
    /// Resolves a load case by name and pairs it with a factor.
    /// </summary>
    private LoadCaseAndFactor GetLoadCasesAndFactors(DaldaVo.DataModels.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor)
    {
        // Uses ordinal, case-sensitive equality. If several cases share a name, the first one
        // added wins. An unknown name throws with the missing name in the message.
        var loadCase = Model.LoadCases.FirstOrDefault(item => item.Name == loadCaseAndFactor.LoadCase) ?? throw new Exception($"No load case named {loadCaseAndFactor.LoadCase} found");
        // An omitted factor defaults to 1. A pair given only as { LoadCase: "Dead" } therefore
        // uses that case unscaled.
        var factor = loadCaseAndFactor.Factor ?? 1;
        return new LoadCaseAndFactor(loadCase, factor);
    }

    /// <summary>
    /// Maps the input duration enum to the model enum. It returns null for null or unlisted values
    /// so callers can keep their defaults.
    /// </summary>
    private LoadDuration? GetLoadDuration(DaldaVo.DataModels.LoadGroups.LoadDuration? loadDuration) => loadDuration switch
    {
        DaldaVo.DataModels.LoadGroups.LoadDuration.Permanent => new LoadDuration?(LoadDuration.Permanent),
        DaldaVo.DataModels.LoadGroups.LoadDuration.LongTerm => new LoadDuration?(LoadDuration.LongTerm),
        DaldaVo.DataModels.LoadGroups.LoadDuration.MediumTerm => new LoadDuration?(LoadDuration.MediumTerm),
        DaldaVo.DataModels.LoadGroups.LoadDuration.ShortTerm => new LoadDuration?(LoadDuration.ShortTerm),
        DaldaVo.DataModels.LoadGroups.LoadDuration.Instantaneous => new LoadDuration?(LoadDuration.Instantaneous),
        _ => null
    };

    /// <summary>
    /// Maps the imperfection direction (strong axis, weak axis or none). Null or unlisted values
    /// give null.
    /// </summary>
    private ImperfectionType? GetImperfectionType(DaldaVo.DataModels.LoadCombinations.ImperfectionType? imperfectionType) => imperfectionType switch
    {
        DaldaVo.DataModels.LoadCombinations.ImperfectionType.StrongAxis => new ImperfectionType?(ImperfectionType.StrongAxis),
        DaldaVo.DataModels.LoadCombinations.ImperfectionType.WeakAxis => new ImperfectionType?(ImperfectionType.WeakAxis),
        DaldaVo.DataModels.LoadCombinations.ImperfectionType.None => new ImperfectionType?(ImperfectionType.None),
        _ => null
    };

    /// <summary>
    /// Selects exactly one cross-section builder from the input's column type. An unlisted type, or
    /// no column properties, leaves Model.ColumnProperties as the model created it.
    /// </summary>
    private void SetColumnProperties()
    {
        if (DataModel.ColumnProperties is null)
            return;

        // The column type chooses which sub-object is read. If that sub-object is null, the chosen
        // builder returns without changing the model, even if a different sub-object is filled.
        switch (DataModel.ColumnProperties.ColumnType)
        {
            case ColumnType.SteelColumn:
                SetSteelColumnProperties();
                break;
            case ColumnType.TimberColumn:
                SetTimberColumnProperties();
                break;
            case ColumnType.RectangularConcreteColumn:
                SetRectangularConcreteColumnProperties();
                break;
            case ColumnType.RoundConcreteColumn:
                SetRoundConcreteColumnProperties();
                break;
            case ColumnType.ConcreteWall:
                SetConcreteWallProperties();
                break;
            case ColumnType.ConcreteBeam:
                SetRectangularConcreteBeamProperties();
                break;
        }
    }

    /// <summary>
    /// Builds steel properties from a section name and a steel grade, then replaces the model's
    /// column properties with them.
    /// </summary>
    private void SetSteelColumnProperties()
    {
        if (DataModel.ColumnProperties is null || DataModel.ColumnProperties.SteelColumnProperties is null)
            return;

        var steelColumnProperties = new SteelColumnProperties();
        steelColumnProperties.SectionName = DataModel.ColumnProperties.SteelColumnProperties.SectionName ?? steelColumnProperties.SectionName;
        // A grade that is missing or not recognized keeps the new object's default grade.
        steelColumnProperties.SteelGrade = GetSteelGrade(DataModel.ColumnProperties.SteelColumnProperties.SteelGrade) ?? steelColumnProperties.SteelGrade;
        Model.ColumnProperties = steelColumnProperties;
    }

    /// <summary>
    /// Resolves a steel grade by name. It returns null when the input is null or the name matches
    /// nothing.
    /// </summary>
    private SteelGrade? GetSteelGrade(SteelMaterial? steel)
    {
        if (steel is null)
            return null;

        // The name "custom", in any letter case, builds a grade from the input's yield stress and
        // Young's modulus. Each of these falls back to the custom grade's default when it is null.
        if (string.Equals(steel.Name, "custom", StringComparison.OrdinalIgnoreCase))
        {
            var customSteel = new CustomSteelGrade();
            customSteel.YieldStress = steel.YieldStress ?? customSteel.YieldStress;
            customSteel.YoungsModulus = steel.YoungsModulus ?? customSteel.YoungsModulus;
            return customSteel;
        }

        // Every other name is matched case-insensitively against the standard grade list. The
        // catalogue object is returned as found, and the input's numeric values are ignored.
        var standardSteel = StandardSteelGrade.GetAll().FirstOrDefault(item => string.Equals(item.Name, steel.Name, StringComparison.OrdinalIgnoreCase));
        return standardSteel;
    }

    /// <summary>
    /// Builds timber properties from a section name and a timber grade, then assigns them to the
    /// model.
    /// </summary>
    private void SetTimberColumnProperties()
    {
        if (DataModel.ColumnProperties is null || DataModel.ColumnProperties.TimberColumnProperties is null)
            return;

        var timberColumnProperties = new TimberColumnProperties();
        timberColumnProperties.SectionName = DataModel.ColumnProperties.TimberColumnProperties.SectionName ?? timberColumnProperties.SectionName;
        timberColumnProperties.TimberGrade = GetTimberGrade(DataModel.ColumnProperties.TimberColumnProperties.TimberGrade) ?? timberColumnProperties.TimberGrade;
        Model.ColumnProperties = timberColumnProperties;
    }

    /// <summary>
    /// Resolves a timber grade. It follows the same custom-or-catalogue rule as GetSteelGrade, and
    /// returns null when nothing matches.
    /// </summary>
    private TimberGrade? GetTimberGrade(TimberMaterial? timberMaterial)
    {
        if (timberMaterial is null)
            return null;

        // A custom timber grade copies each characteristic strength, stiffness and density value
        // separately. This includes the LVL-specific edge and flat strengths. Null values keep the
        // custom grade's defaults.
        if (string.Equals(timberMaterial.Name, "custom", StringComparison.OrdinalIgnoreCase))
        {
            var customTimberGrade = new CustomTimberGrade();
            customTimberGrade.CharacteristicShearModulus = timberMaterial.CharacteristicShearModulus ?? customTimberGrade.CharacteristicShearModulus;
            customTimberGrade.CharacteristicBendingStrength = timberMaterial.CharacteristicBendingStrength ?? customTimberGrade.CharacteristicBendingStrength;
            customTimberGrade.CharacteristicEdgeBendingStrengthLVL = timberMaterial.CharacteristicEdgeBendingStrengthLVL ?? customTimberGrade.CharacteristicEdgeBendingStrengthLVL;
            customTimberGrade.CharacteristicFlatBendingStrengthLVL = timberMaterial.CharacteristicFlatBendingStrengthLVL ?? customTimberGrade.CharacteristicFlatBendingStrengthLVL;
            customTimberGrade.CharacteristicShearStrength = timberMaterial.CharacteristicShearStrength ?? customTimberGrade.CharacteristicShearStrength;
            customTimberGrade.CharacteristicEdgeShearStrengthLVL = timberMaterial.CharacteristicEdgeShearStrengthLVL ?? customTimberGrade.CharacteristicEdgeShearStrengthLVL;
            customTimberGrade.CharacteristicFlatShearStrengthLVL = timberMaterial.CharacteristicFlatShearStrengthLVL ?? customTimberGrade.CharacteristicFlatShearStrengthLVL;
            customTimberGrade.CharacteristicYoungsModulus = timberMaterial.CharacteristicYoungsModulus ?? customTimberGrade.CharacteristicYoungsModulus;
            customTimberGrade.CharacteristicDensity = timberMaterial.CharacteristicDensity ?? customTimberGrade.CharacteristicDensity;
            customTimberGrade.MeanDensity = timberMaterial.MeanDensity ?? customTimberGrade.MeanDensity;
            customTimberGrade.CharacteristicTensileStrength = timberMaterial.CharacteristicTensileStrength ?? customTimberGrade.CharacteristicTensileStrength;
            customTimberGrade.CharacteristicCompressionStrength = timberMaterial.CharacteristicCompressionStrength ?? customTimberGrade.CharacteristicCompressionStrength;
            customTimberGrade.YoungsModulus = timberMaterial.YoungsModulus ?? customTimberGrade.YoungsModulus;
            customTimberGrade.ShearModulus = timberMaterial.ShearModulus ?? customTimberGrade.ShearModulus;
            // The timber type chooses between solid timber, glulam and LVL rules elsewhere in the
            // model. A null or unlisted type keeps the default.
            customTimberGrade.Type = timberMaterial.Type switch
            {
                DaldaVo.DataModels.Timber.TimberType.SolidTimber => DaldaVo.Library.Models.Enums.TimberType.SolidTimber,
                DaldaVo.DataModels.Timber.TimberType.Glulam => DaldaVo.Library.Models.Enums.TimberType.Glulam,
                DaldaVo.DataModels.Timber.TimberType.LVL => DaldaVo.Library.Models.Enums.TimberType.LVL,
                _ => customTimberGrade.Type
            };

            return customTimberGrade;
        }

        // A standard timber grade is looked up case-insensitively, so "gl30c" and "GL30c" find the
        // same entry if one exists.
        var standardTimberGrade = StandardTimberGrade.GetAll().FirstOrDefault(item => string.Equals(item.Name, timberMaterial.Name, StringComparison.OrdinalIgnoreCase));
        return standardTimberGrade;
    }

    /// <summary>
    /// Builds a rectangular concrete column. It covers the outer size, cover, corner, top/bottom
    /// and side bar diameters and counts, stirrups, and the two materials.
    /// </summary>
    private void SetRectangularConcreteColumnProperties()
    {
        if (DataModel.ColumnProperties is null || DataModel.ColumnProperties.RectangularConcreteColumnProperties is null)
            return;

        var concreteColumnProps = new RectangularConcreteColumnProperties();

        concreteColumnProps.Depth = DataModel.ColumnProperties.RectangularConcreteColumnProperties.Depth ?? concreteColumnProps.Depth;
        concreteColumnProps.Width = DataModel.ColumnProperties.RectangularConcreteColumnProperties.Width ?? concreteColumnProps.Width;
        concreteColumnProps.Cover = DataModel.ColumnProperties.RectangularConcreteColumnProperties.Cover ?? concreteColumnProps.Cover;
        concreteColumnProps.CornerRebarDiameter = DataModel.ColumnProperties.RectangularConcreteColumnProperties.CornerRebarDiameter ?? concreteColumnProps.CornerRebarDiameter;
        concreteColumnProps.TopAndBottomRebarDiameter = DataModel.ColumnProperties.RectangularConcreteColumnProperties.TopAndBottomRebarDiameter ?? concreteColumnProps.TopAndBottomRebarDiameter;
        concreteColumnProps.SideRebarDiameter = DataModel.ColumnProperties.RectangularConcreteColumnProperties.SideRebarDiameter ?? concreteColumnProps.SideRebarDiameter;
        concreteColumnProps.NumberOfSideRebars = DataModel.ColumnProperties.RectangularConcreteColumnProperties.NumberOfSideRebars ?? concreteColumnProps.NumberOfSideRebars;
        concreteColumnProps.NumberOfTopAndBottomRebars = DataModel.ColumnProperties.RectangularConcreteColumnProperties.NumberOfTopAndBottomRebars ?? concreteColumnProps.NumberOfTopAndBottomRebars;
        // Unlike the neighbouring fields, the result of GetStirrups is assigned directly. It is
        // null when the input has no stirrups section.
        concreteColumnProps.Stirrups = GetStirrups(DataModel.ColumnProperties.RectangularConcreteColumnProperties.Stirrups);
        concreteColumnProps.LongitudinalReinforcement = GetReinforcementMaterial(DataModel.ColumnProperties.RectangularConcreteColumnProperties.LongitudinalReinforcement) ?? concreteColumnProps.LongitudinalReinforcement;
        concreteColumnProps.ConcreteStrengthClass = GetConcreteStrengthClass(DataModel.ColumnProperties.RectangularConcreteColumnProperties.Concrete) ?? concreteColumnProps.ConcreteStrengthClass;

        Model.ColumnProperties = concreteColumnProps;
    }

    /// <summary>
    /// Builds a rectangular concrete beam. Its top and bottom reinforcement are given as lists of
    /// bar layers instead of counts, and it has separate top, bottom and side covers.
    /// </summary>
    private void SetRectangularConcreteBeamProperties()
    {
        if (DataModel.ColumnProperties is null || DataModel.ColumnProperties.ConcreteBeamProperties is null)
            return;

        var concreteBeamProperties = new RectangularConcreteBeamProperties();

        concreteBeamProperties.Depth = DataModel.ColumnProperties.ConcreteBeamProperties.Depth ?? concreteBeamProperties.Depth;
        concreteBeamProperties.Width = DataModel.ColumnProperties.ConcreteBeamProperties.Width ?? concreteBeamProperties.Width;
        concreteBeamProperties.CoverTop = DataModel.ColumnProperties.ConcreteBeamProperties.CoverTop ?? concreteBeamProperties.CoverTop;
        concreteBeamProperties.CoverBottom = DataModel.ColumnProperties.ConcreteBeamProperties.CoverBottom ?? concreteBeamProperties.CoverBottom;
        concreteBeamProperties.CoverSides = DataModel.ColumnProperties.ConcreteBeamProperties.CoverSides ?? concreteBeamProperties.CoverSides;
        concreteBeamProperties.Stirrups = GetStirrups(DataModel.ColumnProperties.ConcreteBeamProperties.Stirrups);
        concreteBeamProperties.LongitudinalReinforcement = GetReinforcementMaterial(DataModel.ColumnProperties.ConcreteBeamProperties.LongitudinalReinforcement) ?? concreteBeamProperties.LongitudinalReinforcement;
        concreteBeamProperties.ConcreteStrengthClass = GetConcreteStrengthClass(DataModel.ColumnProperties.ConcreteBeamProperties.Concrete) ?? concreteBeamProperties.ConcreteStrengthClass;
        // The four-legged stirrup flag is copied only when it is given.
        concreteBeamProperties.FourLeggedStirrups = DataModel.ColumnProperties.ConcreteBeamProperties.FourLeggedStirrups ?? concreteBeamProperties.FourLeggedStirrups;
        // A null layer list keeps the default layers. An empty list replaces them with an empty
        // collection.
        concreteBeamProperties.TopRebars = GetRebarLayers(DataModel.ColumnProperties.ConcreteBeamProperties.TopRebarLayers) ?? concreteBeamProperties.TopRebars;
        concreteBeamProperties.BottomRebars = GetRebarLayers(DataModel.ColumnProperties.ConcreteBeamProperties.BottomRebarLayers) ?? concreteBeamProperties.BottomRebars;

        Model.ColumnProperties = concreteBeamProperties;
    }

    /// <summary>
    /// Converts bar layers in input order into a change-notifying collection. It returns null only
    /// when the input itself is null.
    /// </summary>
    private PropertyChangedCollection<Library.Models.Materials.Concrete.RebarLayer>? GetRebarLayers(IEnumerable<DaldaVo.DataModels.Concrete.RebarLayer>? rebarLayers)
    {
        if (rebarLayers is null)
            return null;

        // Each layer starts from RebarLayer defaults, so a layer given only as { NumberOfRebars: 4
        // } keeps the default diameter, spacing mode and edge distance.
        var newRebarLayers = new List<Library.Models.Materials.Concrete.RebarLayer>();
        foreach (var rebarLayer in rebarLayers)
        {
            var newRebarLayer = new Library.Models.Materials.Concrete.RebarLayer();
            newRebarLayer.NumberOfRebars = rebarLayer.NumberOfRebars ?? newRebarLayer.NumberOfRebars;
            newRebarLayer.Diameter = rebarLayer.Diameter ?? newRebarLayer.Diameter;
            newRebarLayer.AutoSpacing = rebarLayer.AutoSpacing ?? newRebarLayer.AutoSpacing;
            newRebarLayer.DistanceFromEdge = rebarLayer.DistanceFromEdge ?? newRebarLayer.DistanceFromEdge;
            newRebarLayers.Add(newRebarLayer);
        }

        return new PropertyChangedCollection<Library.Models.Materials.Concrete.RebarLayer>(newRebarLayers);
    }

    /// <summary>
    /// Converts stirrups: diameter, spacing and steel material. It returns null when the input is
    /// null.
    /// </summary>
    private Library.Models.Materials.Concrete.Stirrups? GetStirrups(DaldaVo.DataModels.Concrete.Stirrups? stirrups)
    {
        if (stirrups is null)
            return null;

        var newStirrups = new Library.Models.Materials.Concrete.Stirrups();

        newStirrups.Diameter = stirrups.Diameter ?? newStirrups.Diameter;
        newStirrups.Spacing = stirrups.Spacing ?? newStirrups.Spacing;
        newStirrups.Material = GetReinforcementMaterial(stirrups.Material) ?? newStirrups.Material;
        return newStirrups;
    }

    /// <summary>
    /// Resolves reinforcement steel, used both for longitudinal bars and for stirrups. It follows
    /// the same custom-or-catalogue rule as the other materials, and returns null when the name
    /// matches nothing.
    /// </summary>
    private Library.Models.Materials.Concrete.Reinforcement? GetReinforcementMaterial(DaldaVo.DataModels.Concrete.ReinforcementMaterial? reinforcementMaterial)
    {
        if (reinforcementMaterial is null)
            return null;

        // A custom reinforcement takes its Young's modulus and yield strength from the input, each
        // falling back to the custom default.
        if (string.Equals(reinforcementMaterial.Name, "custom", StringComparison.OrdinalIgnoreCase))
        {
            var customReinforcement = new CustomReinforcement();
            customReinforcement.YoungsModulus = reinforcementMaterial.YoungsModulus ?? customReinforcement.YoungsModulus;
            customReinforcement.YieldStrength = reinforcementMaterial.YieldStrength ?? customReinforcement.YieldStrength;
            // The ductility type (hot rolled, cold worked or quenched) keeps the default when it
            // is null or unlisted.
            customReinforcement.Type = reinforcementMaterial.Type switch
            {
                DaldaVo.DataModels.Concrete.ReinforcementType.HotRolled => Library.Models.Enums.ReinforcementType.HotRolled,
                DaldaVo.DataModels.Concrete.ReinforcementType.ColdWorked => Library.Models.Enums.ReinforcementType.ColdWorked,
                DaldaVo.DataModels.Concrete.ReinforcementType.Quenched => Library.Models.Enums.ReinforcementType.Quenched,
                _ => customReinforcement.Type
            };

            return customReinforcement;
        }

        // A standard reinforcement is returned as the catalogue holds it. The input's numeric
        // values are ignored.
        var newReinforcement = StandardReinforcement.GetAll().FirstOrDefault(item => string.Equals(item.Name, reinforcementMaterial.Name, StringComparison.OrdinalIgnoreCase));
        return newReinforcement;
    }

    /// <summary>
    /// Resolves a concrete strength class. Custom classes take all their values from the input.
    /// Standard classes are created from a matched name, and the aggregate size can be overridden.
    /// </summary>
    private ConcreteStrengthClass? GetConcreteStrengthClass(ConcreteMaterial? concreteMaterial)
    {
        if (concreteMaterial is null)
            return null;

        if (string.Equals(concreteMaterial.Name, "custom", StringComparison.OrdinalIgnoreCase))
        {
            var customConcreteClass = new CustomConcreteStrengthClass();
            customConcreteClass.CompressiveStrength = concreteMaterial.CompressiveStrength ?? customConcreteClass.CompressiveStrength;
            customConcreteClass.AggregateSize = concreteMaterial.AggregateSize ?? customConcreteClass.AggregateSize;
            // Cement class and aggregate type each keep the custom class's default when they are
            // null or unlisted.
            customConcreteClass.CementClass = concreteMaterial.CementClass switch
            {
                DaldaVo.DataModels.Concrete.CementClass.ClassS => Library.Models.Enums.CementClass.ClassS,
                DaldaVo.DataModels.Concrete.CementClass.ClassN => Library.Models.Enums.CementClass.ClassN,
                DaldaVo.DataModels.Concrete.CementClass.ClassR => Library.Models.Enums.CementClass.ClassR,
                _ => customConcreteClass.CementClass
            };
            customConcreteClass.AggregateType = concreteMaterial.AggregateType switch
            {
                DaldaVo.DataModels.Concrete.ConcreteAggregate.Siliceous => Library.Models.Enums.ConcreteAggregate.Siliceous,
                DaldaVo.DataModels.Concrete.ConcreteAggregate.Calcareous => Library.Models.Enums.ConcreteAggregate.Calcareous,
                _ => customConcreteClass.AggregateType
            };

            return customConcreteClass;
        }

        // Standard classes are known only by name strings. The match is case-insensitive, and a
        // name that is not in the list returns null.
        var standardConcreteClassName = StandardConcreteStrengthClass.StanddardConcreteStrengthClasses.FirstOrDefault(item => string.Equals(item, concreteMaterial.Name, StringComparison.OrdinalIgnoreCase));
        if (standardConcreteClassName is null)
            return null;

        // The class is created from the list's own spelling of the name, not from the input's. For
        // example, an input of "c30/37" uses the listed "C30/37" if that entry exists.
        var standardConcreteClass = new StandardConcreteStrengthClass(standardConcreteClassName);
        // Aggregate size is the one input value that also applies to a standard class.
        standardConcreteClass.AggregateSize = concreteMaterial.AggregateSize ?? standardConcreteClass.AggregateSize;

        return standardConcreteClass;
    }

    /// <summary>
    /// Builds a round concrete column, defined by its diameter, cover, a single bar diameter and
    /// count, stirrups, and materials.
    /// </summary>
    private void SetRoundConcreteColumnProperties()
    {
        if (DataModel.ColumnProperties is null || DataModel.ColumnProperties.RoundConcreteColumnProperties is null)
            return;

        var columnProperties = new RoundConcreteColumnProperties();

        columnProperties.Diameter = DataModel.ColumnProperties.RoundConcreteColumnProperties.Diameter ?? columnProperties.Diameter;
        columnProperties.Cover = DataModel.ColumnProperties.RoundConcreteColumnProperties.Cover ?? columnProperties.Cover;
        columnProperties.RebarDiameter = DataModel.ColumnProperties.RoundConcreteColumnProperties.RebarDiameter ?? columnProperties.RebarDiameter;
        columnProperties.NumberRebars = DataModel.ColumnProperties.RoundConcreteColumnProperties.NumberRebars ?? columnProperties.NumberRebars;
        columnProperties.Stirrups = GetStirrups(DataModel.ColumnProperties.RoundConcreteColumnProperties.Stirrups);
        columnProperties.LongitudinalReinforcement = GetReinforcementMaterial(DataModel.ColumnProperties.RoundConcreteColumnProperties.LongitudinalReinforcement) ?? columnProperties.LongitudinalReinforcement;
        columnProperties.ConcreteStrengthClass = GetConcreteStrengthClass(DataModel.ColumnProperties.RoundConcreteColumnProperties.Concrete) ?? columnProperties.ConcreteStrengthClass;

        Model.ColumnProperties = columnProperties;
    }

    /// <summary>
    /// Builds a concrete wall, defined by thickness, cover, materials and up to two rebar nets.
    /// </summary>
    private void SetConcreteWallProperties()
    {
        if (DataModel.ColumnProperties is null || DataModel.ColumnProperties.ConcreteWallProperties is null)
            return;

        var columnProperties = new ConcreteWallProperties();

        columnProperties.Thickness = DataModel.ColumnProperties.ConcreteWallProperties.Thickness ?? columnProperties.Thickness;
        columnProperties.Cover = DataModel.ColumnProperties.ConcreteWallProperties.Cover ?? columnProperties.Cover;
        columnProperties.LongitudinalReinforcement = GetReinforcementMaterial(DataModel.ColumnProperties.ConcreteWallProperties.LongitudinalReinforcement) ?? columnProperties.LongitudinalReinforcement;
        columnProperties.ConcreteStrengthClass = GetConcreteStrengthClass(DataModel.ColumnProperties.ConcreteWallProperties.Concrete) ?? columnProperties.ConcreteStrengthClass;
        // The primary net falls back to the default when it is missing. The secondary net takes
        // GetRebarNet's result directly, which is null when the input has no secondary net.
        columnProperties.PrimaryRebarNet = GetRebarNet(DataModel.ColumnProperties.ConcreteWallProperties.PrimaryRebarNet) ?? columnProperties.PrimaryRebarNet;
        columnProperties.SecondaryRebarNet = GetRebarNet(DataModel.ColumnProperties.ConcreteWallProperties.SecondaryRebarNet);

        Model.ColumnProperties = columnProperties;
    }

    /// <summary>
    /// Converts a rebar net. Edge distance, spacing mode, spacing and diameter each fall back to
    /// the net's defaults. It returns null when the input is null.
    /// </summary>
    private Library.Models.Materials.Concrete.RebarNet? GetRebarNet(DaldaVo.DataModels.Concrete.RebarNet? rebarNet)
    {
        if (rebarNet is null)
            return null;

        var newRebarNet = new Library.Models.Materials.Concrete.RebarNet();

        newRebarNet.DistanceFromEdge = rebarNet.DistanceFromEdge ?? newRebarNet.DistanceFromEdge;
        newRebarNet.AutoSpacing = rebarNet.AutoSpacing ?? newRebarNet.AutoSpacing;
        newRebarNet.Spacing = rebarNet.Spacing ?? newRebarNet.Spacing;
        newRebarNet.Diameter = rebarNet.Diameter ?? newRebarNet.Diameter;
        return newRebarNet;
    }

    /// <summary>
    /// Copies code, class and partial safety factor settings onto the model's existing
    /// DesignSettings. When the input has no design section, every default stays in place.
    /// </summary>
    private void SetDesignSettings()
    {
        if (DataModel.DesignSettings is null)
            return;

        // Recomputes the same code that the constructor passed to the model.
        Model.DesignSettings.DesignCode = GetDesignCode();
        // Each enum switch below keeps the model's current value for a null or unlisted input. A
        // partial settings block therefore changes only the fields it names.
        Model.DesignSettings.ConsequenceClass = DataModel.DesignSettings.ConsequenceClass switch
        {
            DaldaVo.DataModels.Settings.ConsequenceClass.CC1 => Library.Models.Enums.ConsequenceClass.CC1,
            DaldaVo.DataModels.Settings.ConsequenceClass.CC2 => Library.Models.Enums.ConsequenceClass.CC2,
            DaldaVo.DataModels.Settings.ConsequenceClass.CC3 => Library.Models.Enums.ConsequenceClass.CC3,
            _ => Model.DesignSettings.ConsequenceClass
        };
        Model.DesignSettings.SafetyClass = DataModel.DesignSettings.SafetyClass switch
        {
            DaldaVo.DataModels.Settings.SafetyClass.Class1 => Library.Models.Enums.SafetyClass.Class1,
            DaldaVo.DataModels.Settings.SafetyClass.Class2 => Library.Models.Enums.SafetyClass.Class2,
            DaldaVo.DataModels.Settings.SafetyClass.Class3 => Library.Models.Enums.SafetyClass.Class3,
            _ => Model.DesignSettings.SafetyClass
        };
        Model.DesignSettings.SiteLocation = DataModel.DesignSettings.SiteLocation switch
        {
            DaldaVo.DataModels.Settings.SiteLocation.CENMemberStateBelow1000m => Library.Models.Enums.SiteLocation.CENMemberStateBelow1000m,
            DaldaVo.DataModels.Settings.SiteLocation.CENMemberStateAbove1000m => Library.Models.Enums.SiteLocation.CENMemberStateAbove1000m,
            DaldaVo.DataModels.Settings.SiteLocation.FinlandIcelandNorwaySweden => Library.Models.Enums.SiteLocation.FinlandIcelandNorwaySweden,
            _ => Model.DesignSettings.SiteLocation
        };
        Model.DesignSettings.CharacteristicSnowLoad = DataModel.DesignSettings.CharacteristicSnowLoad switch
        {
            DaldaVo.DataModels.Settings.CharacteristicSnowLoadOptions.Between1_2 => Library.Models.Enums.CharacteristicSnowLoadOptions.Between1_2,
            DaldaVo.DataModels.Settings.CharacteristicSnowLoadOptions.Between2_3 => Library.Models.Enums.CharacteristicSnowLoadOptions.Between2_3,
            DaldaVo.DataModels.Settings.CharacteristicSnowLoadOptions.Above3 => Library.Models.Enums.CharacteristicSnowLoadOptions.Above3,
            _ => Model.DesignSettings.CharacteristicSnowLoad
        };
        // Partial material factors for steel, timber and concrete, including their fire and
        // accidental variants, are copied one by one. Each null keeps its default.
        Model.DesignSettings.SteelGammaM0 = DataModel.DesignSettings.SteelGammaM0 ?? Model.DesignSettings.SteelGammaM0;
        Model.DesignSettings.SteelGammaM1 = DataModel.DesignSettings.SteelGammaM1 ?? Model.DesignSettings.SteelGammaM1;
        Model.DesignSettings.SteelGammaMFireALS = DataModel.DesignSettings.SteelGammaMFireALS ?? Model.DesignSettings.SteelGammaMFireALS;
        Model.DesignSettings.ServiceClass = DataModel.DesignSettings.ServiceClass switch
        {
            DaldaVo.DataModels.Settings.ServiceClass.ServiceClass1 => Library.Models.Enums.ServiceClass.ServiceClass1,
            DaldaVo.DataModels.Settings.ServiceClass.ServiceClass2 => Library.Models.Enums.ServiceClass.ServiceClass2,
            DaldaVo.DataModels.Settings.ServiceClass.ServiceClass3 => Library.Models.Enums.ServiceClass.ServiceClass3,
            _ => Model.DesignSettings.ServiceClass
        };
        Model.DesignSettings.TimberGammaMGlulam = DataModel.DesignSettings.TimberGammaMGlulam ?? Model.DesignSettings.TimberGammaMGlulam;
        Model.DesignSettings.TimberGammaMSolid = DataModel.DesignSettings.TimberGammaMSolid ?? Model.DesignSettings.TimberGammaMSolid;
        Model.DesignSettings.TimberGammaMLVL = DataModel.DesignSettings.TimberGammaMLVL ?? Model.DesignSettings.TimberGammaMLVL;
        Model.DesignSettings.TimberGammaMFireALS = DataModel.DesignSettings.TimberGammaMFireALS ?? Model.DesignSettings.TimberGammaMFireALS;
        Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation = DataModel.DesignSettings.ExposedToPrecipitationAndSolarRadiation ?? Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation;
        Model.DesignSettings.ConcreteGammaC = DataModel.DesignSettings.ConcreteGammaC ?? Model.DesignSettings.ConcreteGammaC;
        Model.DesignSettings.ConcreteGammaS = DataModel.DesignSettings.ConcreteGammaS ?? Model.DesignSettings.ConcreteGammaS;
        Model.DesignSettings.ConcreteGammaCE = DataModel.DesignSettings.ConcreteGammaCE ?? Model.DesignSettings.ConcreteGammaCE;
        Model.DesignSettings.ConcreteGammaCTension = DataModel.DesignSettings.ConcreteGammaCTension ?? Model.DesignSettings.ConcreteGammaCTension;
        Model.DesignSettings.ConcreteGammaCFire = DataModel.DesignSettings.ConcreteGammaCFire ?? Model.DesignSettings.ConcreteGammaCFire;
        Model.DesignSettings.ConcreteGammaCALS = DataModel.DesignSettings.ConcreteGammaCALS ?? Model.DesignSettings.ConcreteGammaCALS;
        Model.DesignSettings.ConcreteGammaSFireALS = DataModel.DesignSettings.ConcreteGammaSFireALS ?? Model.DesignSettings.ConcreteGammaSFireALS;
        Model.DesignSettings.ConcreteGammaCEFireALS = DataModel.DesignSettings.ConcreteGammaCEFireALS ?? Model.DesignSettings.ConcreteGammaCEFireALS;
        Model.DesignSettings.RelativeHumidity = DataModel.DesignSettings.RelativeHumidity ?? Model.DesignSettings.RelativeHumidity;
        Model.DesignSettings.CotTheta = DataModel.DesignSettings.CotTheta ?? Model.DesignSettings.CotTheta;
        // Chooses whether compression reinforcement is used automatically, always or never. A null
        // or unlisted value keeps the default.
        Model.DesignSettings.UseRebarsInCompression = DataModel.DesignSettings.UseRebarsInCompression switch
        {
            DaldaVo.DataModels.Settings.UseRebarsInCompressionOptions.Auto => Library.Models.Enums.UseRebarsInCompressionOptions.Auto,
            DaldaVo.DataModels.Settings.UseRebarsInCompressionOptions.Yes => Library.Models.Enums.UseRebarsInCompressionOptions.Yes,
            DaldaVo.DataModels.Settings.UseRebarsInCompressionOptions.No => Library.Models.Enums.UseRebarsInCompressionOptions.No,
            _ => Model.DesignSettings.UseRebarsInCompression
        };
    }

    /// <summary>
    /// Reads the design code from the input's design settings. A missing settings section, a null
    /// code or an unlisted code all give DefaultDesignCode.
    /// </summary>
    private DesignCode GetDesignCode() => DataModel.DesignSettings?.DesignCode switch
    {
        DaldaVo.DataModels.Settings.DesignCode.Eurocode => Library.Models.Enums.DesignCode.Eurocode,
        DaldaVo.DataModels.Settings.DesignCode.EurocodeDKNA => Library.Models.Enums.DesignCode.EurocodeDKNA,
        DaldaVo.DataModels.Settings.DesignCode.EurocodeSSNA => Library.Models.Enums.DesignCode.EurocodeSSNA,
        _ => Library.Models.Enums.DesignCode.DefaultDesignCode
    };

    /// <summary>
    /// Copies buckling restraints, load attack points, the concrete buckling methods and the length
    /// factors onto the model's existing BucklingSettings.
    /// </summary>
    private void SetBucklingSettings()
    {
        if (DataModel.BucklingSettings is null)
            return;

        // The input's Y-axis restraint becomes the weak-axis restraint. It can be free,
        // restrained, or restrained only at the top or only at the bottom.
        Model.BucklingSettings.WeakAxisRestrained = DataModel.BucklingSettings.YAxisRestrained switch
        {
            BucklingAxisRestraint.Free => WeakAxisRestraint.Free,
            BucklingAxisRestraint.Restraint => WeakAxisRestraint.Restraint,
            BucklingAxisRestraint.TopRestraint => WeakAxisRestraint.TopRestraint,
            BucklingAxisRestraint.BottomRestraint => WeakAxisRestraint.BottomRestraint,
            _ => Model.BucklingSettings.WeakAxisRestrained
        };
        // The Z-axis restraint maps to the strong axis, following the same axis convention as the
        // loads and supports.
        Model.BucklingSettings.StrongAxisRestrained = DataModel.BucklingSettings.ZAxisRestrained ?? Model.BucklingSettings.StrongAxisRestrained;
        Model.BucklingSettings.TwistRestrained = DataModel.BucklingSettings.TwistRestrained ?? Model.BucklingSettings.TwistRestrained;
        // Z is the strong axis and Y the weak axis. A null from GetLoadAttackPoint keeps the
        // current attack point.
        Model.BucklingSettings.StrongAxisLoadAttackPoint = GetLoadAttackPoint(DataModel.BucklingSettings.ZAxisLoadAttackPoint) ?? Model.BucklingSettings.StrongAxisLoadAttackPoint;
        Model.BucklingSettings.WeakAxisLoadAttackPoint = GetLoadAttackPoint(DataModel.BucklingSettings.YAxisLoadAttackPoint) ?? Model.BucklingSettings.WeakAxisLoadAttackPoint;
        // The normal and fire concrete buckling methods are mapped separately. Each keeps its
        // default when it is null or unlisted.
        Model.BucklingSettings.ConcreteBucklingMethod = DataModel.BucklingSettings.ConcreteBucklingMethod switch
        {
            DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethod => Library.Models.Enums.ConcreteBucklingMethod.GeneralMethod,
            DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethodManual => Library.Models.Enums.ConcreteBucklingMethod.GeneralMethodManual,
            _ => Model.BucklingSettings.ConcreteBucklingMethod
        };
        Model.BucklingSettings.ConcreteBucklingMethodFire = DataModel.BucklingSettings.ConcreteBucklingMethodFire switch
        {
            DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethod => Library.Models.Enums.ConcreteBucklingMethod.GeneralMethod,
            DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethodManual => Library.Models.Enums.ConcreteBucklingMethod.GeneralMethodManual,
            _ => Model.BucklingSettings.ConcreteBucklingMethodFire
        };
        // Length factors for normal and fire design are copied independently.
        Model.BucklingSettings.LFactor = DataModel.BucklingSettings.LFactor ?? Model.BucklingSettings.LFactor;
        Model.BucklingSettings.LFactorFire = DataModel.BucklingSettings.LFactorFire ?? Model.BucklingSettings.LFactorFire;
    }

    /// <summary>
    /// Maps the load attack point: top, middle or bottom of the section. It returns null for null
    /// or unlisted input.
    /// </summary>
    private LoadAttackPoint? GetLoadAttackPoint(DaldaVo.DataModels.Settings.LoadAttackPoint? loadAttackPoint) => loadAttackPoint switch
    {
        DaldaVo.DataModels.Settings.LoadAttackPoint.Top => new LoadAttackPoint?(LoadAttackPoint.Top),
        DaldaVo.DataModels.Settings.LoadAttackPoint.Middle => new LoadAttackPoint?(LoadAttackPoint.Middle),
        DaldaVo.DataModels.Settings.LoadAttackPoint.Bottom => new LoadAttackPoint?(LoadAttackPoint.Bottom),
        _ => null
    };

    /// <summary>
    /// Copies report text, header fields, the data point list and the output flags onto the model's
    /// existing DocumentationSettings.
    /// </summary>
    private void SetDocumentationSettings()
    {
        if (DataModel.DocumentationSettings is null)
            return;

        Model.DocumentationSettings.DocumentTitle = DataModel.DocumentationSettings.DocumentTitle ?? Model.DocumentationSettings.DocumentTitle;
        Model.DocumentationSettings.Description = DataModel.DocumentationSettings.Description ?? Model.DocumentationSettings.Description;
        // A null list keeps the default data points. An empty list replaces them with an empty
        // collection.
        Model.DocumentationSettings.DataPoints = GetDataPoints(DataModel.DocumentationSettings.DataPoints) ?? Model.DocumentationSettings.DataPoints;
        Model.DocumentationSettings.HeaderImage = DataModel.DocumentationSettings.HeaderImage ?? Model.DocumentationSettings.HeaderImage;
        Model.DocumentationSettings.HeaderTopLeft = DataModel.DocumentationSettings.HeaderTopLeft ?? Model.DocumentationSettings.HeaderTopLeft;
        Model.DocumentationSettings.HeaderMiddleLeft = DataModel.DocumentationSettings.HeaderMiddleLeft ?? Model.DocumentationSettings.HeaderMiddleLeft;
        Model.DocumentationSettings.HeaderBottomLeft = DataModel.DocumentationSettings.HeaderBottomLeft ?? Model.DocumentationSettings.HeaderBottomLeft;
        Model.DocumentationSettings.HeaderTopCenter = DataModel.DocumentationSettings.HeaderTopCenter ?? Model.DocumentationSettings.HeaderTopCenter;
        Model.DocumentationSettings.HeaderMiddleCenter = DataModel.DocumentationSettings.HeaderMiddleCenter ?? Model.DocumentationSettings.HeaderMiddleCenter;
        Model.DocumentationSettings.HeaderBottomCenter = DataModel.DocumentationSettings.HeaderBottomCenter ?? Model.DocumentationSettings.HeaderBottomCenter;
        Model.DocumentationSettings.HeaderTopRight = DataModel.DocumentationSettings.HeaderTopRight ?? Model.DocumentationSettings.HeaderTopRight;
        Model.DocumentationSettings.HeaderMiddleRight = DataModel.DocumentationSettings.HeaderMiddleRight ?? Model.DocumentationSettings.HeaderMiddleRight;
        Model.DocumentationSettings.HeaderBottomRight = DataModel.DocumentationSettings.HeaderBottomRight ?? Model.DocumentationSettings.HeaderBottomRight;
        Model.DocumentationSettings.ShowCaracteristicReactions = DataModel.DocumentationSettings.ShowCaracteristicReactions ?? Model.DocumentationSettings.ShowCaracteristicReactions;
        Model.DocumentationSettings.ShowDetailedLoadCombinationInfo = DataModel.DocumentationSettings.ShowDetailedLoadCombinationInfo ?? Model.DocumentationSettings.ShowDetailedLoadCombinationInfo;
        Model.DocumentationSettings.ShowCalculationDetailsULS = DataModel.DocumentationSettings.ShowCalculationDetailsULS ?? Model.DocumentationSettings.ShowCalculationDetailsULS;
        Model.DocumentationSettings.ShowCalculationDetailsSLS = DataModel.DocumentationSettings.ShowCalculationDetailsSLS ?? Model.DocumentationSettings.ShowCalculationDetailsSLS;
        Model.DocumentationSettings.ShowCalculationDetailsFire = DataModel.DocumentationSettings.ShowCalculationDetailsFire ?? Model.DocumentationSettings.ShowCalculationDetailsFire;
    }

    /// <summary>
    /// Wraps each number in a DataPoint, keeping input order and any duplicates, and returns a
    /// change-notifying collection. It returns null only for null input.
    /// </summary>
    private PropertyChangedCollection<Library.Models.Settings.DataPoint>? GetDataPoints(IEnumerable<double>? dataPoints)
    {
        if (dataPoints is null)
            return null;

        var newDataPoints = new List<Library.Models.Settings.DataPoint>();
        foreach (var dataPoint in dataPoints)
        {
            newDataPoints.Add(new Library.Models.Settings.DataPoint(dataPoint));
        }

        return new PropertyChangedCollection<Library.Models.Settings.DataPoint>(newDataPoints);
    }
}
