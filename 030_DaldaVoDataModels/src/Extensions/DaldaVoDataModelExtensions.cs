/*
 * Converts the current DaldaVoDataModel into a newly built V12 DaldaVoDataModel from the
 * deprecated V12 namespaces, one section at a time. ToV12 wraps the source in a private adapter,
 * and the adapter's BuildDataModel runs one Set step per section. Each step reads one part of the
 * source and writes the matching property of a single V12 object that is created along with the
 * adapter. Nested values are rebuilt by Get helpers, which copy scalar fields unchanged and map
 * each enum value to the V12 member with the same name. A null source section or collection gives
 * null or leaves the V12 property unassigned, and an enum value outside the named members throws
 * and stops the whole conversion.
 */
using System;
using System.Collections.Generic;
using DaldaVo.DataModels.DeprecatedDataModels.V12;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Timber;
using DaldaVo.DataModels.LoadCombinations;
using ConcreteAggregate = DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ConcreteAggregate;
using ConcreteBucklingMethod = DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ConcreteBucklingMethod;
using DesignCode = DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.DesignCode;
using FireType = DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.FireType;
using SteelFireCalculationMethod = DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SteelFireCalculationMethod;
using ImperfectionType = DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations.ImperfectionType;
using LoadDuration = DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups.LoadDuration;
using LoadGroup = DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups.LoadGroup;
using LoadGroupType = DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups.LoadGroupType;
using SiteLocation = DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SiteLocation;
using TimberType = DaldaVo.DataModels.DeprecatedDataModels.V12.Timber.TimberType;
using UseRebarsInCompressionOptions = DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.UseRebarsInCompressionOptions;

namespace DaldaVo.DataModels.Extensions;

/// <summary>
/// Holds the conversion entry point. The adapter that does the work is a private nested class, so
/// ToV12 is the only way to reach it from outside this class. In the mappings, the using aliases
/// make a bare enum name such as FireType mean the V12 target type, and a qualified name such as
/// Settings.FireType mean the source type.
/// </summary>
internal static class DaldaVoDataModelExtensions
{
    /// <summary>
    /// Converts the model to a V12 model.
    /// </summary>
    internal static DeprecatedDataModels.V12.DaldaVoDataModel ToV12(this DaldaVoDataModel model)
    {
        // A new adapter is created on every call, so each conversion fills its own V12 object and
        // two calls never share state. Because this is an extension method, calling it on a null
        // model still gets here, and the adapter constructor then throws ArgumentNullException
        // before any section is read.
        var v12Adapter = new V12Adapter(model);
        // Returns the V12 object that the adapter filled. If any section step throws, the
        // exception propagates from here and the caller gets no partly built model.
        return v12Adapter.BuildDataModel();
    }

    /// <summary>
    /// Pairs one source model, which it only reads, with one target model that it creates when
    /// constructed. The Set methods write sections of the target. The Get and mapping helpers are
    /// pure translations that return new V12 objects or enum values and never touch the target
    /// themselves.
    /// </summary>
    private class V12Adapter
    {
        /// <summary>
        /// The source model. The adapter only reads from it, and every Set and Get method reads its
        /// values through this property.
        /// </summary>
        private DaldaVoDataModel Model { get; }
        /// <summary>
        /// The target is created once for each adapter by its parameterless constructor.
        /// BuildDataModel fills and returns this same instance, so calling BuildDataModel twice on
        /// one adapter gives back the same object with its sections assigned a second time.
        /// </summary>
        private DeprecatedDataModels.V12.DaldaVoDataModel DataModel { get; } = new();

