/*
 * Converts a V12 DaldaVo data model into two other model shapes: ToV13 builds the top-level
 * DaldaVo.DataModels model and ToV11 builds the V11 model. Each extension method creates a private
 * adapter that holds the source as Model and a newly constructed target as DataModel, then calls
 * BuildDataModel. BuildDataModel runs a fixed sequence of Set methods, and each one fills one
 * section of the target. The Set methods hand nested objects to Get helpers that return either a
 * new target object or null. Enum values are translated by name through switch expressions that
 * pass null through and throw on any unlisted value, so one bad value aborts the whole conversion.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V12.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;

namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Extensions
{
    /// <summary>
    /// The class is internal and static, so the two conversion methods work as extension methods on
    /// the V12 model only inside this assembly. Both adapters are private nested classes, so no
    /// outside code can create one or see a target that is only partly built.
    /// </summary>
    internal static class DaldaVoDataModelExtensions
    {
        /// <summary>
        /// Returns a newly built model of the top-level type. A new adapter is created for every
        /// call, so each call yields its own target object and no state is kept between
        /// conversions. If an enum switch meets an unlisted value, the exception leaves this method
        /// and the caller gets no model at all.
        /// </summary>
        internal static DaldaVo.DataModels.DaldaVoDataModel ToV13(this DaldaVoDataModel model)
        {
            // The null check on the source runs here and not in BuildDataModel. The Model property
            // initializer runs during construction, so a null model throws ArgumentNullException
            // before any section is read.
            V13Adapter dataModelAdapter = new(model);
            return dataModelAdapter.BuildDataModel();
        }
        /// <summary>
        /// Converts in the other direction and produces a V11 model by the same section-by-section
        /// walk that ToV13 uses. Values are copied and enums are translated by name. The design
        /// settings are the one place where the fields do not line up one to one; see
        /// V11Adapter.SetDesignSettings.
        /// </summary>
        internal static DeprecatedDataModels.V11.DaldaVoDataModel ToV11(this DaldaVoDataModel model)
        {
            // As in ToV13, every call gets its own adapter. A null source fails while the adapter
            // is being constructed, and an unlisted enum value fails inside BuildDataModel, so no
            // half-filled V11 model reaches the caller.
            V11Adapter dataModelAdapter = new(model);
            return dataModelAdapter.BuildDataModel();
        }

        /// <summary>
        /// Holds one source and one target for a single conversion. The primary constructor
        /// parameter is read only through the Model property initializer, so the property is the
        /// only path to the source. DataModel starts as a default-constructed top-level model. A
        /// section whose source is null is never assigned and keeps whatever value that constructor
        /// gives it.
        /// </summary>
        private class V13Adapter(DaldaVoDataModel model)
        {
            /// <summary>
            /// Every Set method writes into this target. It is created once per adapter and
            /// BuildDataModel returns this same instance. Calling BuildDataModel a second time
            /// would overwrite the sections of this object and would not create a new one.
            /// </summary>
            private DaldaVo.DataModels.DaldaVoDataModel DataModel { get; } = new();
            /// <summary>
            /// The ?? throw form rejects a null source at construction. Every Set method reads
            /// Model members without its own null check and depends on this guard.
            /// </summary>
            private DaldaVoDataModel Model { get; } = model ?? throw new ArgumentNullException(nameof(model));

            /// <summary>
            /// Each Set method reads only Model and writes a different property of DataModel, so
            /// none of them needs another to have run first. The order only decides which exception
            /// appears first when several sections hold unlisted enum values. A new section of the
            /// model also needs a Set call added here; without one, that section is silently left
            /// at the target's default.
            /// </summary>
            internal DaldaVo.DataModels.DaldaVoDataModel BuildDataModel()
            {
                SetSupports();
                SetLoadGroups();
                SetLoadCases();
                SetULSLoadCombinations();
                SetSLSLoadCombinations();
                SetALSLoadCombinations();
                SetFireLoadCombinations();

                SetFireSettings();
                SetColumnProperties();
                SetDesignSettings();
                SetBucklingSettings();
                SetDocumentationSettings();

                return DataModel;
            }
            /// <summary>
            /// A null source list returns before anything is written, so DataModel.Supports keeps
            /// its default. An empty source list produces a new empty list, which keeps the
            /// difference between absent and empty. Supports are copied in source order. Location
            /// and Comment pass through unchanged, and each of the six displacement and rotation
            /// conditions goes through GetSupportCondition.
            /// </summary>
            private void SetSupports()
            {
                if (Model.Supports == null)
                    return;

                // The list is created only after the null check, so it replaces any value the
                // target's constructor put in Supports, and it is filled in the loop below.
                DataModel.Supports = [];
                foreach (Supports.Support support in Model.Supports)
                {
                    DataModel.Supports.Add(new()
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
            }

            /// <summary>
            /// A null condition comes back as null. Otherwise a new condition is built whose Type
            /// is mapped by name and whose SpringStiffness is copied as is, whatever the Type. A
            /// Fixed condition that carries a stiffness keeps that number. A condition with a null
            /// Type still gives a non-null object that carries its stiffness.
            /// </summary>
            private DaldaVo.DataModels.Supports.SupportCondition? GetSupportCondition(SupportCondition? supportCondition)
            {
                if (supportCondition == null)
                    return null;

                // Free, Fixed and Spring map to the target values of the same name, and null stays
                // null. Any other value, such as an integer cast to SupportConditionType outside
                // these three, throws with the message "Invalid support condition type", and the
                // exception ends the whole build.
                DaldaVo.DataModels.Supports.SupportConditionType? type = supportCondition.Type switch
                {
                    SupportConditionType.Free => DaldaVo.DataModels.Supports.SupportConditionType.Free,
                    SupportConditionType.Fixed => DaldaVo.DataModels.Supports.SupportConditionType.Fixed,
                    SupportConditionType.Spring => DaldaVo.DataModels.Supports.SupportConditionType.Spring,
                    null => null,
                    _ =>  throw new Exception("Invalid support condition type")
                };

                return new DaldaVo.DataModels.Supports.SupportCondition
                {
                    Type = type,
                    SpringStiffness = supportCondition.SpringStiffness
                };
            }

            /// <summary>
            /// Follows the same null-versus-empty rule as the other list sections. For each group,
            /// two switch expressions translate Type and CustomLoadDuration. The three custom psi
            /// factors are copied unchanged, nulls included, so a group with no custom factors
            /// still has none in the target.
            /// </summary>
            private void SetLoadGroups()
            {
                if (Model.LoadGroups == null)
                    return;

                DataModel.LoadGroups = [];
                foreach (LoadGroup loadGroup in Model.LoadGroups)
                {
                    // The switch lists fourteen named load group types, each mapped to the target
                    // value of the same name. A new value added to the source enum needs an arm
                    // here. Without one, a model that uses it fails with "Unknown LoadGroupType".
                    DaldaVo.DataModels.LoadGroups.LoadGroupType? type = loadGroup.Type switch
                    {
                        LoadGroupType.PermanentLoad => DaldaVo.DataModels.LoadGroups.LoadGroupType.PermanentLoad,
                        LoadGroupType.DeadLoadVariable => DaldaVo.DataModels.LoadGroups.LoadGroupType.DeadLoadVariable,
                        LoadGroupType.SnowLoad => DaldaVo.DataModels.LoadGroups.LoadGroupType.SnowLoad,
                        LoadGroupType.WindLoad => DaldaVo.DataModels.LoadGroups.LoadGroupType.WindLoad,
                        LoadGroupType.LiveLoadCategoryA => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryA,
                        LoadGroupType.LiveLoadCategoryB => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryB,
                        LoadGroupType.LiveLoadCategoryC => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryC,
                        LoadGroupType.LiveLoadCategoryD => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryD,
                        LoadGroupType.LiveLoadCategoryE => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryE,
                        LoadGroupType.LiveLoadCategoryF => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryF,
                        LoadGroupType.LiveLoadCategoryG => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryG,
                        LoadGroupType.LiveLoadCategoryH => DaldaVo.DataModels.LoadGroups.LoadGroupType.LiveLoadCategoryH,
                        LoadGroupType.VariableLoad => DaldaVo.DataModels.LoadGroups.LoadGroupType.VariableLoad,
                        LoadGroupType.AccidentalLoad => DaldaVo.DataModels.LoadGroups.LoadGroupType.AccidentalLoad,
                        null => null,
                        _ => throw new Exception("Unknown LoadGroupType"),
                    };
                    // This inline mapping matches the one in GetLoadDuration, but load groups do
                    // not call that helper. A new duration value therefore has to be added in both
                    // places.
                    DaldaVo.DataModels.LoadGroups.LoadDuration? duration = loadGroup.CustomLoadDuration switch
                    {
                        LoadDuration.Permanent => DaldaVo.DataModels.LoadGroups.LoadDuration.Permanent,
                        LoadDuration.LongTerm => DaldaVo.DataModels.LoadGroups.LoadDuration.LongTerm,
                        LoadDuration.MediumTerm => DaldaVo.DataModels.LoadGroups.LoadDuration.MediumTerm,
                        LoadDuration.ShortTerm => DaldaVo.DataModels.LoadGroups.LoadDuration.ShortTerm,
                        LoadDuration.Instantaneous => DaldaVo.DataModels.LoadGroups.LoadDuration.Instantaneous,
                        null => null,
                        _ => throw new Exception("Unknown LoadDuration"),
                    };
                    // Groups keep their source order. Name is copied unchanged, and SetLoadCases
                    // also copies each case's LoadGroup value unchanged, so any matching between
                    // those two values in the source still holds in the target.
                    DataModel.LoadGroups.Add(new()
                    {
                        Name = loadGroup.Name,
                        Type = type,
                        CustomPsi0 = loadGroup.CustomPsi0,
                        CustomPsi1 = loadGroup.CustomPsi1,
                        CustomPsi2 = loadGroup.CustomPsi2,
                        CustomLoadDuration = duration,
                    });
                }
            }
            /// <summary>
            /// Builds one target case for each source case, in order. Each of the three load lists
            /// goes through its own helper, and a helper returns null for a null list. A case
            /// without point loads therefore keeps PointLoads null and does not get an empty list.
            /// LoadGroup and IncludeSelfWeight are copied unchanged.
            /// </summary>
            private void SetLoadCases()
            {
                if (Model.LoadCases == null)
                    return;

                DataModel.LoadCases = [];
                foreach (LoadCase loadCase in Model.LoadCases)
                {
                    DataModel.LoadCases.Add(new()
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
            /// Accepts any IEnumerable, enumerates it once and builds a new list in the same order.
            /// All eight fields are copied with no conversion or check. For example, a load from 0
            /// to 3 with StartLoadZ 2 and EndLoadZ 5 arrives with exactly those numbers, and a
            /// start location greater than the end location is not swapped.
            /// </summary>
            private List<DaldaVo.DataModels.Loads.DistributedLoad>? GetDistributedLoads(IEnumerable<DistributedLoad>? distributedLoads)
            {
                if (distributedLoads == null)
                    return null;

                List<DaldaVo.DataModels.Loads.DistributedLoad> dataModelLoads = [];
                foreach (DistributedLoad load in distributedLoads)
                {
                    dataModelLoads.Add(new()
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
                // The list is returned even when the input had no elements, so an empty source
                // gives an empty list that is not null.
                return dataModelLoads;
            }
            /// <summary>
            /// Copies each point load field for field: the two load components, the two moment
            /// components, Location and Comment. A null input gives null and an empty input gives
            /// an empty list. The numbers pass through unchanged, so a LoadZ of -10 at location 1.5
            /// stays -10 at 1.5.
            /// </summary>
            private List<DaldaVo.DataModels.Loads.PointLoad>? GetPointLoads(IEnumerable<PointLoad>? pointLoads)
            {
                if (pointLoads == null)
                    return null;

                List<DaldaVo.DataModels.Loads.PointLoad> dataModelLoads = [];
                foreach (PointLoad load in pointLoads)
                {
                    dataModelLoads.Add(new()
                    {
                        LoadZ = load.LoadZ,
                        LoadY = load.LoadY,
                        MomentY = load.MomentY,
                        MomentZ = load.MomentZ,
                        Comment = load.Comment,
                        Location = load.Location
                    });
                }
                return dataModelLoads;
            }
            /// <summary>
            /// The parameter is named pointLoads but its elements are AxialPointLoad. Load and the
            /// two eccentricities are copied as they are, so an EccentricityY of 0.05 stays 0.05,
            /// and nothing recomputes a moment from load times eccentricity. Order and the
            /// null-versus-empty rule match the other load helpers.
            /// </summary>
            private List<DaldaVo.DataModels.Loads.AxialPointLoad>? GetAxialPointLoads(IEnumerable<AxialPointLoad>? pointLoads)
            {
                if (pointLoads == null)
                    return null;

                List<DaldaVo.DataModels.Loads.AxialPointLoad> dataModelLoads = [];
                foreach (AxialPointLoad load in pointLoads)
                {
                    dataModelLoads.Add(new()
                    {
                        Load = load.Load,
                        EccentricityY = load.EccentricityY,
                        EccentricityZ = load.EccentricityZ,
                        Comment = load.Comment,
                        Location = load.Location
                    });
                }
                return dataModelLoads;
            }
            /// <summary>
            /// Each ULS combination keeps its Name, and Imperfection, LoadDuration and the
            /// case-factor list go through the shared helpers. The serviceability check fields on
            /// LoadCombination are not read here, so only these four common fields reach the ULS
            /// target, whatever the source holds in the others.
            /// </summary>
            private void SetULSLoadCombinations()
            {
                if (Model.ULSLoadCombinations == null)
                    return;

                DataModel.ULSLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.ULSLoadCombinations)
                {
                    DataModel.ULSLoadCombinations.Add(new()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    });
                }
            }
            /// <summary>
            /// This is the only combination set that copies the serviceability fields: four check
            /// flags and three limits. Each field is copied on its own. A DeflectionLimit is
            /// carried whatever DeflectionCheck holds, and no limit is checked against its flag.
            /// </summary>
            private void SetSLSLoadCombinations()
            {
                if (Model.SLSLoadCombinations == null)
                    return;

                DataModel.SLSLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.SLSLoadCombinations)
                {
                    DataModel.SLSLoadCombinations.Add(new()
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
            /// Has the same shape as the ULS set. Only Name, Imperfection, LoadDuration and the
            /// case-factor list are copied, and a null source list leaves the target's ALS list at
            /// its default.
            /// </summary>
            private void SetALSLoadCombinations()
            {
                if (Model.ALSLoadCombinations == null)
                    return;

                DataModel.ALSLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.ALSLoadCombinations)
                {
                    DataModel.ALSLoadCombinations.Add(new()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    });
                }
            }
            /// <summary>
            /// Fire combinations carry the same four common fields as ULS and ALS. Fire exposure,
            /// fire time and the calculation method are not part of a combination; SetFireSettings
            /// converts them as a separate section.
            /// </summary>
            private void SetFireLoadCombinations()
            {
                if (Model.FireLoadCombinations == null)
                    return;

                DataModel.FireLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.FireLoadCombinations)
                {
                    DataModel.FireLoadCombinations.Add(new()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    });
                }
            }
            /// <summary>
            /// All four combination sets share this helper. StrongAxis, WeakAxis and None map by
            /// name. None is not the same as null: None becomes the target's None, while a missing
            /// value stays null. Any other value throws "Unknown ImperfectionType".
            /// </summary>
            private DaldaVo.DataModels.LoadCombinations.ImperfectionType? GetImperfectionType(ImperfectionType? imperfectionType)
            {
                return imperfectionType switch
                {
                    ImperfectionType.StrongAxis => DaldaVo.DataModels.LoadCombinations.ImperfectionType.StrongAxis,
                    ImperfectionType.WeakAxis => DaldaVo.DataModels.LoadCombinations.ImperfectionType.WeakAxis,
                    ImperfectionType.None => DaldaVo.DataModels.LoadCombinations.ImperfectionType.None,
                    null => null,
                    _ => throw new Exception("Unknown ImperfectionType"),
                };
            }
            /// <summary>
            /// Used for combinations only. The target type lives in the load groups namespace, so
            /// groups and combinations share one target enum for duration. Instantaneous, for
            /// example, maps to Instantaneous, null stays null and an unlisted value throws
            /// "Unknown LoadDuration".
            /// </summary>
            private DaldaVo.DataModels.LoadGroups.LoadDuration? GetLoadDuration(LoadDuration? loadDuration)
            {
                return loadDuration switch
                {
                    LoadDuration.Permanent => DaldaVo.DataModels.LoadGroups.LoadDuration.Permanent,
                    LoadDuration.LongTerm => DaldaVo.DataModels.LoadGroups.LoadDuration.LongTerm,
                    LoadDuration.MediumTerm => DaldaVo.DataModels.LoadGroups.LoadDuration.MediumTerm,
                    LoadDuration.ShortTerm => DaldaVo.DataModels.LoadGroups.LoadDuration.ShortTerm,
                    LoadDuration.Instantaneous => DaldaVo.DataModels.LoadGroups.LoadDuration.Instantaneous,
                    null => null,
                    _ => throw new Exception("Unknown LoadDuration"),
                };
            }
            /// <summary>
            /// Each pair is copied unchanged, and LoadCase is not looked up among the converted
            /// load cases. A pair holding a case value and factor 1.35 keeps 1.35. Two entries for
            /// the same case stay as two separate entries, and a null input stays null.
            /// </summary>
            private List<DaldaVo.DataModels.LoadCombinations.LoadCaseAndFactor>? GetLoadCaseAndFactors(IEnumerable<LoadCaseAndFactor>? loadCaseAndFactors)
            {
                if (loadCaseAndFactors == null)
                    return null;

                // Despite the variable name, every pair from the input is added; nothing is
                // filtered, sorted or merged.
                List<DaldaVo.DataModels.LoadCombinations.LoadCaseAndFactor> cleanLoadCaseAndFactors = [];
                foreach (LoadCaseAndFactor loadCaseAndFactor in loadCaseAndFactors)
                {
                    cleanLoadCaseAndFactors.Add(new()
                    {
                        LoadCase = loadCaseAndFactor.LoadCase,
                        Factor = loadCaseAndFactor.Factor
                    });
                }
                return cleanLoadCaseAndFactors;
            }
            /// <summary>
            /// Returns early when the fire section is absent. The two enums are translated first
            /// and then one new settings object is built. FireTime and FireTemperature are both
            /// copied whatever calculation method is selected, so a model set to FireTime still
            /// brings its FireTemperature value across.
            /// </summary>
            private void SetFireSettings()
            {
                if (Model.FireSettings == null)
                    return;

                // StandardFire and ExternalFire map by name and null stays null. Any other value
                // throws "Unknown FireType" before the settings object is created, so a failed
                // fire section writes nothing to the target.
                DaldaVo.DataModels.Settings.FireType? type = Model.FireSettings.FireType switch
                {
                    FireType.StandardFire => DaldaVo.DataModels.Settings.FireType.StandardFire,
                    FireType.ExternalFire => DaldaVo.DataModels.Settings.FireType.ExternalFire,
                    null => null,
                    _ => throw new Exception("Unknown FireType"),
                };
                // FireTime and FireTemperature are the two listed calculation methods. An unlisted
                // value throws "Unknown SteelFireCalculationMethod", again before anything is
                // assigned to DataModel.
                DaldaVo.DataModels.Settings.SteelFireCalculationMethod? method = Model.FireSettings.FireCalculationMethod switch
                {
                    SteelFireCalculationMethod.FireTime => DaldaVo.DataModels.Settings.SteelFireCalculationMethod.FireTime,
                    SteelFireCalculationMethod.FireTemperature => DaldaVo.DataModels.Settings.SteelFireCalculationMethod.FireTemperature,
                    null => null,
                    _ => throw new Exception("Unknown SteelFireCalculationMethod"),
                };

                // The four exposure flags for top, right, bottom and left are copied one by one,
                // with no check that at least one side is exposed.
                DataModel.FireSettings = new()
                {
                    FireTime = Model.FireSettings.FireTime,
                    FireType = type,
                    TopFireExposed = Model.FireSettings.TopFireExposed,
                    RightSideFireExposed = Model.FireSettings.RightSideFireExposed,
                    BottomFireExposed = Model.FireSettings.BottomFireExposed,
                    LeftSideFireExposed = Model.FireSettings.LeftSideFireExposed,
                    FireCalculationMethod = method,
                    FireTemperature = Model.FireSettings.FireTemperature
                };
            }
            /// <summary>
            /// Translates ColumnType and then calls all six property getters, whichever column type
            /// is chosen. A model marked SteelColumn that also holds concrete wall properties keeps
            /// both in the target, because the column type filters nothing here. Each getter
            /// returns null when its own source section is null.
            /// </summary>
            private void SetColumnProperties()
            {
                if (Model.ColumnProperties == null)
                    return;

                // Six column types are listed: steel, timber, rectangular and round concrete
                // column, concrete wall and concrete beam. Null stays null, and any other value
                // throws "Unknown ColumnType" before any getter runs.
                DaldaVo.DataModels.ColumnType? type = Model.ColumnProperties.ColumnType switch
                {
                    ColumnType.SteelColumn => DaldaVo.DataModels.ColumnType.SteelColumn,
                    ColumnType.TimberColumn => DaldaVo.DataModels.ColumnType.TimberColumn,
                    ColumnType.RectangularConcreteColumn => DaldaVo.DataModels.ColumnType.RectangularConcreteColumn,
                    ColumnType.RoundConcreteColumn => DaldaVo.DataModels.ColumnType.RoundConcreteColumn,
                    ColumnType.ConcreteWall => DaldaVo.DataModels.ColumnType.ConcreteWall,
                    ColumnType.ConcreteBeam => DaldaVo.DataModels.ColumnType.ConcreteBeam,
                    null => null,
                    _ => throw new Exception("Unknown ColumnType"),
                };

                // The getters run in initializer order, but none depends on another. Each one
                // reads its own branch of Model.ColumnProperties.
                DataModel.ColumnProperties = new()
                {
                    ColumnType = type,
                    SteelColumnProperties = GetSteelColumnProperties(),
                    ConcreteWallProperties = GetConcreteWallProperties(),
                    RectangularConcreteColumnProperties = GetRectangularConcreteColumnProperties(),
                    RoundConcreteColumnProperties = GetRoundConcreteColumnProperties(),
                    ConcreteBeamProperties = GetConcreteBeamProperties(),
                    TimberColumnProperties = GetTimberColumnProperties()
                };
            }

            /// <summary>
            /// Checks ColumnProperties again, so this getter works even when called without the
            /// guard in SetColumnProperties. SectionName is copied even when the grade is missing,
            /// which gives a properties object whose SteelGrade is null.
            /// </summary>
            private DaldaVo.DataModels.Steel.SteelColumnProperties? GetSteelColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.SteelColumnProperties == null)
                    return null;

                // The grade starts as null, so a missing source grade arrives as null and not as
                // an empty material. When present, it copies Name, YieldStress and YoungsModulus.
                DaldaVo.DataModels.Steel.SteelMaterial? steelGrade = null;
                if (Model.ColumnProperties.SteelColumnProperties.SteelGrade != null)
                {
                    steelGrade = new()
                    {
                        Name = Model.ColumnProperties.SteelColumnProperties.SteelGrade.Name,
                        YieldStress = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YieldStress,
                        YoungsModulus = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YoungsModulus
                    };
                }

                return new DaldaVo.DataModels.Steel.SteelColumnProperties()
                {
                    SectionName = Model.ColumnProperties.SteelColumnProperties.SectionName,
                    SteelGrade = steelGrade,
                };
            }
            /// <summary>
            /// Built like the steel getter, but the timber material carries Name plus fourteen
            /// material values. The four LVL edge and flat strengths are copied for every timber
            /// type, not only for LVL, so a Glulam grade keeps whatever LVL values it holds.
            /// </summary>
            private DaldaVo.DataModels.Timber.TimberColumnProperties? GetTimberColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.TimberColumnProperties == null)
                    return null;

                DaldaVo.DataModels.Timber.TimberMaterial? timberGrade = null;
                if (Model.ColumnProperties.TimberColumnProperties.TimberGrade != null)
                {
                    timberGrade = new()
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
                        CharacteristicFlatShearStrengthLVL = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicFlatShearStrengthLVL,
                    };
                    // Type is set after the initializer and only when a grade exists. SolidTimber,
                    // Glulam and LVL map by name and null stays null. An unlisted type throws
                    // "Unknown TimberType", which drops the grade already built together with the
                    // whole conversion.
                    timberGrade.Type = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Type switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Timber.TimberType.SolidTimber => DaldaVo.DataModels.Timber.TimberType.SolidTimber,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Timber.TimberType.Glulam => DaldaVo.DataModels.Timber.TimberType.Glulam,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Timber.TimberType.LVL => DaldaVo.DataModels.Timber.TimberType.LVL,
                        null => null,
                        _ => throw new Exception("Unknown TimberType"),
                    };
                }

                return new DaldaVo.DataModels.Timber.TimberColumnProperties()
                {
                    SectionName = Model.ColumnProperties.TimberColumnProperties.SectionName,
                    TimberGrade = timberGrade,
                };
            }
            /// <summary>
            /// Geometry, cover, bar counts and bar diameters are copied unchanged. Concrete,
            /// stirrups and longitudinal reinforcement go through the shared helpers and each may
            /// come out null on its own. With 4 side bars and 3 top-and-bottom bars, the target
            /// holds 4 and 3, and no total is derived.
            /// </summary>
            private DaldaVo.DataModels.Concrete.RectangularConcreteColumnProperties? GetRectangularConcreteColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.RectangularConcreteColumnProperties == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.RectangularConcreteColumnProperties()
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
            /// The source property is ConcreteBeamProperties and the target type is
            /// RectangularConcreteBeamProperties. The top and bottom layer lists are converted
            /// separately, so either may be null while the other is filled. The three covers are
            /// copied individually, as are FourLeggedStirrups, depth and width.
            /// </summary>
            private DaldaVo.DataModels.Concrete.RectangularConcreteBeamProperties? GetConcreteBeamProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.ConcreteBeamProperties == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.RectangularConcreteBeamProperties()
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
            /// All four concrete element getters share this helper. A null material gives null.
            /// AggregateSize, Name and CompressiveStrength are copied, and AggregateType and
            /// CementClass are translated inside the initializer. An unlisted aggregate or cement
            /// class throws and aborts the build.
            /// </summary>
            private DaldaVo.DataModels.Concrete.ConcreteMaterial? GetConcreteMaterial(Concrete.ConcreteMaterial? concreteMaterial)
            {
                if (concreteMaterial == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.ConcreteMaterial()
                {
                    AggregateSize = concreteMaterial.AggregateSize,
                    Name = concreteMaterial.Name,
                    CompressiveStrength = concreteMaterial.CompressiveStrength,
                    AggregateType = concreteMaterial.AggregateType switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ConcreteAggregate.Siliceous => DaldaVo.DataModels.Concrete.ConcreteAggregate.Siliceous,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ConcreteAggregate.Calcareous => DaldaVo.DataModels.Concrete.ConcreteAggregate.Calcareous,
                        null => null,
                        _ => throw new Exception("Unknown ConcreteAggregate"),
                    },
                    CementClass = concreteMaterial.CementClass switch
                    {
                        Concrete.CementClass.ClassS => DaldaVo.DataModels.Concrete.CementClass.ClassS,
                        Concrete.CementClass.ClassN => DaldaVo.DataModels.Concrete.CementClass.ClassN,
                        Concrete.CementClass.ClassR => DaldaVo.DataModels.Concrete.CementClass.ClassR,
                        null => null,
                        _ => throw new Exception("Unknown CementClass"),
                    }
                };
            }
            /// <summary>
            /// Diameter and Spacing are copied. The stirrup material goes through
            /// GetReinforcementMaterial, so it can be null while the stirrups themselves exist.
            /// </summary>
            private DaldaVo.DataModels.Concrete.Stirrups? GetStirrups(Concrete.Stirrups? stirrups)
            {
                if (stirrups == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.Stirrups()
                {
                    Diameter = stirrups.Diameter,
                    Spacing = stirrups.Spacing,
                    Material = GetReinforcementMaterial(stirrups.Material),
                };
            }
            /// <summary>
            /// Used both for longitudinal reinforcement and for stirrup material. Name,
            /// YoungsModulus and YieldStrength are copied, and Type maps HotRolled, ColdWorked and
            /// Quenched by name. Null stays null and any other value throws "Unknown
            /// ReinforcementType".
            /// </summary>
            private DaldaVo.DataModels.Concrete.ReinforcementMaterial? GetReinforcementMaterial(Concrete.ReinforcementMaterial? reinforcement)
            {
                if (reinforcement == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.ReinforcementMaterial()
                {
                    Name = reinforcement.Name,
                    YoungsModulus = reinforcement.YoungsModulus,
                    YieldStrength = reinforcement.YieldStrength,
                    Type = reinforcement.Type switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ReinforcementType.HotRolled => DaldaVo.DataModels.Concrete.ReinforcementType.HotRolled,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ReinforcementType.ColdWorked => DaldaVo.DataModels.Concrete.ReinforcementType.ColdWorked,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ReinforcementType.Quenched => DaldaVo.DataModels.Concrete.ReinforcementType.Quenched,
                        null => null,
                        _ => throw new Exception("Unknown ReinforcementType"),
                    }
                };
            }
            /// <summary>
            /// Diameter, Cover, RebarDiameter and NumberRebars are copied, so a column with 8 bars
            /// of diameter 16 arrives with 8 and 16, and no spacing around the circle is computed.
            /// The three nested objects go through the shared helpers.
            /// </summary>
            private DaldaVo.DataModels.Concrete.RoundConcreteColumnProperties? GetRoundConcreteColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.RoundConcreteColumnProperties == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.RoundConcreteColumnProperties()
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
            /// The primary and secondary rebar nets are converted separately, so one can be null
            /// while the other is present. Thickness and Cover are copied unchanged.
            /// </summary>
            private DaldaVo.DataModels.Concrete.ConcreteWallProperties? GetConcreteWallProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.ConcreteWallProperties == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.ConcreteWallProperties()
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
            /// Spacing and AutoSpacing are both copied, so an explicit spacing is kept even when
            /// AutoSpacing is set. Neither value is recomputed, and DistanceFromEdge passes
            /// through.
            /// </summary>
            private DaldaVo.DataModels.Concrete.RebarNet? GetRebarNet(Concrete.RebarNet? rebarNet)
            {
                if (rebarNet == null)
                    return null;

                return new DaldaVo.DataModels.Concrete.RebarNet()
                {
                    Diameter = rebarNet.Diameter,
                    Spacing = rebarNet.Spacing,
                    AutoSpacing = rebarNet.AutoSpacing,
                    DistanceFromEdge = rebarNet.DistanceFromEdge
                };
            }
            /// <summary>
            /// Takes a List rather than an IEnumerable, because the beam model exposes lists. Layer
            /// order is kept, so the first top layer stays first. NumberOfRebars, Diameter,
            /// AutoSpacing and DistanceFromEdge are copied per layer.
            /// </summary>
            private List<DaldaVo.DataModels.Concrete.RebarLayer>? GetRebarLayers(List<Concrete.RebarLayer>? rebarLayers)
            {
                if (rebarLayers == null)
                    return null;

                List<DaldaVo.DataModels.Concrete.RebarLayer> dataModelRebarLayers = [];
                foreach (Concrete.RebarLayer rebarLayer in rebarLayers)
                {
                    dataModelRebarLayers.Add(new()
                    {
                        Diameter = rebarLayer.Diameter,
                        NumberOfRebars = rebarLayer.NumberOfRebars,
                        AutoSpacing = rebarLayer.AutoSpacing,
                        DistanceFromEdge = rebarLayer.DistanceFromEdge
                    });
                }
                return dataModelRebarLayers;
            }
            /// <summary>
            /// The partial factors are copied one to one by name, including the fire and ALS
            /// variants and ConcreteGammaCALS. CotTheta and RelativeHumidity pass through, and
            /// seven enum settings are translated inline. One unlisted value in any of them throws
            /// and ends the whole conversion, even when the load sections were fine.
            /// </summary>
            private void SetDesignSettings()
            {
                if (Model.DesignSettings == null)
                    return;

                // A new settings object replaces the target's default. Each factor keeps its
                // number, so a ConcreteGammaC of 1.5 stays 1.5, and no factor is checked or given
                // a default when null.
                DataModel.DesignSettings = new()
                {
                    ConcreteGammaC = Model.DesignSettings.ConcreteGammaC,
                    ConcreteGammaS = Model.DesignSettings.ConcreteGammaS,
                    ConcreteGammaCE = Model.DesignSettings.ConcreteGammaCE,
                    ExposedToPrecipitationAndSolarRadiation = Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation,
                    SteelGammaM0 = Model.DesignSettings.SteelGammaM0,
                    SteelGammaM1 = Model.DesignSettings.SteelGammaM1,
                    SteelGammaMFireALS = Model.DesignSettings.SteelGammaMFireALS,
                    TimberGammaMGlulam = Model.DesignSettings.TimberGammaMGlulam,
                    TimberGammaMLVL = Model.DesignSettings.TimberGammaMLVL,
                    TimberGammaMSolid = Model.DesignSettings.TimberGammaMSolid,
                    TimberGammaMFireALS = Model.DesignSettings.TimberGammaMFireALS,
                    ConcreteGammaCEFireALS = Model.DesignSettings.ConcreteGammaCEFireALS,
                    ConcreteGammaCFire = Model.DesignSettings.ConcreteGammaCFire,
                    ConcreteGammaCALS = Model.DesignSettings.ConcreteGammaCALS,
                    ConcreteGammaSFireALS = Model.DesignSettings.ConcreteGammaSFireALS,
                    ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,
                    DesignCode = Model.DesignSettings.DesignCode switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.DesignCode.Eurocode => DaldaVo.DataModels.Settings.DesignCode.Eurocode,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.DesignCode.EurocodeDKNA => DaldaVo.DataModels.Settings.DesignCode.EurocodeDKNA,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.DesignCode.EurocodeSSNA => DaldaVo.DataModels.Settings.DesignCode.EurocodeSSNA,
                        null => null,
                        _ => throw new Exception("Unknown DesignCode"),
                    },
                    CharacteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.CharacteristicSnowLoadOptions.Between1_2 => DaldaVo.DataModels.Settings.CharacteristicSnowLoadOptions.Between1_2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.CharacteristicSnowLoadOptions.Between2_3 => DaldaVo.DataModels.Settings.CharacteristicSnowLoadOptions.Between2_3,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.CharacteristicSnowLoadOptions.Above3 => DaldaVo.DataModels.Settings.CharacteristicSnowLoadOptions.Above3,
                        null => null,
                        _ => throw new Exception("Unknown CharacteristicSnowLoadOptions")
                    },
                    CotTheta = Model.DesignSettings.CotTheta,
                    RelativeHumidity = Model.DesignSettings.RelativeHumidity,
                    UseRebarsInCompression = Model.DesignSettings.UseRebarsInCompression switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.UseRebarsInCompressionOptions.Yes => DaldaVo.DataModels.Settings.UseRebarsInCompressionOptions.Yes,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.UseRebarsInCompressionOptions.No => DaldaVo.DataModels.Settings.UseRebarsInCompressionOptions.No,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.UseRebarsInCompressionOptions.Auto => DaldaVo.DataModels.Settings.UseRebarsInCompressionOptions.Auto,
                        null => null,
                        _ => throw new Exception("Unknown UseRebarsInCompressionOptions"),
                    },
                    ConsequenceClass = Model.DesignSettings.ConsequenceClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ConsequenceClass.CC1 => DaldaVo.DataModels.Settings.ConsequenceClass.CC1,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ConsequenceClass.CC2 => DaldaVo.DataModels.Settings.ConsequenceClass.CC2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ConsequenceClass.CC3 => DaldaVo.DataModels.Settings.ConsequenceClass.CC3,
                        null => null,
                        _ => throw new Exception("Unknown ConsequenceClass"),
                    },
                    SafetyClass = Model.DesignSettings.SafetyClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SafetyClass.Class1 => DaldaVo.DataModels.Settings.SafetyClass.Class1,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SafetyClass.Class2 => DaldaVo.DataModels.Settings.SafetyClass.Class2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SafetyClass.Class3 => DaldaVo.DataModels.Settings.SafetyClass.Class3,
                        null => null,
                        _ => throw new Exception("Unknown SafetyClass"),
                    },
                    ServiceClass = Model.DesignSettings.ServiceClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass1 => DaldaVo.DataModels.Settings.ServiceClass.ServiceClass1,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass2 => DaldaVo.DataModels.Settings.ServiceClass.ServiceClass2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass3 => DaldaVo.DataModels.Settings.ServiceClass.ServiceClass3,
                        null => null,
                        _ => throw new Exception("Unknown ServiceClass"),
                    },
                    SiteLocation = Model.DesignSettings.SiteLocation switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SiteLocation.CENMemberStateBelow1000m => DaldaVo.DataModels.Settings.SiteLocation.CENMemberStateBelow1000m,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SiteLocation.CENMemberStateAbove1000m => DaldaVo.DataModels.Settings.SiteLocation.CENMemberStateAbove1000m,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SiteLocation.FinlandIcelandNorwaySweden => DaldaVo.DataModels.Settings.SiteLocation.FinlandIcelandNorwaySweden,
                        null => null,
                        _ => throw new Exception("Unknown SiteLocation"),
                    },
                };
            }
            /// <summary>
            /// TwistRestrained and ZAxisRestrained are copied without a mapping switch.
            /// YAxisRestrained goes through an inline switch over four restraint values, and both
            /// load attack points use GetLoadAttackPoint. An unlisted Y-axis value throws with the
            /// message "Unknown WeakAxisRestraint", which is the text to search for when tracing
            /// that failure.
            /// </summary>
            private void SetBucklingSettings()
            {
                if (Model.BucklingSettings == null)
                    return;

                DataModel.BucklingSettings = new()
                {
                    TwistRestrained = Model.BucklingSettings.TwistRestrained,
                    YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.YAxisLoadAttackPoint),
                    ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.ZAxisLoadAttackPoint),
                    YAxisRestrained = Model.BucklingSettings.YAxisRestrained switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.Free => DaldaVo.DataModels.Settings.BucklingAxisRestraint.Free,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.Restraint => DaldaVo.DataModels.Settings.BucklingAxisRestraint.Restraint,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.TopRestraint => DaldaVo.DataModels.Settings.BucklingAxisRestraint.TopRestraint,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.BottomRestraint => DaldaVo.DataModels.Settings.BucklingAxisRestraint.BottomRestraint,
                        null => null,
                        _ => throw new Exception("Unknown WeakAxisRestraint"),
                    },
                    ZAxisRestrained = Model.BucklingSettings.ZAxisRestrained
                };
            }
            /// <summary>
            /// Serves both the Y and the Z load attack point. Top, Middle and Bottom map by name,
            /// null stays null and anything else throws "Unknown LoadAttackPoint".
            /// </summary>
            private DaldaVo.DataModels.Settings.LoadAttackPoint? GetLoadAttackPoint(LoadAttackPoint? loadAttackPoint)
            {
                return loadAttackPoint switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.LoadAttackPoint.Top => DaldaVo.DataModels.Settings.LoadAttackPoint.Top,
                    DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.LoadAttackPoint.Middle => DaldaVo.DataModels.Settings.LoadAttackPoint.Middle,
                    DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.LoadAttackPoint.Bottom => DaldaVo.DataModels.Settings.LoadAttackPoint.Bottom,
                    null => null,
                    _ => throw new Exception("Unknown LoadAttackPoint"),
                };
            }
            /// <summary>
            /// DataPoints is copied into a new List&lt;double&gt; with a spread, so later changes
            /// to the target list do not touch the source collection. A null source stays null and
            /// an empty one gives an empty list. The title, description, header fields and show
            /// flags are then assigned directly.
            /// </summary>
            private void SetDocumentationSettings()
            {
                if (Model.DocumentationSettings == null)
                    return;

                // Starting from null keeps a missing source list as null in the target and not as
                // an empty list.
                List<double>? datapoints = null;
                if (Model.DocumentationSettings.DataPoints != null)
                {
                    datapoints = [.. Model.DocumentationSettings.DataPoints];
                }
                // Fields keep their source spelling on the target side, ShowCaracteristicReactions
                // included, so each line is a plain name-for-name assignment.
                DataModel.DocumentationSettings = new()
                {
                    DataPoints = datapoints,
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
                    ShowCaracteristicReactions = Model.DocumentationSettings.ShowCaracteristicReactions,
                };
            }
        }
        /// <summary>
        /// Builds a V11 model from the V12 source. It follows V13Adapter method by method, but
        /// every target type comes from the V11 namespaces, while the source types are still the
        /// V12 ones imported at the top. The one place where fields do not line up is
        /// SetDesignSettings.
        /// </summary>
        private class V11Adapter(DaldaVoDataModel model)
        {
            /// <summary>
            /// The V11 target, created once with the adapter and returned by BuildDataModel. A null
            /// section in the source leaves the matching property at the V11 constructor's value.
            /// </summary>
            private DeprecatedDataModels.V11.DaldaVoDataModel DataModel { get; } = new();
            /// <summary>
            /// Rejects a null source during construction. None of the Set methods below checks
            /// Model for null itself.
            /// </summary>
            private DaldaVoDataModel Model { get; } = model ?? throw new ArgumentNullException(nameof(model));

            /// <summary>
            /// Uses the same sequence as the V13 builder. The sections are independent, so the
            /// order only affects which unlisted enum value is reported first when there are
            /// several.
            /// </summary>
            internal DeprecatedDataModels.V11.DaldaVoDataModel BuildDataModel()
            {
                SetSupports();
                SetLoadGroups();
                SetLoadCases();
                SetULSLoadCombinations();
                SetSLSLoadCombinations();
                SetALSLoadCombinations();
                SetFireLoadCombinations();

                SetFireSettings();
                SetColumnProperties();
                SetDesignSettings();
                SetBucklingSettings();
                SetDocumentationSettings();

                return DataModel;
            }
            /// <summary>
            /// Copies each V12 support into the V11 list in order. A null list is skipped and an
            /// empty list becomes an empty V11 list. The six conditions go through the V11
            /// GetSupportCondition.
            /// </summary>
            private void SetSupports()
            {
                if (Model.Supports == null)
                    return;

                DataModel.Supports = [];
                foreach (Supports.Support support in Model.Supports)
                {
                    DataModel.Supports.Add(new()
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
            }

            /// <summary>
            /// Maps Free, Fixed and Spring onto the V11 enum and copies SpringStiffness unchanged.
            /// For example, a Spring condition with stiffness 5000 becomes a V11 Spring with 5000.
            /// A null Type still gives a condition object.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Supports.SupportCondition? GetSupportCondition(SupportCondition? supportCondition)
            {
                if (supportCondition == null)
                    return null;

                DaldaVo.DataModels.DeprecatedDataModels.V11.Supports.SupportConditionType? type = supportCondition.Type switch
                {
                    SupportConditionType.Free => DaldaVo.DataModels.DeprecatedDataModels.V11.Supports.SupportConditionType.Free,
                    SupportConditionType.Fixed => DaldaVo.DataModels.DeprecatedDataModels.V11.Supports.SupportConditionType.Fixed,
                    SupportConditionType.Spring => DaldaVo.DataModels.DeprecatedDataModels.V11.Supports.SupportConditionType.Spring,
                    null => null,
                    _ => throw new Exception("Invalid support condition type")
                };

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Supports.SupportCondition
                {
                    Type = type,
                    SpringStiffness = supportCondition.SpringStiffness
                };
            }

            /// <summary>
            /// Each of the fourteen listed V12 load group types maps to the V11 value of the same
            /// name, so the V11 enum must contain all of them. A V12 value without an arm here
            /// throws "Unknown LoadGroupType". The psi factors and Name are copied as is.
            /// </summary>
            private void SetLoadGroups()
            {
                if (Model.LoadGroups == null)
                    return;

                DataModel.LoadGroups = [];
                foreach (LoadGroup loadGroup in Model.LoadGroups)
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType? type = loadGroup.Type switch
                    {
                        LoadGroupType.PermanentLoad => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.PermanentLoad,
                        LoadGroupType.DeadLoadVariable => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.DeadLoadVariable,
                        LoadGroupType.SnowLoad => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.SnowLoad,
                        LoadGroupType.WindLoad => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.WindLoad,
                        LoadGroupType.LiveLoadCategoryA => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryA,
                        LoadGroupType.LiveLoadCategoryB => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryB,
                        LoadGroupType.LiveLoadCategoryC => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryC,
                        LoadGroupType.LiveLoadCategoryD => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryD,
                        LoadGroupType.LiveLoadCategoryE => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryE,
                        LoadGroupType.LiveLoadCategoryF => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryF,
                        LoadGroupType.LiveLoadCategoryG => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryG,
                        LoadGroupType.LiveLoadCategoryH => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.LiveLoadCategoryH,
                        LoadGroupType.VariableLoad => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.VariableLoad,
                        LoadGroupType.AccidentalLoad => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadGroupType.AccidentalLoad,
                        null => null,
                        _ => throw new Exception("Unknown LoadGroupType"),
                    };
                    // Repeats the V11 GetLoadDuration mapping inline. A new duration value has to
                    // be added here and in that helper.
                    DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration? duration = loadGroup.CustomLoadDuration switch
                    {
                        LoadDuration.Permanent => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.Permanent,
                        LoadDuration.LongTerm => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.LongTerm,
                        LoadDuration.MediumTerm => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.MediumTerm,
                        LoadDuration.ShortTerm => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.ShortTerm,
                        LoadDuration.Instantaneous => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.Instantaneous,
                        null => null,
                        _ => throw new Exception("Unknown LoadDuration"),
                    };
                    // Groups are added in source order. LoadGroup values on the cases are copied
                    // verbatim in SetLoadCases, so names keep the same form on both sides.
                    DataModel.LoadGroups.Add(new()
                    {
                        Name = loadGroup.Name,
                        Type = type,
                        CustomPsi0 = loadGroup.CustomPsi0,
                        CustomPsi1 = loadGroup.CustomPsi1,
                        CustomPsi2 = loadGroup.CustomPsi2,
                        CustomLoadDuration = duration,
                    });
                }
            }
            /// <summary>
            /// Converts each case with the three V11 load helpers. Each helper keeps a null list as
            /// null, and IncludeSelfWeight is copied.
            /// </summary>
            private void SetLoadCases()
            {
                if (Model.LoadCases == null)
                    return;

                DataModel.LoadCases = [];
                foreach (LoadCase loadCase in Model.LoadCases)
                {
                    DataModel.LoadCases.Add(new()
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
            /// Builds V11 distributed loads with the same eight fields and the same order. A load
            /// with StartLoadY 1 and EndLoadY 4 keeps 1 and 4, and nothing is interpolated or
            /// split.
            /// </summary>
            private List<DaldaVo.DataModels.DeprecatedDataModels.V11.Loads.DistributedLoad>? GetDistributedLoads(IEnumerable<DistributedLoad>? distributedLoads)
            {
                if (distributedLoads == null)
                    return null;

                List<DaldaVo.DataModels.DeprecatedDataModels.V11.Loads.DistributedLoad> dataModelLoads = [];
                foreach (DistributedLoad load in distributedLoads)
                {
                    dataModelLoads.Add(new()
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
                return dataModelLoads;
            }
            /// <summary>
            /// Copies the force, moment, location and comment fields into V11 point loads one by
            /// one. A null input gives null and an empty input gives an empty list.
            /// </summary>
            private List<DaldaVo.DataModels.DeprecatedDataModels.V11.Loads.PointLoad>? GetPointLoads(IEnumerable<PointLoad>? pointLoads)
            {
                if (pointLoads == null)
                    return null;

                List<DaldaVo.DataModels.DeprecatedDataModels.V11.Loads.PointLoad> dataModelLoads = [];
                foreach (PointLoad load in pointLoads)
                {
                    dataModelLoads.Add(new()
                    {
                        LoadZ = load.LoadZ,
                        LoadY = load.LoadY,
                        MomentY = load.MomentY,
                        MomentZ = load.MomentZ,
                        Comment = load.Comment,
                        Location = load.Location
                    });
                }
                return dataModelLoads;
            }
            /// <summary>
            /// Copies Load, the two eccentricities, Comment and Location into V11 axial point loads
            /// in source order.
            /// </summary>
            private List<DaldaVo.DataModels.DeprecatedDataModels.V11.Loads.AxialPointLoad>? GetAxialPointLoads(IEnumerable<AxialPointLoad>? pointLoads)
            {
                if (pointLoads == null)
                    return null;

                List<DaldaVo.DataModels.DeprecatedDataModels.V11.Loads.AxialPointLoad> dataModelLoads = [];
                foreach (AxialPointLoad load in pointLoads)
                {
                    dataModelLoads.Add(new()
                    {
                        Load = load.Load,
                        EccentricityY = load.EccentricityY,
                        EccentricityZ = load.EccentricityZ,
                        Comment = load.Comment,
                        Location = load.Location
                    });
                }
                return dataModelLoads;
            }
            /// <summary>
            /// V11 ULS combinations receive only Name, Imperfection, LoadDuration and the
            /// case-factor pairs; the serviceability fields are not read.
            /// </summary>
            private void SetULSLoadCombinations()
            {
                if (Model.ULSLoadCombinations == null)
                    return;

                DataModel.ULSLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.ULSLoadCombinations)
                {
                    DataModel.ULSLoadCombinations.Add(new()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    });
                }
            }
            /// <summary>
            /// Only the SLS set carries the check flags and limits into V11. A CrackWidthLimit of
            /// 0.3, for example, is copied whatever CrackWidthCheck holds.
            /// </summary>
            private void SetSLSLoadCombinations()
            {
                if (Model.SLSLoadCombinations == null)
                    return;

                DataModel.SLSLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.SLSLoadCombinations)
                {
                    DataModel.SLSLoadCombinations.Add(new()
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
            /// The V11 ALS list gets the same four common fields as ULS and Fire. A null source
            /// list leaves it at its default.
            /// </summary>
            private void SetALSLoadCombinations()
            {
                if (Model.ALSLoadCombinations == null)
                    return;

                DataModel.ALSLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.ALSLoadCombinations)
                {
                    DataModel.ALSLoadCombinations.Add(new()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    });
                }
            }
            /// <summary>
            /// Fire combinations keep the four common fields. Fire exposure data comes across
            /// through SetFireSettings.
            /// </summary>
            private void SetFireLoadCombinations()
            {
                if (Model.FireLoadCombinations == null)
                    return;

                DataModel.FireLoadCombinations = [];
                foreach (LoadCombination loadCombination in Model.FireLoadCombinations)
                {
                    DataModel.FireLoadCombinations.Add(new()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                    });
                }
            }
            /// <summary>
            /// Maps StrongAxis, WeakAxis and None onto the V11 enum. None and null stay distinct,
            /// and any other value throws.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations.ImperfectionType? GetImperfectionType(ImperfectionType? imperfectionType)
            {
                return imperfectionType switch
                {
                    ImperfectionType.StrongAxis => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations.ImperfectionType.StrongAxis,
                    ImperfectionType.WeakAxis => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations.ImperfectionType.WeakAxis,
                    ImperfectionType.None => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations.ImperfectionType.None,
                    null => null,
                    _ => throw new Exception("Unknown ImperfectionType"),
                };
            }
            /// <summary>
            /// Shared by the four V11 combination sets. The target enum sits in the V11 load groups
            /// namespace, the same enum that the inline switch in SetLoadGroups produces.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration? GetLoadDuration(LoadDuration? loadDuration)
            {
                return loadDuration switch
                {
                    LoadDuration.Permanent => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.Permanent,
                    LoadDuration.LongTerm => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.LongTerm,
                    LoadDuration.MediumTerm => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.MediumTerm,
                    LoadDuration.ShortTerm => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.ShortTerm,
                    LoadDuration.Instantaneous => DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups.LoadDuration.Instantaneous,
                    null => null,
                    _ => throw new Exception("Unknown LoadDuration"),
                };
            }
            /// <summary>
            /// Copies each case-factor pair into V11 unchanged. Duplicates stay, order stays, and
            /// no factor is scaled.
            /// </summary>
            private List<DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations.LoadCaseAndFactor>? GetLoadCaseAndFactors(IEnumerable<LoadCaseAndFactor>? loadCaseAndFactors)
            {
                if (loadCaseAndFactors == null)
                    return null;

                List<DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations.LoadCaseAndFactor> cleanLoadCaseAndFactors = [];
                foreach (LoadCaseAndFactor loadCaseAndFactor in loadCaseAndFactors)
                {
                    cleanLoadCaseAndFactors.Add(new()
                    {
                        LoadCase = loadCaseAndFactor.LoadCase,
                        Factor = loadCaseAndFactor.Factor
                    });
                }
                return cleanLoadCaseAndFactors;
            }
            /// <summary>
            /// Translates FireType and the calculation method into V11 values first, so an unlisted
            /// value throws before DataModel.FireSettings is assigned. Both FireTime and
            /// FireTemperature are then carried across.
            /// </summary>
            private void SetFireSettings()
            {
                if (Model.FireSettings == null)
                    return;

                DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.FireType? type = Model.FireSettings.FireType switch
                {
                    FireType.StandardFire => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.FireType.StandardFire,
                    FireType.ExternalFire => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.FireType.ExternalFire,
                    null => null,
                    _ => throw new Exception("Unknown FireType"),
                };
                DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SteelFireCalculationMethod? method = Model.FireSettings.FireCalculationMethod switch
                {
                    SteelFireCalculationMethod.FireTime => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SteelFireCalculationMethod.FireTime,
                    SteelFireCalculationMethod.FireTemperature => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SteelFireCalculationMethod.FireTemperature,
                    null => null,
                    _ => throw new Exception("Unknown SteelFireCalculationMethod"),
                };

                DataModel.FireSettings = new()
                {
                    FireTime = Model.FireSettings.FireTime,
                    FireType = type,
                    TopFireExposed = Model.FireSettings.TopFireExposed,
                    RightSideFireExposed = Model.FireSettings.RightSideFireExposed,
                    BottomFireExposed = Model.FireSettings.BottomFireExposed,
                    LeftSideFireExposed = Model.FireSettings.LeftSideFireExposed,
                    FireCalculationMethod = method,
                    FireTemperature = Model.FireSettings.FireTemperature
                };
            }
            /// <summary>
            /// Translates ColumnType into V11 and calls all six V11 property getters whatever the
            /// type, so several filled property sections survive together.
            /// </summary>
            private void SetColumnProperties()
            {
                if (Model.ColumnProperties == null)
                    return;

                DaldaVo.DataModels.DeprecatedDataModels.V11.ColumnType? type = Model.ColumnProperties.ColumnType switch
                {
                    ColumnType.SteelColumn => DaldaVo.DataModels.DeprecatedDataModels.V11.ColumnType.SteelColumn,
                    ColumnType.TimberColumn => DaldaVo.DataModels.DeprecatedDataModels.V11.ColumnType.TimberColumn,
                    ColumnType.RectangularConcreteColumn => DaldaVo.DataModels.DeprecatedDataModels.V11.ColumnType.RectangularConcreteColumn,
                    ColumnType.RoundConcreteColumn => DaldaVo.DataModels.DeprecatedDataModels.V11.ColumnType.RoundConcreteColumn,
                    ColumnType.ConcreteWall => DaldaVo.DataModels.DeprecatedDataModels.V11.ColumnType.ConcreteWall,
                    ColumnType.ConcreteBeam => DaldaVo.DataModels.DeprecatedDataModels.V11.ColumnType.ConcreteBeam,
                    null => null,
                    _ => throw new Exception("Unknown ColumnType"),
                };

                DataModel.ColumnProperties = new()
                {
                    ColumnType = type,
                    SteelColumnProperties = GetSteelColumnProperties(),
                    ConcreteWallProperties = GetConcreteWallProperties(),
                    RectangularConcreteColumnProperties = GetRectangularConcreteColumnProperties(),
                    RoundConcreteColumnProperties = GetRoundConcreteColumnProperties(),
                    ConcreteBeamProperties = GetConcreteBeamProperties(),
                    TimberColumnProperties = GetTimberColumnProperties()
                };
            }

            /// <summary>
            /// Builds a V11 steel properties object whenever the source has one. The grade is
            /// converted only when present, and SectionName is copied either way.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Steel.SteelColumnProperties? GetSteelColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.SteelColumnProperties == null)
                    return null;

                DaldaVo.DataModels.DeprecatedDataModels.V11.Steel.SteelMaterial? steelGrade = null;
                if (Model.ColumnProperties.SteelColumnProperties.SteelGrade != null)
                {
                    steelGrade = new()
                    {
                        Name = Model.ColumnProperties.SteelColumnProperties.SteelGrade.Name,
                        YieldStress = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YieldStress,
                        YoungsModulus = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YoungsModulus
                    };
                }

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Steel.SteelColumnProperties()
                {
                    SectionName = Model.ColumnProperties.SteelColumnProperties.SectionName,
                    SteelGrade = steelGrade,
                };
            }
            /// <summary>
            /// Copies Name plus fourteen material values into the V11 timber material, the LVL
            /// strengths included, whatever the timber type is.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Timber.TimberColumnProperties? GetTimberColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.TimberColumnProperties == null)
                    return null;

                DaldaVo.DataModels.DeprecatedDataModels.V11.Timber.TimberMaterial? timberGrade = null;
                if (Model.ColumnProperties.TimberColumnProperties.TimberGrade != null)
                {
                    timberGrade = new()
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
                        CharacteristicFlatShearStrengthLVL = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicFlatShearStrengthLVL,
                    };
                    // The arms match on V12 timber types and produce V11 ones. The type is set
                    // only when a grade exists, and an unlisted type throws "Unknown TimberType".
                    timberGrade.Type = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Type switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Timber.TimberType.SolidTimber => DaldaVo.DataModels.DeprecatedDataModels.V11.Timber.TimberType.SolidTimber,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Timber.TimberType.Glulam => DaldaVo.DataModels.DeprecatedDataModels.V11.Timber.TimberType.Glulam,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Timber.TimberType.LVL => DaldaVo.DataModels.DeprecatedDataModels.V11.Timber.TimberType.LVL,
                        null => null,
                        _ => throw new Exception("Unknown TimberType"),
                    };
                }

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Timber.TimberColumnProperties()
                {
                    SectionName = Model.ColumnProperties.TimberColumnProperties.SectionName,
                    TimberGrade = timberGrade,
                };
            }
            /// <summary>
            /// Copies the rectangular column geometry and bar data into V11 and converts concrete,
            /// stirrups and longitudinal reinforcement through the V11 helpers.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RectangularConcreteColumnProperties? GetRectangularConcreteColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.RectangularConcreteColumnProperties == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RectangularConcreteColumnProperties()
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
            /// Converts the beam into the V11 RectangularConcreteBeamProperties. Top and bottom
            /// layers are converted separately, and the three covers and FourLeggedStirrups are
            /// copied.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RectangularConcreteBeamProperties? GetConcreteBeamProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.ConcreteBeamProperties == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RectangularConcreteBeamProperties()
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
            /// Copies AggregateSize, Name and CompressiveStrength. Aggregate and cement class are
            /// matched against their fully qualified V12 enums and mapped to V11 by name, and an
            /// unlisted value throws.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ConcreteMaterial? GetConcreteMaterial(Concrete.ConcreteMaterial? concreteMaterial)
            {
                if (concreteMaterial == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ConcreteMaterial()
                {
                    AggregateSize = concreteMaterial.AggregateSize,
                    Name = concreteMaterial.Name,
                    CompressiveStrength = concreteMaterial.CompressiveStrength,
                    AggregateType = concreteMaterial.AggregateType switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ConcreteAggregate.Siliceous => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ConcreteAggregate.Siliceous,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ConcreteAggregate.Calcareous => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ConcreteAggregate.Calcareous,
                        null => null,
                        _ => throw new Exception("Unknown ConcreteAggregate"),
                    },
                    CementClass = concreteMaterial.CementClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.CementClass.ClassS => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.CementClass.ClassS,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.CementClass.ClassN => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.CementClass.ClassN,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.CementClass.ClassR => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.CementClass.ClassR,
                        null => null,
                        _ => throw new Exception("Unknown CementClass"),
                    }
                };
            }
            /// <summary>
            /// Stirrup diameter and spacing are copied. The material goes through the V11
            /// reinforcement helper, so it may be null on its own.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.Stirrups? GetStirrups(Concrete.Stirrups? stirrups)
            {
                if (stirrups == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.Stirrups()
                {
                    Diameter = stirrups.Diameter,
                    Spacing = stirrups.Spacing,
                    Material = GetReinforcementMaterial(stirrups.Material),
                };
            }
            /// <summary>
            /// Maps HotRolled, ColdWorked and Quenched onto the V11 reinforcement types and copies
            /// Name, YoungsModulus and YieldStrength unchanged.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ReinforcementMaterial? GetReinforcementMaterial(Concrete.ReinforcementMaterial? reinforcement)
            {
                if (reinforcement == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ReinforcementMaterial()
                {
                    Name = reinforcement.Name,
                    YoungsModulus = reinforcement.YoungsModulus,
                    YieldStrength = reinforcement.YieldStrength,
                    Type = reinforcement.Type switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ReinforcementType.HotRolled => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ReinforcementType.HotRolled,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ReinforcementType.ColdWorked => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ReinforcementType.ColdWorked,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete.ReinforcementType.Quenched => DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ReinforcementType.Quenched,
                        null => null,
                        _ => throw new Exception("Unknown ReinforcementType"),
                    }
                };
            }
            /// <summary>
            /// Copies Diameter, Cover, RebarDiameter and NumberRebars into V11 and converts the
            /// three nested objects with the shared V11 helpers.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RoundConcreteColumnProperties? GetRoundConcreteColumnProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.RoundConcreteColumnProperties == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RoundConcreteColumnProperties()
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
            /// Converts the primary and secondary nets independently, and copies Thickness and
            /// Cover.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ConcreteWallProperties? GetConcreteWallProperties()
            {
                if (Model.ColumnProperties == null || Model.ColumnProperties.ConcreteWallProperties == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.ConcreteWallProperties()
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
            /// Copies Diameter, Spacing, AutoSpacing and DistanceFromEdge into a V11 rebar net with
            /// no recomputation.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RebarNet? GetRebarNet(Concrete.RebarNet? rebarNet)
            {
                if (rebarNet == null)
                    return null;

                return new DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RebarNet()
                {
                    Diameter = rebarNet.Diameter,
                    Spacing = rebarNet.Spacing,
                    AutoSpacing = rebarNet.AutoSpacing,
                    DistanceFromEdge = rebarNet.DistanceFromEdge
                };
            }
            /// <summary>
            /// Keeps the layer order and copies the four layer fields into V11 layers. A null list
            /// stays null.
            /// </summary>
            private List<DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RebarLayer>? GetRebarLayers(List<Concrete.RebarLayer>? rebarLayers)
            {
                if (rebarLayers == null)
                    return null;

                List<DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete.RebarLayer> dataModelRebarLayers = [];
                foreach (Concrete.RebarLayer rebarLayer in rebarLayers)
                {
                    dataModelRebarLayers.Add(new()
                    {
                        Diameter = rebarLayer.Diameter,
                        NumberOfRebars = rebarLayer.NumberOfRebars,
                        AutoSpacing = rebarLayer.AutoSpacing,
                        DistanceFromEdge = rebarLayer.DistanceFromEdge
                    });
                }
                return dataModelRebarLayers;
            }
            /// <summary>
            /// Unlike the V13 builder, this one writes the V12 ConcreteGammaCFire value into the
            /// V11 ConcreteGammaCFireALS property. V12 ConcreteGammaCALS has no assignment here, so
            /// it does not reach the V11 model. Every other factor and all seven enum settings map
            /// name for name.
            /// </summary>
            private void SetDesignSettings()
            {
                if (Model.DesignSettings == null)
                    return;

                // A new V11 settings object replaces the default. With ConcreteGammaCFire at 1.0
                // in the source, the target's ConcreteGammaCFireALS reads 1.0.
                DataModel.DesignSettings = new()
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
                    ConcreteGammaCFireALS = Model.DesignSettings.ConcreteGammaCFire,
                    ConcreteGammaSFireALS = Model.DesignSettings.ConcreteGammaSFireALS,
                    ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,
                    DesignCode = Model.DesignSettings.DesignCode switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.DesignCode.Eurocode => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.DesignCode.Eurocode,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.DesignCode.EurocodeDKNA => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.DesignCode.EurocodeDKNA,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.DesignCode.EurocodeSSNA => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.DesignCode.EurocodeSSNA,
                        null => null,
                        _ => throw new Exception("Unknown DesignCode"),
                    },
                    CharacteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.CharacteristicSnowLoadOptions.Between1_2 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.CharacteristicSnowLoadOptions.Between1_2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.CharacteristicSnowLoadOptions.Between2_3 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.CharacteristicSnowLoadOptions.Between2_3,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.CharacteristicSnowLoadOptions.Above3 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.CharacteristicSnowLoadOptions.Above3,
                        null => null,
                        _ => throw new Exception("Unknown CharacteristicSnowLoadOptions")
                    },
                    CotTheta = Model.DesignSettings.CotTheta,
                    RelativeHumidity = Model.DesignSettings.RelativeHumidity,
                    UseRebarsInCompression = Model.DesignSettings.UseRebarsInCompression switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.UseRebarsInCompressionOptions.Yes => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.UseRebarsInCompressionOptions.Yes,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.UseRebarsInCompressionOptions.No => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.UseRebarsInCompressionOptions.No,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.UseRebarsInCompressionOptions.Auto => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.UseRebarsInCompressionOptions.Auto,
                        null => null,
                        _ => throw new Exception("Unknown UseRebarsInCompressionOptions"),
                    },
                    ConsequenceClass = Model.DesignSettings.ConsequenceClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ConsequenceClass.CC1 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.ConsequenceClass.CC1,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ConsequenceClass.CC2 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.ConsequenceClass.CC2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ConsequenceClass.CC3 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.ConsequenceClass.CC3,
                        null => null,
                        _ => throw new Exception("Unknown ConsequenceClass"),
                    },
                    SafetyClass = Model.DesignSettings.SafetyClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SafetyClass.Class1 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SafetyClass.Class1,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SafetyClass.Class2 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SafetyClass.Class2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SafetyClass.Class3 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SafetyClass.Class3,
                        null => null,
                        _ => throw new Exception("Unknown SafetyClass"),
                    },
                    ServiceClass = Model.DesignSettings.ServiceClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass1 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.ServiceClass.ServiceClass1,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass2 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.ServiceClass.ServiceClass2,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.ServiceClass.ServiceClass3 => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.ServiceClass.ServiceClass3,
                        null => null,
                        _ => throw new Exception("Unknown ServiceClass"),
                    },
                    SiteLocation = Model.DesignSettings.SiteLocation switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SiteLocation.CENMemberStateBelow1000m => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SiteLocation.CENMemberStateBelow1000m,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SiteLocation.CENMemberStateAbove1000m => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SiteLocation.CENMemberStateAbove1000m,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.SiteLocation.FinlandIcelandNorwaySweden => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.SiteLocation.FinlandIcelandNorwaySweden,
                        null => null,
                        _ => throw new Exception("Unknown SiteLocation"),
                    },
                };
            }
            /// <summary>
            /// Copies TwistRestrained and ZAxisRestrained directly, maps the four Y-axis restraint
            /// values onto V11, and converts both load attack points through the V11 helper.
            /// </summary>
            private void SetBucklingSettings()
            {
                if (Model.BucklingSettings == null)
                    return;

                DataModel.BucklingSettings = new()
                {
                    TwistRestrained = Model.BucklingSettings.TwistRestrained,
                    YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.YAxisLoadAttackPoint),
                    ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.ZAxisLoadAttackPoint),
                    YAxisRestrained = Model.BucklingSettings.YAxisRestrained switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.Free => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.BucklingAxisRestraint.Free,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.Restraint => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.BucklingAxisRestraint.Restraint,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.TopRestraint => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.BucklingAxisRestraint.TopRestraint,
                        DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.BucklingAxisRestraint.BottomRestraint => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.BucklingAxisRestraint.BottomRestraint,
                        null => null,
                        _ => throw new Exception("Unknown WeakAxisRestraint"),
                    },
                    ZAxisRestrained = Model.BucklingSettings.ZAxisRestrained
                };
            }
            /// <summary>
            /// Top, Middle and Bottom become the V11 values of the same name, null stays null and
            /// anything else throws "Unknown LoadAttackPoint".
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.LoadAttackPoint? GetLoadAttackPoint(LoadAttackPoint? loadAttackPoint)
            {
                return loadAttackPoint switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.LoadAttackPoint.Top => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.LoadAttackPoint.Top,
                    DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.LoadAttackPoint.Middle => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.LoadAttackPoint.Middle,
                    DaldaVo.DataModels.DeprecatedDataModels.V12.Settings.LoadAttackPoint.Bottom => DaldaVo.DataModels.DeprecatedDataModels.V11.Settings.LoadAttackPoint.Bottom,
                    null => null,
                    _ => throw new Exception("Unknown LoadAttackPoint"),
                };
            }
            /// <summary>
            /// Copies DataPoints into a new V11-side list so that the two models do not share one
            /// collection. A null list stays null. The headers, title, description and show flags
            /// are copied directly.
            /// </summary>
            private void SetDocumentationSettings()
            {
                if (Model.DocumentationSettings == null)
                    return;

                List<double>? datapoints = null;
                if (Model.DocumentationSettings.DataPoints != null)
                {
                    datapoints = [.. Model.DocumentationSettings.DataPoints];
                }
                // Each documentation field is assigned by name, so a new field on either model has
                // to be added here by hand.
                DataModel.DocumentationSettings = new()
                {
                    DataPoints = datapoints,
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
                    ShowCaracteristicReactions = Model.DocumentationSettings.ShowCaracteristicReactions,
                };
            }
        }
    }
}