        /// <summary>
        /// Creates a new instance of the V12 adapter. This adapter is used to convert the model to a V12 model.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        internal V12Adapter(DaldaVoDataModel model)
        {
            // After this guard, Model is non-null for the adapter's whole life, so later members
            // only need to check its individual sections for null.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        internal DeprecatedDataModels.V12.DaldaVoDataModel BuildDataModel()
        {
            // Each step reads only Model and assigns a different property of DataModel, so the
            // order of the steps does not change the result. The order only decides which unknown
            // enum value is reported when more than one section holds one, because the first
            // exception ends the build.
            SetSupports();
            SetLoadGroups();
            SetLoadCases();
            // The four load combination steps all produce the same V12 LoadCombination type. ULS,
            // ALS and fire entries carry ImperfectionFactor, while SLS entries carry the
            // deflection, crack width and relative stress settings instead.
            SetULSLoadCombinations();
            SetSLSLoadCombinations();
            SetALSLoadCombinations();
            SetFireLoadCombinations();
            SetFireSettings();
            // Converts every material-specific block of the column properties, not only the one
            // that matches ColumnType. A block the source leaves null comes out null.
            SetColumnProperties();
            SetDesignSettings();
            SetBucklingSettings();
            SetDocumentationSettings();
            // Hands back the target that was created with the adapter, now holding every section
            // the source provided.
            return DataModel;
        }

        /// <summary>
        /// A null Supports collection returns early and leaves DataModel.Supports unassigned. An
        /// empty collection gives an empty V12 list, so "absent" and "no supports" stay distinct.
        /// Each support's six translation and rotation conditions are converted separately, so a
        /// null condition on one axis does not affect the other axes.
        /// </summary>
        private void SetSupports()
        {
            if (Model.Supports is null) return;

            // A fresh list is created before the loop, so the V12 model never holds the source's
            // collection instance. Supports are added in the order the source enumerates them.
            DataModel.Supports = new List<Support>();
            foreach (var support in Model.Supports)
                DataModel.Supports.Add(new Support
                {
                    Location = support.Location,
                    DisplacementX = GetSupportCondition(support.DisplacementX),
                    DisplacementY = GetSupportCondition(support.DisplacementY),
                    DisplacementZ = GetSupportCondition(support.DisplacementZ),
                    RotationZ = GetSupportCondition(support.RotationZ),
                    RotationY = GetSupportCondition(support.RotationY),
                    RotationX = GetSupportCondition(support.RotationX),
                    Comment = support.Comment
                });
        }

        /// <summary>
        /// Returns null for a null condition and otherwise builds a new V12 condition. For example,
        /// {Type = Spring, SpringStiffness = 5000} becomes a V12 condition with Type Spring and
        /// SpringStiffness 5000. A source condition with a null Type still gives a non-null V12
        /// condition whose Type is null.
        /// </summary>
        private SupportCondition? GetSupportCondition(Supports.SupportCondition? supportCondition)
        {
            if (supportCondition is null) return null;

            // The null arm keeps a missing type as null. The discard arm catches any value of the
            // enum that is not one of its three named members, such as an integer cast to the enum
            // type, and throws a plain Exception that ends the whole conversion.
            return new SupportCondition
            {
                Type = supportCondition.Type switch
                {
                    Supports.SupportConditionType.Free => SupportConditionType.Free,
                    Supports.SupportConditionType.Fixed => SupportConditionType.Fixed,
                    Supports.SupportConditionType.Spring => SupportConditionType.Spring,
                    null => null,
                    _ => throw new Exception("Invalid support condition type"),
                },
                SpringStiffness = supportCondition.SpringStiffness
            };
        }

        /// <summary>
        /// Rebuilds each load group in source order. The group's Type and CustomLoadDuration are
        /// mapped to V12 enums, and the name and the three custom psi factors are copied unchanged.
        /// A null LoadGroups collection leaves the V12 property unassigned.
        /// </summary>
        private void SetLoadGroups()
        {
            if (Model.LoadGroups is null) return;

            DataModel.LoadGroups = new List<LoadGroup>();
            foreach (var loadGroup in Model.LoadGroups)
            {
                // Maps the fourteen named group types by name: permanent, dead-load variable,
                // snow, wind, the eight live load categories A to H, variable and accidental. A
                // null type stays null, and any other value throws "Unknown LoadGroupType".
                LoadGroupType? type = loadGroup.Type switch
                {
                    LoadGroups.LoadGroupType.PermanentLoad => LoadGroupType.PermanentLoad,
                    LoadGroups.LoadGroupType.DeadLoadVariable => LoadGroupType.DeadLoadVariable,
                    LoadGroups.LoadGroupType.SnowLoad => LoadGroupType.SnowLoad,
                    LoadGroups.LoadGroupType.WindLoad => LoadGroupType.WindLoad,
                    LoadGroups.LoadGroupType.LiveLoadCategoryA => LoadGroupType.LiveLoadCategoryA,
                    LoadGroups.LoadGroupType.LiveLoadCategoryB => LoadGroupType.LiveLoadCategoryB,
                    LoadGroups.LoadGroupType.LiveLoadCategoryC => LoadGroupType.LiveLoadCategoryC,
                    LoadGroups.LoadGroupType.LiveLoadCategoryD => LoadGroupType.LiveLoadCategoryD,
                    LoadGroups.LoadGroupType.LiveLoadCategoryE => LoadGroupType.LiveLoadCategoryE,
                    LoadGroups.LoadGroupType.LiveLoadCategoryF => LoadGroupType.LiveLoadCategoryF,
                    LoadGroups.LoadGroupType.LiveLoadCategoryG => LoadGroupType.LiveLoadCategoryG,
                    LoadGroups.LoadGroupType.LiveLoadCategoryH => LoadGroupType.LiveLoadCategoryH,
                    LoadGroups.LoadGroupType.VariableLoad => LoadGroupType.VariableLoad,
                    LoadGroups.LoadGroupType.AccidentalLoad => LoadGroupType.AccidentalLoad,
                    null => null,
                    _ => throw new Exception("Unknown LoadGroupType")
                };

                // Uses the same arms as GetLoadDuration, written inline here. If LoadDuration
                // gains a member, both places need the new arm, or a group carrying that value
                // will throw "Unknown LoadDuration".
                LoadDuration? loadDuration = loadGroup.CustomLoadDuration switch
                {
                    LoadGroups.LoadDuration.Permanent => LoadDuration.Permanent,
                    LoadGroups.LoadDuration.LongTerm => LoadDuration.LongTerm,
                    LoadGroups.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
                    LoadGroups.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
                    LoadGroups.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
                    null => null,
                    _ => throw new Exception("Unknown LoadDuration")
                };

                // The psi factors are copied as they are. The adapter fills in no values for them,
                // so whatever the source holds, including a missing value, reaches the V12 group
                // unchanged.
                var oldLoadGroup = new LoadGroup
                {
                    Name = loadGroup.Name,
                    Type = type,
                    CustomPsi0 = loadGroup.CustomPsi0,
                    CustomPsi1 = loadGroup.CustomPsi1,
                    CustomPsi2 = loadGroup.CustomPsi2,
                    CustomLoadDuration = loadDuration
                };

                // Added inside the loop, so V12 groups keep the same order and count as the
                // source, and duplicate names are not merged.
                DataModel.LoadGroups.Add(oldLoadGroup);
            }
        }

        /// <summary>
        /// Rebuilds each load case with its name, its LoadGroup value and its self-weight flag
        /// copied unchanged. The three kinds of load go through separate helpers, and each helper
        /// turns a null collection into null rather than an empty list.
        /// </summary>
        private void SetLoadCases()
        {
            if (Model.LoadCases is null) return;

            DataModel.LoadCases = new List<DeprecatedDataModels.V12.LoadCase>();
            foreach (var loadCase in Model.LoadCases)
            {
                DataModel.LoadCases.Add(new DeprecatedDataModels.V12.LoadCase
                {
                    Name = loadCase.Name,
                    LoadGroup = loadCase.LoadGroup,
                    DistributedLoads = GetDistributedLoads(loadCase.DistributedLoads),
                    PointLoads = GetPointLoads(loadCase.PointLoads),
                    AxialPointLoads = GetAxialPointLoads(loadCase.AxialPointLoads),
                    IncludeSelfWeight = loadCase.IncludeSelfWeight
                });
            }
        }

        /// <summary>
        /// Returns null for a null input and otherwise a new list with one V12 load for each source
        /// load, in the same order. For example, a load from location 0 to 3 with StartLoadZ -2 and
        /// EndLoadZ -5 comes out with exactly those four numbers. The Y components, the axial part
        /// and the comment are carried along the same way.
        /// </summary>
        private List<DistributedLoad>? GetDistributedLoads(IEnumerable<Loads.DistributedLoad>? distributedLoads)
        {
            if (distributedLoads is null) return null;

            var list = new List<DistributedLoad>();
            foreach (var load in distributedLoads)
            {
                list.Add(new DistributedLoad
                {
                    AxialLoad = load.AxialLoad,
                    StartLocation = load.StartLocation,
                    EndLocation = load.EndLocation,
                    Comment = load.Comment,
                    StartLoadY = load.StartLoadY,
                    EndLoadY = load.EndLoadY,
                    StartLoadZ = load.StartLoadZ,
                    EndLoadZ = load.EndLoadZ
                });
            }
            // An empty source sequence gives an empty list here, not null, so callers can tell "no
            // loads" apart from "not given".
            return list;
        }

        /// <summary>
        /// Copies each point load field by field: both forces, both moments, the location and the
        /// comment. Order and count are kept, and a null input gives null.
        /// </summary>
        private List<PointLoad>? GetPointLoads(IEnumerable<Loads.PointLoad>? pointLoads)
        {
            if (pointLoads is null) return null;

            var list = new List<PointLoad>();
            foreach (var load in pointLoads)
            {
                list.Add(new PointLoad
                {
                    LoadZ = load.LoadZ,
                    LoadY = load.LoadY,
                    MomentY = load.MomentY,
                    MomentZ = load.MomentZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }
            return list;
        }

        /// <summary>
        /// Copies each axial point load with its load value, both eccentricities, location and
        /// comment. Order is kept, and a null input gives null, like the other load helpers.
        /// </summary>
        private List<AxialPointLoad>? GetAxialPointLoads(IEnumerable<Loads.AxialPointLoad>? pointLoads)
        {
            if (pointLoads is null) return null;

            var list = new List<AxialPointLoad>();
            foreach (var load in pointLoads)
            {
                list.Add(new AxialPointLoad
                {
                    Load = load.Load,
                    EccentricityY = load.EccentricityY,
                    EccentricityZ = load.EccentricityZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }
            return list;
        }

        /// <summary>
        /// A null ULS collection leaves the V12 property unassigned. Otherwise each combination
        /// keeps its name and imperfection factor, its imperfection type and duration are mapped
        /// through the shared helpers, and its case-factor pairs are rebuilt as a new list.
        /// </summary>
        private void SetULSLoadCombinations()
        {
            if (Model.ULSLoadCombinations is null) return;

            DataModel.ULSLoadCombinations = new List<DeprecatedDataModels.V12.LoadCombinations.LoadCombination>();
            foreach (var loadCombination in Model.ULSLoadCombinations)
            {
                DataModel.ULSLoadCombinations.Add(new DeprecatedDataModels.V12.LoadCombinations.LoadCombination
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    ImperfectionFactor = loadCombination.ImperfectionFactor
                });
            }
        }

        /// <summary>
        /// Serviceability combinations map name, imperfection type, duration and case factors like
        /// the other kinds. They also copy every check flag and limit (deflection, final
        /// deflection, crack width, relative stress) unchanged, and they do not copy an
        /// imperfection factor.
        /// </summary>
        private void SetSLSLoadCombinations()
        {
            if (Model.SLSLoadCombinations is null) return;

            DataModel.SLSLoadCombinations = new List<DeprecatedDataModels.V12.LoadCombinations.LoadCombination>();
            foreach (var loadCombination in Model.SLSLoadCombinations)
            {
                DataModel.SLSLoadCombinations.Add(new DeprecatedDataModels.V12.LoadCombinations.LoadCombination
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    DeflectionCheck = loadCombination.DeflectionCheck,
                    RelativeStressCheck = loadCombination.RelativeStressCheck,
                    DeflectionLimit = loadCombination.DeflectionLimit,
                    FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
                    CrackWidthCheck = loadCombination.CrackWidthCheck,
                    CrackWidthLimit = loadCombination.CrackWidthLimit,
                    RelativeStressLimit = loadCombination.RelativeStressLimit
                });
            }
        }

        /// <summary>
        /// Accidental combinations are converted field for field the same way as the ULS ones, into
        /// their own V12 list.
        /// </summary>
        private void SetALSLoadCombinations()
        {
            if (Model.ALSLoadCombinations is null) return;

            DataModel.ALSLoadCombinations = new List<DeprecatedDataModels.V12.LoadCombinations.LoadCombination>();
            foreach (var loadCombination in Model.ALSLoadCombinations)
            {
                DataModel.ALSLoadCombinations.Add(new DeprecatedDataModels.V12.LoadCombinations.LoadCombination
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    ImperfectionFactor = loadCombination.ImperfectionFactor
                });
            }
        }

        /// <summary>
        /// Fire combinations are converted the same way as the ULS and ALS ones. An unknown
        /// imperfection type or duration in any entry throws and ends the conversion.
        /// </summary>
        private void SetFireLoadCombinations()
        {
            if (Model.FireLoadCombinations is null) return;

            DataModel.FireLoadCombinations = new List<DeprecatedDataModels.V12.LoadCombinations.LoadCombination>();
            foreach (var loadCombination in Model.FireLoadCombinations)
            {
                DataModel.FireLoadCombinations.Add(new DeprecatedDataModels.V12.LoadCombinations.LoadCombination
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    ImperfectionFactor = loadCombination.ImperfectionFactor
                });
            }
        }

        /// <summary>
        /// Maps the three named imperfection types by name and keeps null as null. For example,
        /// WeakAxis becomes the V12 WeakAxis, and an integer cast to the enum that matches none of
        /// the three throws "Unknown ImperfectionType".
        /// </summary>
        private ImperfectionType? GetImperfectionType(LoadCombinations.ImperfectionType? imperfectionType) => imperfectionType switch
        {
            LoadCombinations.ImperfectionType.StrongAxis => ImperfectionType.StrongAxis,
            LoadCombinations.ImperfectionType.WeakAxis => ImperfectionType.WeakAxis,
            LoadCombinations.ImperfectionType.None => ImperfectionType.None,
            null => null,
            _ => throw new Exception("Unknown ImperfectionType")
        };

        /// <summary>
        /// Shared by all four combination steps. It maps the five named durations from Permanent to
        /// Instantaneous by name, keeps null as null, and throws "Unknown LoadDuration" for any
        /// other value.
        /// </summary>
        private LoadDuration? GetLoadDuration(LoadGroups.LoadDuration? loadDuration) => loadDuration switch
        {
            LoadGroups.LoadDuration.Permanent => LoadDuration.Permanent,
            LoadGroups.LoadDuration.LongTerm => LoadDuration.LongTerm,
            LoadGroups.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
            LoadGroups.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
            LoadGroups.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
            null => null,
            _ => throw new Exception("Unknown LoadDuration")
        };

        /// <summary>
        /// Builds a new list of case-factor pairs with each LoadCase and Factor copied unchanged.
        /// For example, [(dead, 1.35), (snow, 1.5)] becomes two V12 pairs with the same cases and
        /// factors in the same order. A null input gives null, and an empty input gives an empty
        /// list.
        /// </summary>
        private List<DeprecatedDataModels.V12.LoadCombinations.LoadCaseAndFactor>? GetLoadCaseAndFactors(
            IEnumerable<LoadCombinations.LoadCaseAndFactor>? loadCaseAndFactors)
        {
            if (loadCaseAndFactors is null) return null;

            var list = new List<DeprecatedDataModels.V12.LoadCombinations.LoadCaseAndFactor>();
            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                list.Add(new DeprecatedDataModels.V12.LoadCombinations.LoadCaseAndFactor
                {
                    LoadCase = loadCaseAndFactor.LoadCase,
                    Factor = loadCaseAndFactor.Factor
                });
            }
            return list;
        }

        /// <summary>
        /// Returns early when the source has no fire settings, which leaves the V12 property
        /// unassigned. Otherwise the fire type and calculation method are mapped first, and the
        /// four side-exposure flags, the fire time and the fire temperature are copied unchanged.
        /// </summary>
        private void SetFireSettings()
        {
            if (Model.FireSettings is null) return;

            // Maps only StandardFire and ExternalFire. A null type stays null, and any other value
            // throws before the V12 FireSettings object is created.
            FireType? fireType = Model.FireSettings.FireType switch
            {
                Settings.FireType.StandardFire => FireType.StandardFire,
                Settings.FireType.ExternalFire => FireType.ExternalFire,
                null => null,
                _ => throw new Exception("Unknown FireType")
            };

            // Chooses between the time-based and the temperature-based steel fire method by name.
            // Null stays null, and any other value throws "Unknown SteelFireCalculationMethod".
            SteelFireCalculationMethod? fireCalculationMethod = Model.FireSettings.FireCalculationMethod switch
            {
                Settings.SteelFireCalculationMethod.FireTime => SteelFireCalculationMethod.FireTime,
                Settings.SteelFireCalculationMethod.FireTemperature => SteelFireCalculationMethod.FireTemperature,
                null => null,
                _ => throw new Exception("Unknown SteelFireCalculationMethod")
            };

            // The V12 settings object is created and assigned only after both enum mappings above
            // have succeeded, so a throw leaves DataModel.FireSettings unassigned.
            DataModel.FireSettings = new FireSettings
            {
                FireTime = Model.FireSettings.FireTime,
                FireType = fireType,
                TopFireExposed = Model.FireSettings.TopFireExposed,
                RightSideFireExposed = Model.FireSettings.RightSideFireExposed,
                BottomFireExposed = Model.FireSettings.BottomFireExposed,
                LeftSideFireExposed = Model.FireSettings.LeftSideFireExposed,
                FireCalculationMethod = fireCalculationMethod,
                FireTemperature = Model.FireSettings.FireTemperature
            };
        }

        /// <summary>
        /// Maps the column type and then calls all six property getters whatever the type is. For
        /// example, a steel column whose source also holds a wall block gets both blocks converted
        /// in the V12 model.
        /// </summary>
        private void SetColumnProperties()
        {
            if (Model.ColumnProperties is null) return;

            // Maps the six named column kinds by name: steel, timber, rectangular and round
            // concrete, concrete wall and concrete beam. Null stays null, and any other value
            // throws "Unknown ColumnType".
            DeprecatedDataModels.V12.ColumnType? columnType = Model.ColumnProperties.ColumnType switch
            {
                ColumnType.SteelColumn => DeprecatedDataModels.V12.ColumnType.SteelColumn,
                ColumnType.TimberColumn => DeprecatedDataModels.V12.ColumnType.TimberColumn,
                ColumnType.RectangularConcreteColumn => DeprecatedDataModels.V12.ColumnType.RectangularConcreteColumn,
                ColumnType.RoundConcreteColumn => DeprecatedDataModels.V12.ColumnType.RoundConcreteColumn,
                ColumnType.ConcreteWall => DeprecatedDataModels.V12.ColumnType.ConcreteWall,
                ColumnType.ConcreteBeam => DeprecatedDataModels.V12.ColumnType.ConcreteBeam,
                null => null,
                _ => throw new Exception("Unknown ColumnType")
            };

            DataModel.ColumnProperties = new DeprecatedDataModels.V12.ColumnProperties
            {
                ColumnType = columnType,
                SteelColumnProperties = GetSteelColumnProperties(),
                ConcreteWallProperties = GetConcreteWallProperties(),
                RectangularConcreteColumnProperties = GetRectangularConcreteColumnProperties(),
                RoundConcreteColumnProperties = GetRoundConcreteColumnProperties(),
                ConcreteBeamProperties = GetConcreteBeamProperties(),
                TimberColumnProperties = GetTimberColumnProperties()
            };
        }

        /// <summary>
        /// Each property getter repeats the check on Model.ColumnProperties, so it can return null
        /// on its own when either level is missing. A steel block without a grade still comes back
        /// with its SectionName and a null SteelGrade.
        /// </summary>
        private DeprecatedDataModels.V12.Steel.SteelColumnProperties? GetSteelColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.SteelColumnProperties is null) return null;

            // Stays null unless the source has a steel grade. Then it becomes a new V12 material
            // with the grade's name, yield stress and Young's modulus copied unchanged.
            SteelMaterial? steelMaterial = null;
            if (Model.ColumnProperties.SteelColumnProperties.SteelGrade is not null)
            {
                steelMaterial = new SteelMaterial
                {
                    Name = Model.ColumnProperties.SteelColumnProperties.SteelGrade.Name,
                    YieldStress = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YieldStress,
                    YoungsModulus = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YoungsModulus
                };
            }

            return new DeprecatedDataModels.V12.Steel.SteelColumnProperties()
            {
                SectionName = Model.ColumnProperties.SteelColumnProperties.SectionName,
                SteelGrade = steelMaterial
            };
        }

        /// <summary>
        /// Returns null when there is no timber block. Otherwise it returns the section name and a
        /// converted grade, or a null grade when the source has none.
        /// </summary>
        private DeprecatedDataModels.V12.Timber.TimberColumnProperties? GetTimberColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.TimberColumnProperties is null) return null;

            TimberMaterial? timberMaterial = null;
            if (Model.ColumnProperties.TimberColumnProperties.TimberGrade is not null)
            {
                // Copies the grade's densities, characteristic strengths and moduli, and the four
                // LVL-specific edge and flat strengths, one to one. The type is set after this
                // initializer.
                timberMaterial = new TimberMaterial
                {
                    Name = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Name,
                    CharacteristicDensity = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicDensity,
                    MeanDensity = Model.ColumnProperties.TimberColumnProperties.TimberGrade.MeanDensity,
                    CharacteristicBendingStrength = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicBendingStrength,
                    CharacteristicCompressionStrength = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicCompressionStrength,
                    CharacteristicShearStrength = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicShearStrength,
                    CharacteristicYoungsModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicYoungsModulus,
                    CharacteristicShearModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicShearModulus,
                    YoungsModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.YoungsModulus,
                    ShearModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.ShearModulus,
                    CharacteristicTensileStrength = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicTensileStrength,
                    CharacteristicEdgeBendingStrengthLVL = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicEdgeBendingStrengthLVL,
                    CharacteristicEdgeShearStrengthLVL = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicEdgeShearStrengthLVL,
                    CharacteristicFlatBendingStrengthLVL = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicFlatBendingStrengthLVL,
                    CharacteristicFlatShearStrengthLVL = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicFlatShearStrengthLVL
                };

                // Runs only when a grade exists, so a missing grade never reaches this switch.
                // SolidTimber, Glulam and LVL map by name, null stays null, and any other value
                // throws "Unknown TimberType".
                timberMaterial.Type = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Type switch
                {
                    Timber.TimberType.SolidTimber => TimberType.SolidTimber,
                    Timber.TimberType.Glulam => TimberType.Glulam,
                    Timber.TimberType.LVL => TimberType.LVL,
                    null => null,
                    _ => throw new Exception("Unknown TimberType")
                };
            }

            return new DeprecatedDataModels.V12.Timber.TimberColumnProperties()
            {
                SectionName = Model.ColumnProperties.TimberColumnProperties.SectionName,
                TimberGrade = timberMaterial
            };
        }

        /// <summary>
        /// Copies the dimensions, cover, rebar counts and rebar diameters of a rectangular column
        /// unchanged. Concrete, stirrups and longitudinal reinforcement go through the shared
        /// material helpers, and each of them can come out null on its own.
        /// </summary>
        private RectangularConcreteColumnProperties? GetRectangularConcreteColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.RectangularConcreteColumnProperties is null) return null;

            return new RectangularConcreteColumnProperties
            {
                CornerRebarDiameter = Model.ColumnProperties.RectangularConcreteColumnProperties.CornerRebarDiameter,
                Cover = Model.ColumnProperties.RectangularConcreteColumnProperties.Cover,
                Depth = Model.ColumnProperties.RectangularConcreteColumnProperties.Depth,
                NumberOfSideRebars = Model.ColumnProperties.RectangularConcreteColumnProperties.NumberOfSideRebars,
                NumberOfTopAndBottomRebars = Model.ColumnProperties.RectangularConcreteColumnProperties.NumberOfTopAndBottomRebars,
                SideRebarDiameter = Model.ColumnProperties.RectangularConcreteColumnProperties.SideRebarDiameter,
                TopAndBottomRebarDiameter = Model.ColumnProperties.RectangularConcreteColumnProperties.TopAndBottomRebarDiameter,
                Width = Model.ColumnProperties.RectangularConcreteColumnProperties.Width,
                Concrete = GetConcreteMaterial(Model.ColumnProperties.RectangularConcreteColumnProperties.Concrete),
                Stirrups = GetStirrups(Model.ColumnProperties.RectangularConcreteColumnProperties.Stirrups),
                LongitudinalReinforcement = GetReinforcementMaterial(Model.ColumnProperties.RectangularConcreteColumnProperties.LongitudinalReinforcement)
            };
        }

        /// <summary>
        /// Builds the V12 beam block. The top and bottom rebar layers are converted as separate
        /// lists, the three covers, the dimensions and the four-legged stirrup flag are copied, and
        /// the materials go through the shared helpers.
        /// </summary>
        private RectangularConcreteBeamProperties? GetConcreteBeamProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.ConcreteBeamProperties is null) return null;

            return new RectangularConcreteBeamProperties
            {
                TopRebarLayers = GetRebarLayers(Model.ColumnProperties.ConcreteBeamProperties.TopRebarLayers),
                BottomRebarLayers = GetRebarLayers(Model.ColumnProperties.ConcreteBeamProperties.BottomRebarLayers),
                FourLeggedStirrups = Model.ColumnProperties.ConcreteBeamProperties.FourLeggedStirrups,
                CoverBottom = Model.ColumnProperties.ConcreteBeamProperties.CoverBottom,
                CoverSides = Model.ColumnProperties.ConcreteBeamProperties.CoverSides,
                CoverTop = Model.ColumnProperties.ConcreteBeamProperties.CoverTop,
                Depth = Model.ColumnProperties.ConcreteBeamProperties.Depth,
                Width = Model.ColumnProperties.ConcreteBeamProperties.Width,
                Concrete = GetConcreteMaterial(Model.ColumnProperties.ConcreteBeamProperties.Concrete),
                Stirrups = GetStirrups(Model.ColumnProperties.ConcreteBeamProperties.Stirrups),
                LongitudinalReinforcement = GetReinforcementMaterial(Model.ColumnProperties.ConcreteBeamProperties.LongitudinalReinforcement)
            };
        }

        /// <summary>
        /// Returns null for a null material. Otherwise it copies the name, strength and aggregate
        /// size, and maps the aggregate type (siliceous or calcareous) and the cement class (S, N
        /// or R) by name. Null enum values stay null.
        /// </summary>
        private DeprecatedDataModels.V12.Concrete.ConcreteMaterial? GetConcreteMaterial(Concrete.ConcreteMaterial? concreteMaterial)
        {
            if (concreteMaterial is null) return null;

            return new DeprecatedDataModels.V12.Concrete.ConcreteMaterial
            {
                AggregateSize = concreteMaterial.AggregateSize,
                Name = concreteMaterial.Name,
                CompressiveStrength = concreteMaterial.CompressiveStrength,
                AggregateType = concreteMaterial.AggregateType switch
                {
                    Concrete.ConcreteAggregate.Siliceous => ConcreteAggregate.Siliceous,
                    Concrete.ConcreteAggregate.Calcareous => ConcreteAggregate.Calcareous,
                    null => null,
                    _ => throw new Exception("Unknown ConcreteAggregate")
                },
                CementClass = concreteMaterial.CementClass switch
                {
                    Concrete.CementClass.ClassS => CementClass.ClassS,
                    Concrete.CementClass.ClassN => CementClass.ClassN,
                    Concrete.CementClass.ClassR => CementClass.ClassR,
                    null => null,
                    _ => throw new Exception("Unknown CementClass")
                }
            };
        }

        /// <summary>
        /// Copies the stirrup diameter and spacing, and converts the stirrup material through
        /// GetReinforcementMaterial. Stirrup steel therefore gets the same ReinforcementType
        /// mapping and null handling as longitudinal bars.
        /// </summary>
        private DeprecatedDataModels.V12.Concrete.Stirrups? GetStirrups(Concrete.Stirrups? stirrups)
        {
            if (stirrups is null) return null;

            return new DeprecatedDataModels.V12.Concrete.Stirrups
            {
                Diameter = stirrups.Diameter,
                Spacing = stirrups.Spacing,
                Material = GetReinforcementMaterial(stirrups.Material)
            };
        }

        /// <summary>
        /// Shared by every concrete block and by the stirrups. It copies the name, modulus and
        /// yield strength, maps HotRolled, ColdWorked and Quenched by name, and throws "Unknown
        /// ReinforcementType" for any other value.
        /// </summary>
        private DeprecatedDataModels.V12.Concrete.ReinforcementMaterial? GetReinforcementMaterial(Concrete.ReinforcementMaterial? reinforcement)
        {
            if (reinforcement is null) return null;

            return new DeprecatedDataModels.V12.Concrete.ReinforcementMaterial
            {
                Name = reinforcement.Name,
                YoungsModulus = reinforcement.YoungsModulus,
                YieldStrength = reinforcement.YieldStrength,
                Type = reinforcement.Type switch
                {
                    Concrete.ReinforcementType.HotRolled => DeprecatedDataModels.V12.Concrete.ReinforcementType.HotRolled,
                    Concrete.ReinforcementType.ColdWorked => DeprecatedDataModels.V12.Concrete.ReinforcementType.ColdWorked,
                    Concrete.ReinforcementType.Quenched => DeprecatedDataModels.V12.Concrete.ReinforcementType.Quenched,
                    null => null,
                    _ => throw new Exception("Unknown ReinforcementType")
                }
            };
        }

        /// <summary>
        /// Converts the round column's diameter, cover, rebar diameter and bar count unchanged. The
        /// concrete, longitudinal reinforcement and stirrups go through the same helpers that the
        /// rectangular column and the beam use.
        /// </summary>
        private DeprecatedDataModels.V12.Concrete.RoundConcreteColumnProperties? GetRoundConcreteColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.RoundConcreteColumnProperties is null) return null;

            return new DeprecatedDataModels.V12.Concrete.RoundConcreteColumnProperties
            {
                Diameter = Model.ColumnProperties.RoundConcreteColumnProperties.Diameter,
                Cover = Model.ColumnProperties.RoundConcreteColumnProperties.Cover,
                RebarDiameter = Model.ColumnProperties.RoundConcreteColumnProperties.RebarDiameter,
                NumberRebars = Model.ColumnProperties.RoundConcreteColumnProperties.NumberRebars,
                Concrete = GetConcreteMaterial(Model.ColumnProperties.RoundConcreteColumnProperties.Concrete),
                LongitudinalReinforcement = GetReinforcementMaterial(Model.ColumnProperties.RoundConcreteColumnProperties.LongitudinalReinforcement),
                Stirrups = GetStirrups(Model.ColumnProperties.RoundConcreteColumnProperties.Stirrups)
            };
        }

        /// <summary>
        /// Copies the wall's thickness and cover, converts its materials, and converts the primary
        /// and secondary rebar nets separately. One net can be null while the other is set.
        /// </summary>
        private ConcreteWallProperties? GetConcreteWallProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.ConcreteWallProperties is null) return null;

            return new ConcreteWallProperties()
            {
                Thickness = Model.ColumnProperties.ConcreteWallProperties.Thickness,
                Cover = Model.ColumnProperties.ConcreteWallProperties.Cover,
                Concrete = GetConcreteMaterial(Model.ColumnProperties.ConcreteWallProperties.Concrete),
                LongitudinalReinforcement = GetReinforcementMaterial(Model.ColumnProperties.ConcreteWallProperties.LongitudinalReinforcement),
                PrimaryRebarNet = GetRebarNet(Model.ColumnProperties.ConcreteWallProperties.PrimaryRebarNet),
                SecondaryRebarNet = GetRebarNet(Model.ColumnProperties.ConcreteWallProperties.SecondaryRebarNet)
            };
        }

        /// <summary>
        /// Copies diameter, spacing, the auto-spacing flag and the edge distance into a new V12
        /// net. A null input gives null.
        /// </summary>
        private DeprecatedDataModels.V12.Concrete.RebarNet? GetRebarNet(Concrete.RebarNet? rebarNet)
        {
            if (rebarNet is null) return null;

            return new DeprecatedDataModels.V12.Concrete.RebarNet()
            {
                Diameter = rebarNet.Diameter,
                Spacing = rebarNet.Spacing,
                AutoSpacing = rebarNet.AutoSpacing,
                DistanceFromEdge = rebarNet.DistanceFromEdge
            };
        }

        /// <summary>
        /// Builds one V12 layer for each source layer, in order, with diameter, bar count,
        /// auto-spacing flag and edge distance copied. A null list gives null, and an empty list
        /// gives an empty list.
        /// </summary>
        private List<DeprecatedDataModels.V12.Concrete.RebarLayer>? GetRebarLayers(List<Concrete.RebarLayer>? rebarLayers)
        {
            if (rebarLayers is null) return null;

            var list = new List<DeprecatedDataModels.V12.Concrete.RebarLayer>();
            foreach (var rebarLayer in rebarLayers)
            {
                list.Add(new DeprecatedDataModels.V12.Concrete.RebarLayer
                {
                    Diameter = rebarLayer.Diameter,
                    NumberOfRebars = rebarLayer.NumberOfRebars,
                    AutoSpacing = rebarLayer.AutoSpacing,
                    DistanceFromEdge = rebarLayer.DistanceFromEdge
                });
            }
            return list;
        }

        private void SetDesignSettings()
        {
            if (Model.DesignSettings is null) return;

            // Built in a local first: the partial safety factors for concrete, steel and timber,
            // including the fire and accidental variants, are copied unchanged. Seven enum
            // settings are then mapped by name, and each one throws on a value outside its named
            // members.
            var designSettings = new DeprecatedDataModels.V12.Settings.DesignSettings
            {
                ConcreteGammaC = Model.DesignSettings.ConcreteGammaC,
                ConcreteGammaS = Model.DesignSettings.ConcreteGammaS,
                ConcreteGammaCE = Model.DesignSettings.ConcreteGammaCE,
                ExposedToPrecipitationAndSolarRadiation = Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation,
                SteelGammaM0 = Model.DesignSettings.SteelGammaM0,
                SteelGammaM1 = Model.DesignSettings.SteelGammaM1,
                SteelGammaMFireALS = Model.DesignSettings.SteelGammaMFireALS,
                TimberGammaMGlulam = Model.DesignSettings.TimberGammaMGlulam,
                TimberGammaMSolid = Model.DesignSettings.TimberGammaMSolid,
                TimberGammaMLVL = Model.DesignSettings.TimberGammaMLVL,
                TimberGammaMFireALS = Model.DesignSettings.TimberGammaMFireALS,
                ConcreteGammaCEFireALS = Model.DesignSettings.ConcreteGammaCEFireALS,
                ConcreteGammaCFire = Model.DesignSettings.ConcreteGammaCFire,
                ConcreteGammaCALS = Model.DesignSettings.ConcreteGammaCALS,
                ConcreteGammaSFireALS = Model.DesignSettings.ConcreteGammaSFireALS,
                ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,

                DesignCode = Model.DesignSettings.DesignCode switch
                {
                    Settings.DesignCode.Eurocode => DesignCode.Eurocode,
                    Settings.DesignCode.EurocodeDKNA => DesignCode.EurocodeDKNA,
                    Settings.DesignCode.EurocodeSSNA => DesignCode.EurocodeSSNA,
                    null => null,
                    _ => throw new Exception("Unknown DesignCode")
                },

                CharacteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
                {
                    Settings.CharacteristicSnowLoadOptions.Between1_2 => CharacteristicSnowLoadOptions.Between1_2,
                    Settings.CharacteristicSnowLoadOptions.Between2_3 => CharacteristicSnowLoadOptions.Between2_3,
                    Settings.CharacteristicSnowLoadOptions.Above3 => CharacteristicSnowLoadOptions.Above3,
                    null => null,
                    _ => throw new Exception("Unknown CharacteristicSnowLoadOptions")
                },

                CotTheta = Model.DesignSettings.CotTheta,
                RelativeHumidity = Model.DesignSettings.RelativeHumidity,

                UseRebarsInCompression = Model.DesignSettings.UseRebarsInCompression switch
                {
                    Settings.UseRebarsInCompressionOptions.Yes => UseRebarsInCompressionOptions.Yes,
                    Settings.UseRebarsInCompressionOptions.No => UseRebarsInCompressionOptions.No,
                    Settings.UseRebarsInCompressionOptions.Auto => UseRebarsInCompressionOptions.Auto,
                    null => null,
                    _ => throw new Exception("Unknown UseRebarsInCompressionOptions")
                },
                ConsequenceClass = Model.DesignSettings.ConsequenceClass switch
                {
                    Settings.ConsequenceClass.CC1 => DeprecatedDataModels.V12.Settings.ConsequenceClass.CC1,
                    Settings.ConsequenceClass.CC2 => DeprecatedDataModels.V12.Settings.ConsequenceClass.CC2,
                    Settings.ConsequenceClass.CC3 => DeprecatedDataModels.V12.Settings.ConsequenceClass.CC3,
                    null => null,
                    _ => throw new Exception("Unknown ConsequenceClass")
                },
                SafetyClass = Model.DesignSettings.SafetyClass switch
                {
                    Settings.SafetyClass.Class1 => DeprecatedDataModels.V12.Settings.SafetyClass.Class1,
                    Settings.SafetyClass.Class2 => DeprecatedDataModels.V12.Settings.SafetyClass.Class2,
                    Settings.SafetyClass.Class3 => DeprecatedDataModels.V12.Settings.SafetyClass.Class3,
                    null => null,
                    _ => throw new Exception("Unknown SafetyClass")
                },
                ServiceClass = Model.DesignSettings.ServiceClass switch
                {
                    Settings.ServiceClass.ServiceClass1 => DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass1,
                    Settings.ServiceClass.ServiceClass2 => DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass2,
                    Settings.ServiceClass.ServiceClass3 => DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass3,
                    null => null,
                    _ => throw new Exception("Unknown ServiceClass")
                },
                SiteLocation = Model.DesignSettings.SiteLocation switch
                {
                    Settings.SiteLocation.CENMemberStateBelow1000m => DeprecatedDataModels.V12.Settings.SiteLocation.CENMemberStateBelow1000m,
                    Settings.SiteLocation.CENMemberStateAbove1000m => DeprecatedDataModels.V12.Settings.SiteLocation.CENMemberStateAbove1000m,
                    Settings.SiteLocation.FinlandIcelandNorwaySweden => DeprecatedDataModels.V12.Settings.SiteLocation.FinlandIcelandNorwaySweden,
                    null => null,
                    _ => throw new Exception("Unknown SiteLocation")
                }
            };

            // Assigned only after every mapping in the initializer has succeeded, so an unknown
            // value in any of the seven enums leaves DataModel.DesignSettings unassigned.
            DataModel.DesignSettings = designSettings;
        }

        private void SetBucklingSettings()
        {
            if (Model.BucklingSettings is null) return;

            // Copies the twist restraint flag, the Z-axis restraint and both length factors
            // unchanged. The Y-axis restraint, both load attack points and both concrete buckling
            // methods are mapped by name. For example, YAxisRestrained TopRestraint becomes the
            // V12 TopRestraint.
            var bucklingSettings = new DeprecatedDataModels.V12.Settings.BucklingSettings
            {
                TwistRestrained = Model.BucklingSettings.TwistRestrained,
                YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.YAxisLoadAttackPoint),
                ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.ZAxisLoadAttackPoint),
                YAxisRestrained = Model.BucklingSettings.YAxisRestrained switch
                {
                    Settings.BucklingAxisRestraint.Free => BucklingAxisRestraint.Free,
                    Settings.BucklingAxisRestraint.Restraint => BucklingAxisRestraint.Restraint,
                    Settings.BucklingAxisRestraint.TopRestraint => BucklingAxisRestraint.TopRestraint,
                    Settings.BucklingAxisRestraint.BottomRestraint => BucklingAxisRestraint.BottomRestraint,
                    null => null,
                    _ => throw new Exception("Unknown WeakAxisRestraint")
                },
                ZAxisRestrained = Model.BucklingSettings.ZAxisRestrained,
                ConcreteBucklingMethod = Model.BucklingSettings.ConcreteBucklingMethod switch
                {
                    Concrete.ConcreteBucklingMethod.GeneralMethod => ConcreteBucklingMethod.GeneralMethod,
                    Concrete.ConcreteBucklingMethod.GeneralMethodManual => ConcreteBucklingMethod.GeneralMethodManual,
                    null => null,
                    _ => throw new Exception("Unknown buckling method")
                },
                ConcreteBucklingMethodFire = Model.BucklingSettings.ConcreteBucklingMethodFire switch
                {
                    Concrete.ConcreteBucklingMethod.GeneralMethod => ConcreteBucklingMethod.GeneralMethod,
                    Concrete.ConcreteBucklingMethod.GeneralMethodManual => ConcreteBucklingMethod.GeneralMethodManual,
                    null => null,
                    _ => throw new Exception("Unknown buckling method")
                },
                LFactor = Model.BucklingSettings.LFactor,
                LFactorFire = Model.BucklingSettings.LFactorFire
            };

            // Like the design settings, this is assigned only after the whole initializer has
            // succeeded.
            DataModel.BucklingSettings = bucklingSettings;
        }

        /// <summary>
        /// Used for both the Y-axis and Z-axis attack points. Top, Middle and Bottom map by name,
        /// null stays null, and any other value throws "Unknown LoadAttackPoint".
        /// </summary>
        private LoadAttackPoint? GetLoadAttackPoint(Settings.LoadAttackPoint? loadAttackPoint) => loadAttackPoint switch
        {
            Settings.LoadAttackPoint.Top => LoadAttackPoint.Top,
            Settings.LoadAttackPoint.Middle => LoadAttackPoint.Middle,
            Settings.LoadAttackPoint.Bottom => LoadAttackPoint.Bottom,
            null => null,
            _ => throw new Exception("Unknown LoadAttackPoint")
        };

        private void SetDocumentationSettings()
        {
            if (Model.DocumentationSettings is null) return;

            // Stays null when the source has no data points, so a missing list is not turned into
            // an empty one.
            List<double>? dataPoints = null;
            if (Model.DocumentationSettings.DataPoints is not null)
            {
                // The List constructor copies the elements into a new list. For example, [0.0,
                // 0.5, 1.0] becomes a separate list with the same three values, and later changes
                // to either list do not show up in the other.
                dataPoints = new List<double>(Model.DocumentationSettings.DataPoints);
            }

            // Copies the title, description, the nine header slots, the header image and every
            // show-details flag unchanged. DataPoints uses the copied list from above.
            DataModel.DocumentationSettings = new DeprecatedDataModels.V12.Settings.DocumentationSettings()
            {
                DataPoints = dataPoints,
                Description = Model.DocumentationSettings.Description,
                DocumentTitle = Model.DocumentationSettings.DocumentTitle,
                ShowCalculationDetailsFire = Model.DocumentationSettings.ShowCalculationDetailsFire,
                ShowCalculationDetailsSLS = Model.DocumentationSettings.ShowCalculationDetailsSLS,
                ShowCalculationDetailsULS = Model.DocumentationSettings.ShowCalculationDetailsULS,
                ShowDetailedLoadCombinationInfo = Model.DocumentationSettings.ShowDetailedLoadCombinationInfo,
                HeaderBottomCenter = Model.DocumentationSettings.HeaderBottomCenter,
                HeaderBottomLeft = Model.DocumentationSettings.HeaderBottomLeft,
                HeaderBottomRight = Model.DocumentationSettings.HeaderBottomRight,
                HeaderImage = Model.DocumentationSettings.HeaderImage,
                HeaderMiddleCenter = Model.DocumentationSettings.HeaderMiddleCenter,
                HeaderMiddleLeft = Model.DocumentationSettings.HeaderMiddleLeft,
                HeaderMiddleRight = Model.DocumentationSettings.HeaderMiddleRight,
                HeaderTopCenter = Model.DocumentationSettings.HeaderTopCenter,
                HeaderTopLeft = Model.DocumentationSettings.HeaderTopLeft,
                HeaderTopRight = Model.DocumentationSettings.HeaderTopRight,
                ShowCaracteristicReactions = Model.DocumentationSettings.ShowCaracteristicReactions
            };
        }
    }
}
