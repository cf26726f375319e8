/*
 * Converts a V9 DaldaVoModel into a newly built V10 DaldaVoDataModel, field by field, through the
 * ToV10 extension method. ToV10 hands the model to a private V10Adapter. Its BuildDataModel runs
 * one Set step for each section of the V10 model: supports, load groups, load cases, three lists
 * of load combinations, and fire, column, design, buckling and documentation settings. It then
 * returns the object those steps filled. V9 enum values are translated through explicit switches
 * or if chains, and almost every unlisted value raises a plain Exception naming its enum, which
 * aborts the whole conversion. The only state shared between steps is the map from V9 load groups
 * to generated group names: SetLoadGroups writes it and SetLoadCases reads it, which fixes the
 * order of those two calls.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V10;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Timber;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Timber;
namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Extensions
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCase;
    using DaldaVoDataModel = DaldaVo.DataModels.DeprecatedDataModels.V10.DaldaVoDataModel;
    using ColumnProperties = DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnProperties;
    /// <summary>
    /// Extension methods for old data models to be converted to the new data model.
    /// </summary>
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// A new adapter is built for every call, so nothing from one conversion carries into
        /// another. A null model raises ArgumentNullException from the adapter constructor before
        /// any step runs. Any exception thrown by a mapping step propagates out of this method, and
        /// the partly filled result is dropped together with the adapter.
        /// </summary>
        internal static DaldaVoDataModel ToV10(this DaldaVoModel model) => new V10Adapter(model).BuildDataModel();

        /// <summary>
        /// Holds one source model and one target model for a single conversion, and its Set methods
        /// write straight into DataModel. BuildDataModel is therefore meant to run once per
        /// instance. A second call would rebuild every list but would try to add the same load
        /// groups to LoadGroupMapping again, and Dictionary.Add throws ArgumentException on a
        /// duplicate key.
        /// </summary>
        private class V10Adapter
        {
            /// <summary>
            /// Created together with the adapter and filled in place by each Set step;
            /// BuildDataModel returns this same instance rather than a copy.
            /// </summary>
            private DaldaVoDataModel DataModel { get; } = new DaldaVoDataModel();
            /// <summary>
            /// Maps each distinct V9 load group object to the name generated for it in
            /// SetLoadGroups. V10 load cases refer to their group by that name string rather than
            /// by object, so this dictionary links the two. Keys use the default equality comparer
            /// of the V9 group type, the same one Distinct uses when the entries are created, so
            /// every group Distinct yields gets exactly one entry.
            /// </summary>
            private Dictionary<DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases.LoadGroup, string> LoadGroupMapping { get; } = new Dictionary<DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases.LoadGroup, string>();

            internal V10Adapter(DaldaVoModel model)
            {
                // Rejecting null here means no Set step needs its own null check on Model itself,
                // though each still reads nested members without checks.
                Model = model ?? throw new ArgumentNullException(nameof(model));
            }

            private DaldaVoModel Model { get; }

            /// <summary>
            /// Runs the conversion steps in a fixed sequence and returns DataModel. Each step reads
            /// only Model and assigns one section property of DataModel. The one exception is the
            /// load group name map, which links the group and case steps.
            /// </summary>
            internal DaldaVoDataModel BuildDataModel()
            {
                SetSupports();
                // Must run before SetLoadCases. It fills LoadGroupMapping, and SetLoadCases
                // resolves each case's group through the dictionary indexer, which throws
                // KeyNotFoundException for a group with no entry.
                SetLoadGroups();
                SetLoadCases();
                // The ULS, SLS and fire steps copy load case names as strings, not objects, so
                // they do not depend on SetLoadCases and can run in any order relative to it.
                SetULSLoadCombinations();
                SetSLSLoadCombinations();
                SetFireLoadCombinations();
                SetFireSettings();
                SetColumnProperties();
                SetDesignSettings();
                SetBucklingSettings();
                SetDocumentationSettings();
                // By this point every section property has been assigned, because each Set step
                // either assigns its property or throws, and a throw never reaches this return.
                return DataModel;
            }

            private void SetSupports()
            {
                // A new list is assigned even when there are no supports, so DataModel.Supports is
                // not null after this step. A null Model.Supports makes the foreach below throw
                // NullReferenceException.
                DataModel.Supports = new List<Support>();
                foreach (var support in Model.Supports)
                {
                    // V9 names its six restraints by member action and V10 names them by
                    // direction. Elongation becomes X displacement, weak axis deflection Y
                    // displacement, strong axis deflection Z displacement and torsion X rotation.
                    // Rotations pair the other way round from deflections: weak axis rotation goes
                    // to RotationZ and strong axis rotation to RotationY, the same crossing used
                    // for point load moments in GetPointLoads.
                    DataModel.Supports.Add(new Support()
                    {
                        Location = support.Location,
                        DisplacementX = GetSupportCondition(support.ElongationSupport),
                        DisplacementY = GetSupportCondition(support.WeakAxisDeflectionSupport),
                        DisplacementZ = GetSupportCondition(support.StrongAxisDeflectionSupport),
                        RotationZ = GetSupportCondition(support.WeakAxisRotationSupport),
                        RotationY = GetSupportCondition(support.StrongAxisRotationSupport),
                        RotationX = GetSupportCondition(support.TorsionSupport),
                        Comment = support.Comment
                    });
                }
            }

            /// <summary>
            /// Translates one V9 restraint into a new V10 SupportCondition, so supports never share
            /// condition objects. A null argument passes the spring test, because a type pattern
            /// never matches null, and then throws NullReferenceException when its Type is read.
            /// </summary>
            private SupportCondition GetSupportCondition(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports.SupportCondition supportCondition)
            {
                // The spring subtype is tested before Type is looked at, so a spring condition
                // always becomes Spring with its stiffness copied, whatever its Type holds. Only
                // this branch sets SpringStiffness; the fixed and free results leave it unset.
                if (supportCondition is DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports.SpringSupportCondition springSupportCondition)
                {
                    return new SupportCondition()
                    {
                        Type = SupportConditionType.Spring,
                        SpringStiffness = springSupportCondition.SpringStiffness
                    };
                }

                // Fixed is the only non-spring type named; the match is a plain equality test on
                // the V9 enum value.
                if (supportCondition.Type == DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SupportConditionType.Fixed)
                {
                    return new SupportCondition()
                    {
                        Type = DaldaVo.DataModels.DeprecatedDataModels.V10.Supports.SupportConditionType.Fixed
                    };
                }

                // Fallback for every remaining case: any Type other than Fixed, including values
                // not listed anywhere here, becomes Free. Most other enum mappers in this adapter
                // raise an exception instead.
                return new SupportCondition()
                {
                    Type = DaldaVo.DataModels.DeprecatedDataModels.V10.Supports.SupportConditionType.Free
                };
            }

            /// <summary>
            /// Creates one V10 load group for each distinct group referenced by the V9 load cases.
            /// The source is Model.LoadCases, so a group that no case uses is never visited. Names
            /// are generated rather than read from the V9 group. The group type and duration are
            /// mapped by name, and the three custom psi factors are copied as they stand.
            /// </summary>
            private void SetLoadGroups()
            {
                DataModel.LoadGroups = new List<DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroup>();
                // Numbering follows the order in which Distinct yields the groups, which in LINQ
                // to Objects is the order of first use. Example: cases A, B and C with groups g1,
                // g2 and g1 name g1 "Load Group #0" and g2 "Load Group #1", and case C later
                // resolves to "Load Group #0". A case with a null group yields a null entry here,
                // and reading its Type below throws NullReferenceException.
                foreach (var loadGroup in Model.LoadCases.Select(item => item.LoadGroup).Distinct())
                {
                    // Count is read before the new group is added, so names are zero-based and
                    // unique within one build: the first group gets "Load Group #0", the second
                    // "Load Group #1".
                    var newLoadGroup = $"Load Group #{DataModel.LoadGroups.Count}";
                    // Each of the thirteen V9 group types maps to the V10 member of the same name.
                    // Any other value raises "Unknown LoadGroupType" and aborts the whole
                    // conversion, leaving the groups added so far unused.
                    var newLoadGroupType = loadGroup.Type switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.PermanentLoad => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.PermanentLoad,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.DeadLoadVariable => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.DeadLoadVariable,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.SnowLoad => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.SnowLoad,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.WindLoad => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.WindLoad,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryA => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryA,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryB => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryB,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryC => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryC,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryD => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryD,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryE => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryE,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryF => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryF,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryG => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryG,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.LiveLoadCategoryH => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.LiveLoadCategoryH,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadGroupType.VariableLoad => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroupType.VariableLoad,
                        _ => throw new Exception("Unknown LoadGroupType")
                    };
                    // Uses the same five-value duration mapping as GetLoadDuration, written inline
                    // and with no null arm. Any value outside Permanent, LongTerm, MediumTerm,
                    // ShortTerm and Instantaneous raises "Unknown LoadDuration".
                    var newLoadGroupDuration = loadGroup.CustomLoadDuration switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.Permanent => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.Permanent,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.LongTerm => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.LongTerm,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.MediumTerm => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.MediumTerm,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.ShortTerm => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.ShortTerm,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.Instantaneous => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.Instantaneous,
                        _ => throw new Exception("Unknown LoadDuration")
                    };
                    var newLoadsGroup = new DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadGroup()
                    {
                        Name = newLoadGroup,
                        Type = newLoadGroupType,
                        CustomPsi0 = loadGroup.CustomPsi0,
                        CustomPsi1 = loadGroup.CustomPsi1,
                        CustomPsi2 = loadGroup.CustomPsi2,
                        CustomLoadDuration = newLoadGroupDuration
                    };
                    // The key is the V9 group object and the value is the exact name string given
                    // to the new V10 group. SetLoadCases uses this pairing to resolve each case's
                    // group by name.
                    LoadGroupMapping.Add(loadGroup, newLoadGroup);
                    DataModel.LoadGroups.Add(newLoadsGroup);
                }
            }

            /// <summary>
            /// Converts each V9 load case in source order and keeps its name unchanged, because the
            /// load combinations cite cases by that string. The group object is replaced by its
            /// generated name, and the three kinds of loads are converted into fresh lists by the
            /// helpers below.
            /// </summary>
            private void SetLoadCases()
            {
                DataModel.LoadCases = new List<LoadCase>();
                foreach (var loadCase in Model.LoadCases)
                {
                    // The indexer throws KeyNotFoundException for an unmapped group. SetLoadGroups
                    // maps every group drawn from these same cases, so in BuildDataModel's order
                    // every lookup finds its entry. V9 normal point loads become V10 axial point
                    // loads here.
                    DataModel.LoadCases.Add(new LoadCase()
                    {
                        Name = loadCase.Name,
                        LoadGroup = LoadGroupMapping[loadCase.LoadGroup],
                        DistributedLoads = GetDistributedLoads(loadCase.DistributedLoads),
                        PointLoads = GetPointLoads(loadCase.PointLoads),
                        AxialPointLoads = GetAxialPointLoads(loadCase.NormalPointLoads),
                        IncludeSelfWeight = loadCase.IncludeSelfWeight
                    });
                }
            }

            /// <summary>
            /// Builds a new list of V10 distributed loads in source order; an empty input gives an
            /// empty list. Each V9 load holds its span as one Location with Start and End, and each
            /// transverse intensity as a start/end pair. V10 flattens all of these into separate
            /// start and end fields.
            /// </summary>
            private List<DistributedLoad> GetDistributedLoads(IEnumerable<DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads.DistributedLoad> distributedLoads)
            {
                var newDistributedLoads = new List<DistributedLoad>();
                foreach (var distributedLoad in distributedLoads)
                {
                    // The weak axis pair goes to the Y fields and the strong axis pair to Z,
                    // matching the support conversion. The distributed normal load is copied as
                    // one value into AxialLoad, with no start and end split.
                    newDistributedLoads.Add(new DistributedLoad()
                    {
                        AxialLoad = distributedLoad.DistributedNormalLoad,
                        StartLocation = distributedLoad.Location.Start,
                        EndLocation = distributedLoad.Location.End,
                        Comment = distributedLoad.Comment,
                        StartLoadY = distributedLoad.DistributedWeakAxisLoad.Start,
                        EndLoadY = distributedLoad.DistributedWeakAxisLoad.End,
                        StartLoadZ = distributedLoad.DistributedStrongAxisLoad.Start,
                        EndLoadZ = distributedLoad.DistributedStrongAxisLoad.End,
                    });
                }
                return newDistributedLoads;
            }

            /// <summary>
            /// Converts concentrated transverse loads into a new list in source order. Forces
            /// follow the usual pairing, weak axis to Y and strong axis to Z. Moments cross over:
            /// the strong axis moment becomes MomentY and the weak axis moment MomentZ, just as
            /// rotations did in SetSupports.
            /// </summary>
            private List<PointLoad> GetPointLoads(IEnumerable<DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads.PointLoad> pointLoads)
            {
                var newPointLoads = new List<PointLoad>();
                foreach (var pointLoad in pointLoads)
                {
                    newPointLoads.Add(new PointLoad()
                    {
                        LoadZ = pointLoad.StrongAxisLoad,
                        LoadY = pointLoad.WeakAxisLoad,
                        MomentY = pointLoad.StrongAxisMoment,
                        MomentZ = pointLoad.WeakAxisMoment,
                        Comment = pointLoad.Comment,
                        Location = pointLoad.Location
                    });
                }
                return newPointLoads;
            }

            /// <summary>
            /// V9 normal point loads become V10 axial point loads. The load value is copied into
            /// Load, the eccentricities follow the weak to Y and strong to Z pairing, and location
            /// and comment are carried over unchanged.
            /// </summary>
            private List<AxialPointLoad> GetAxialPointLoads(IEnumerable<DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads.NormalPointLoad> pointLoads)
            {
                var newAxialPointLoads = new List<AxialPointLoad>();
                foreach (var pointLoad in pointLoads)
                {
                    newAxialPointLoads.Add(new AxialPointLoad()
                    {
                        Load = pointLoad.NormalLoad,
                        EccentricityY = pointLoad.WeakAxisEccentricity,
                        EccentricityZ = pointLoad.StrongAxisEccentricity,
                        Comment = pointLoad.Comment,
                        Location = pointLoad.Location
                    });
                }
                return newAxialPointLoads;
            }

            /// <summary>
            /// Copies the V9 ULS combinations in order. Each keeps its name, its imperfection, its
            /// optional load duration and its list of load case names with factors. No check is
            /// made here that a cited name matches a converted load case.
            /// </summary>
            private void SetULSLoadCombinations()
            {
                DataModel.ULSLoadCombinations = new List<DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.LoadCombination>();
                foreach (var loadCombination in Model.ULSLoadCombinations)
                {
                    DataModel.ULSLoadCombinations.Add(new DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.LoadCombination()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors)
                    });
                }
            }

            /// <summary>
            /// SLS combinations carry the same four shared fields plus the serviceability checks
            /// and limits for deflection, final deflection, crack width and relative stress. These
            /// go into the same V10 LoadCombination class used for ULS and fire, which leave those
            /// members unset.
            /// </summary>
            private void SetSLSLoadCombinations()
            {
                DataModel.SLSLoadCombinations = new List<DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.LoadCombination>();
                // The explicit element type makes foreach cast each element to SLSLoadCombination
                // so its SLS-only members can be read. An element of any other type in this list
                // raises InvalidCastException.
                foreach (DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCombinations.SLSLoadCombination loadCombination in Model.SLSLoadCombinations)
                {
                    DataModel.SLSLoadCombinations.Add(new DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.LoadCombination()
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
            /// Fire combinations are converted exactly like ULS ones, through the same three
            /// helpers, into their own list.
            /// </summary>
            private void SetFireLoadCombinations()
            {
                DataModel.FireLoadCombinations = new List<DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.LoadCombination>();
                foreach (var loadCombination in Model.FireLoadCombinations)
                {
                    DataModel.FireLoadCombinations.Add(new DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.LoadCombination()
                    {
                        Name = loadCombination.Name,
                        Imperfection = GetImperfectionType(loadCombination.Imperfection),
                        LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                        LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors)
                    });
                }
            }

            /// <summary>
            /// Shared by all three combination lists. StrongAxis, WeakAxis and None map by name,
            /// and any other value throws "Unknown ImperfectionType".
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.ImperfectionType GetImperfectionType(DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ImperfectionType imperfectionType) => imperfectionType switch
            {
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ImperfectionType.StrongAxis => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.ImperfectionType.StrongAxis,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ImperfectionType.WeakAxis => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.ImperfectionType.WeakAxis,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ImperfectionType.None => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations.ImperfectionType.None,
                _ => throw new Exception("Unknown ImperfectionType")
            };

            /// <summary>
            /// A combination's duration is optional, unlike a load group's custom duration: null
            /// maps to null, so a combination without its own duration stays without one. The five
            /// named durations map one to one, and any other value throws.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration? GetLoadDuration(DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration? loadDuration) => loadDuration switch
            {
                null => null,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.Permanent => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.Permanent,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.LongTerm => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.LongTerm,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.MediumTerm => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.MediumTerm,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.ShortTerm => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.ShortTerm,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadDuration.Instantaneous => DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups.LoadDuration.Instantaneous,
                _ => throw new Exception("Unknown LoadDuration")
            };

            /// <summary>
            /// Combinations refer to load cases by name in both versions, so this copy needs no
            /// lookup. The names stay valid because SetLoadCases keeps every case's name. Each pair
            /// becomes a new V10 entry, in order, with its factor copied unchanged.
            /// </summary>
            private List<LoadCaseAndFactor> GetLoadCaseAndFactors(IEnumerable<DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors)
            {
                var newLoadCaseAndFactors = new List<LoadCaseAndFactor>();
                foreach (var loadCaseAndFactor in loadCaseAndFactors)
                {
                    newLoadCaseAndFactors.Add(new LoadCaseAndFactor()
                    {
                        LoadCase = loadCaseAndFactor.LoadCaseName,
                        Factor = loadCaseAndFactor.Factor
                    });
                }
                return newLoadCaseAndFactors;
            }

            /// <summary>
            /// Copies the single fire settings object. Two enums are translated first and the
            /// remaining values are copied. V9's SteelFireCalculationMethod and
            /// SteelFireTemperature are stored under the V10 names FireCalculationMethod and
            /// FireTemperature.
            /// </summary>
            private void SetFireSettings()
            {
                // Only StandardFire and ExternalFire are accepted. Any other value throws before
                // DataModel.FireSettings is assigned, so on failure that property is left
                // untouched.
                FireType fireType = Model.FireSettings.FireType switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.FireType.StandardFire => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.FireType.StandardFire,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.FireType.ExternalFire => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.FireType.ExternalFire,
                    _ => throw new Exception("Unknown FireType")
                };

                // Chooses between FireTime and FireTemperature by name; any other value throws
                // "Unknown SteelFireCalculationMethod".
                SteelFireCalculationMethod steelFireCalculationMethod = Model.FireSettings.SteelFireCalculationMethod switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SteelFireCalculationMethod.FireTime => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SteelFireCalculationMethod.FireTime,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SteelFireCalculationMethod.FireTemperature => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SteelFireCalculationMethod.FireTemperature,
                    _ => throw new Exception("Unknown SteelFireCalculationMethod")
                };

                // The four side exposure flags are copied one for one. Fire time and fire
                // temperature are both copied whichever calculation method is chosen, so the
                // unused value is kept rather than dropped.
                DataModel.FireSettings = new DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.FireSettings()
                {
                    FireTime = Model.FireSettings.FireTime,
                    FireType = fireType,
                    TopFireExposed = Model.FireSettings.TopFireExposed,
                    RightSideFireExposed = Model.FireSettings.RightSideFireExposed,
                    BottomFireExposed = Model.FireSettings.BottomFireExposed,
                    LeftSideFireExposed = Model.FireSettings.LeftSideFireExposed,
                    FireCalculationMethod = steelFireCalculationMethod,
                    FireTemperature = Model.FireSettings.SteelFireTemperature
                };
            }

            /// <summary>
            /// Dispatches on the runtime type of the V9 column properties to one of five overloads.
            /// Each overload builds a complete V10 ColumnProperties with ColumnType set and only
            /// the matching sub-object filled, and assigns it to DataModel, replacing any earlier
            /// value.
            /// </summary>
            private void SetColumnProperties()
            {
                // Cases are tested top to bottom and the first match wins. Each pattern variable
                // has the concrete V9 type, so the compiler binds each call to the matching
                // overload rather than back to this method.
                switch (Model.ColumnProperties)
                {
                    case DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.SteelColumnProperties steelColumnProperties:
                        SetColumnProperties(steelColumnProperties);
                        break;
                    case DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.TimberColumnProperties timberColumnProperties:
                        SetColumnProperties(timberColumnProperties);
                        break;
                    case DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.RectangularConcreteColumnProperties rectangularConcreteColumnProperties:
                        SetColumnProperties(rectangularConcreteColumnProperties);
                        break;
                    case DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.RoundConcreteColumnProperties roundConcreteColumnProperties:
                        SetColumnProperties(roundConcreteColumnProperties);
                        break;
                    case DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.ConcreteWallProperties concreteWallProperties:
                        SetColumnProperties(concreteWallProperties);
                        break;
                    // Null also lands here, because a type pattern never matches null. A model
                    // without column properties therefore fails with "Unknown ColumnProperties".
                    default:
                        throw new Exception("Unknown ColumnProperties");
                }
            }

            /// <summary>
            /// Steel column: the section is kept by name only, and the grade is turned into a V10
            /// SteelMaterial before the column properties are built.
            /// </summary>
            private void SetColumnProperties(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.SteelColumnProperties steelColumnProperties)
            {
                SteelMaterial steelMaterial;
                // A standard grade carries only its name into V10; a custom grade also brings its
                // yield stress and Young's modulus. Null or any other grade type throws "Unknown
                // SteelGrade".
                if (steelColumnProperties.SteelGrade is DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Steel.StandardSteelGrade steelGrade)
                {
                    steelMaterial = new SteelMaterial()
                    {
                        Name = steelGrade.Name
                    };
                }
                else if (steelColumnProperties.SteelGrade is DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Steel.CustomSteelGrade customSteelGrade)
                {
                    steelMaterial = new SteelMaterial()
                    {
                        Name = customSteelGrade.Name,
                        YieldStress = customSteelGrade.YieldStress,
                        YoungsModulus = customSteelGrade.YoungsModulus
                    };
                }
                else
                {
                    throw new Exception("Unknown SteelGrade");
                }

                // ColumnType and the steel sub-object are set together; the sub-property members
                // for the other column kinds are not set here.
                DataModel.ColumnProperties = new ColumnProperties()
                {
                    ColumnType = DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnType.SteelColumn,
                    SteelColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.Steel.SteelColumnProperties()
                    {
                        SectionName = steelColumnProperties.SectionName,
                        SteelGrade = steelMaterial
                    }
                };
            }

            /// <summary>
            /// Timber column, built like the steel case: the section is kept by name and the grade
            /// is turned into a V10 TimberMaterial.
            /// </summary>
            private void SetColumnProperties(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.TimberColumnProperties timberColumnProperties)
            {
                TimberMaterial timberMaterial;
                // A standard timber grade carries only its name. Null or an unlisted grade type
                // throws "Unknown TimberGrade".
                if (timberColumnProperties.TimberGrade is DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Timber.StandardTimberGrade timberGrade)
                {
                    timberMaterial = new TimberMaterial()
                    {
                        Name = timberGrade.Name
                    };
                }
                else if (timberColumnProperties.TimberGrade is DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Timber.CustomTimberGrade customTimberGrade)
                {
                    // A custom grade must be SolidTimber or Glulam. The type is mapped before the
                    // material is created, so an unknown value throws before anything is built.
                    TimberType timberType = customTimberGrade.Type switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.TimberType.SolidTimber => DaldaVo.DataModels.DeprecatedDataModels.V10.Timber.TimberType.SolidTimber,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.TimberType.Glulam => DaldaVo.DataModels.DeprecatedDataModels.V10.Timber.TimberType.Glulam,
                        _ => throw new Exception("Unknown TimberType")
                    };

                    // Every density, strength and stiffness value of the custom grade is copied
                    // unchanged; no value is derived or converted here.
                    timberMaterial = new TimberMaterial()
                    {
                        Name = customTimberGrade.Name,
                        CharacteristicDensity = customTimberGrade.CharacteristicDensity,
                        MeanDensity = customTimberGrade.MeanDensity,
                        CharacteristicBendingStrength = customTimberGrade.CharacteristicBendingStrength,
                        CharacteristicCompressionStrength = customTimberGrade.CharacteristicCompressionStrength,
                        CharacteristicShearStrength = customTimberGrade.CharacteristicShearStrength,
                        CharacteristicYoungsModulus = customTimberGrade.CharacteristicYoungsModulus,
                        CharacteristicShearModulus = customTimberGrade.CharacteristicShearModulus,
                        YoungsModulus = customTimberGrade.YoungsModulus,
                        ShearModulus = customTimberGrade.ShearModulus,
                        Type = timberType,
                        CharacteristicTensileStrength = customTimberGrade.CharacteristicTensileStrength
                    };
                }
                else
                {
                    throw new Exception("Unknown TimberGrade");
                }
                // Same wholesale replacement as the steel case, with ColumnType TimberColumn and
                // only TimberColumnProperties filled.
                DataModel.ColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnProperties()
                {
                    ColumnType = DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnType.TimberColumn,
                    TimberColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.Timber.TimberColumnProperties()
                    {
                        SectionName = timberColumnProperties.SectionName,
                        TimberGrade = timberMaterial
                    }
                };
            }

            /// <summary>
            /// Rectangular concrete column: geometry, cover, bar counts and bar diameters are
            /// copied unchanged. Concrete, stirrups and longitudinal bars go through the shared
            /// material helpers below, which the round column and the wall also use.
            /// </summary>
            private void SetColumnProperties(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.RectangularConcreteColumnProperties rectangularConcreteColumnProperties)
            {
                DataModel.ColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnProperties()
                {
                    ColumnType = DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnType.RectangularConcreteColumn,
                    RectangularConcreteColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.RectangularConcreteColumnProperties()
                    {
                        CornerRebarDiameter = rectangularConcreteColumnProperties.CornerRebarDiameter,
                        Cover = rectangularConcreteColumnProperties.Cover,
                        Depth = rectangularConcreteColumnProperties.Depth,
                        NumberOfSideRebars = rectangularConcreteColumnProperties.NumberOfSideRebars,
                        NumberOfTopAndBottomRebars = rectangularConcreteColumnProperties.NumberOfTopAndBottomRebars,
                        SideRebarDiameter = rectangularConcreteColumnProperties.SideRebarDiameter,
                        TopAndBottomRebarDiameter = rectangularConcreteColumnProperties.TopAndBottomRebarDiameter,
                        Width = rectangularConcreteColumnProperties.Width,
                        Concrete = GetConcreteMaterial(rectangularConcreteColumnProperties.ConcreteStrengthClass),
                        Stirrups = GetStirrups(rectangularConcreteColumnProperties.Stirrups),
                        LongitudinalReinforcement = GetReinforcementMaterial(rectangularConcreteColumnProperties.LongitudinalReinforcement)
                    }
                };
            }

            /// <summary>
            /// Turns a V9 concrete strength class into a V10 ConcreteMaterial. A standard class
            /// keeps only its name and aggregate size. A custom class also brings aggregate type,
            /// compressive strength and cement class. Null or any other subtype fails both tests
            /// and throws "Unknown ConcreteStrengthClass".
            /// </summary>
            private ConcreteMaterial GetConcreteMaterial(ConcreteStrengthClass concreteStrengthClass)
            {
                if (concreteStrengthClass is StandardConcreteStrengthClass standardConcreteStrengthClass)
                {
                    return new ConcreteMaterial()
                    {
                        Name = standardConcreteStrengthClass.Name,
                        AggregateSize = standardConcreteStrengthClass.AggregateSize
                    };
                }

                if (concreteStrengthClass is CustomConcreteStrengthClass customConcreteStrengthClass)
                {
                    // ClassS, ClassN and ClassR map by name. Cement class and aggregate type are
                    // both mapped before the material is created, so an unknown value throws
                    // without building anything.
                    CementClass cementClass = customConcreteStrengthClass.CementClass switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.CementClass.ClassS => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.CementClass.ClassS,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.CementClass.ClassN => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.CementClass.ClassN,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.CementClass.ClassR => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.CementClass.ClassR,
                        _ => throw new Exception("Unknown CementClass")
                    };

                    DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ConcreteAggregate concreteAggregate = customConcreteStrengthClass.AggregateType switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ConcreteAggregate.Siliceous => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ConcreteAggregate.Siliceous,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ConcreteAggregate.Calcareous => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ConcreteAggregate.Calcareous,
                        _ => throw new Exception("Unknown ConcreteAggregate")
                    };

                    return new ConcreteMaterial()
                    {
                        Name = customConcreteStrengthClass.Name,
                        AggregateSize = customConcreteStrengthClass.AggregateSize,
                        AggregateType = concreteAggregate,
                        CompressiveStrength = customConcreteStrengthClass.CompressiveStrength,
                        CementClass = cementClass
                    };
                }

                throw new Exception("Unknown ConcreteStrengthClass");
            }

            /// <summary>
            /// Stirrups are optional here: null returns null, so a column without stirrups converts
            /// to one without stirrups. Otherwise diameter and spacing are copied, and the stirrup
            /// material goes through GetReinforcementMaterial. Stirrup steel and longitudinal bars
            /// therefore follow one mapping.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.Stirrups? GetStirrups(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete.Stirrups? stirrups)
            {
                if (stirrups is null)
                {
                    return null;
                }

                return new DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.Stirrups()
                {
                    Diameter = stirrups.Diameter,
                    Spacing = stirrups.Spacing,
                    Material = GetReinforcementMaterial(stirrups.Material)
                };
            }

            /// <summary>
            /// Turns a V9 reinforcement into a V10 ReinforcementMaterial with the same split as the
            /// other materials: a standard one keeps only its name, and a custom one adds type,
            /// yield strength and Young's modulus. There is no null branch, so a null reinforcement
            /// throws "Unknown Reinforcement".
            /// </summary>
            private ReinforcementMaterial GetReinforcementMaterial(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete.Reinforcement reinforcement)
            {
                if (reinforcement is StandardReinforcement standardReinforcement)
                {
                    return new ReinforcementMaterial()
                    {
                        Name = standardReinforcement.Name
                    };
                }

                if (reinforcement is CustomReinforcement customReinforcement)
                {
                    // HotRolled, ColdWorked and Quenched map by name; any other value throws
                    // "Unknown ReinforcementType" before the material is built.
                    DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ReinforcementType reinforcementType = customReinforcement.Type switch
                    {
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ReinforcementType.HotRolled => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ReinforcementType.HotRolled,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ReinforcementType.ColdWorked => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ReinforcementType.ColdWorked,
                        DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ReinforcementType.Quenched => DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ReinforcementType.Quenched,
                        _ => throw new Exception("Unknown ReinforcementType")
                    };

                    return new ReinforcementMaterial()
                    {
                        Name = customReinforcement.Name,
                        Type = reinforcementType,
                        YieldStrength = customReinforcement.YieldStrength,
                        YoungsModulus = customReinforcement.YoungsModulus
                    };
                }

                throw new Exception("Unknown Reinforcement");
            }

            /// <summary>
            /// Round concrete column: diameter, cover, bar diameter and bar count are copied
            /// unchanged. Concrete, longitudinal bars and the optional stirrups go through the
            /// shared helpers.
            /// </summary>
            private void SetColumnProperties(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.RoundConcreteColumnProperties roundConcreteColumnProperties)
            {
                DataModel.ColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnProperties()
                {
                    ColumnType = DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnType.RoundConcreteColumn,
                    RoundConcreteColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.RoundConcreteColumnProperties()
                    {
                        Diameter = roundConcreteColumnProperties.Diameter,
                        Cover = roundConcreteColumnProperties.Cover,
                        RebarDiameter = roundConcreteColumnProperties.RebarDiameter,
                        NumberRebars = roundConcreteColumnProperties.NumberRebars,
                        Concrete = GetConcreteMaterial(roundConcreteColumnProperties.ConcreteStrengthClass),
                        LongitudinalReinforcement = GetReinforcementMaterial(roundConcreteColumnProperties.LongitudinalReinforcement),
                        Stirrups = GetStirrups(roundConcreteColumnProperties.Stirrups)
                    }
                };
            }

            /// <summary>
            /// Concrete wall: thickness and cover are copied, and concrete and longitudinal bars go
            /// through the shared helpers. The wall's reinforcement is given as one or two rebar
            /// nets instead of stirrups.
            /// </summary>
            private void SetColumnProperties(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties.ConcreteWallProperties concreteWallProperties)
            {
                // The primary net is passed straight to GetRebarNet, which reads its members
                // without a null check, so a wall must have one. The secondary net is tested for
                // null first and stays null when absent.
                DataModel.ColumnProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnProperties()
                {
                    ColumnType = DaldaVo.DataModels.DeprecatedDataModels.V10.ColumnType.ConcreteWall,
                    ConcreteWallProperties = new DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.ConcreteWallProperties()
                    {
                        Thickness = concreteWallProperties.Thickness,
                        Cover = concreteWallProperties.Cover,
                        Concrete = GetConcreteMaterial(concreteWallProperties.ConcreteStrengthClass),
                        LongitudinalReinforcement = GetReinforcementMaterial(concreteWallProperties.LongitudinalReinforcement),
                        PrimaryRebarNet = GetRebarNet(concreteWallProperties.PrimaryRebarNet),
                        SecondaryRebarNet = concreteWallProperties.SecondaryRebarNet is not null ? GetRebarNet(concreteWallProperties.SecondaryRebarNet) : null
                    }
                };
            }

            /// <summary>
            /// Copies a rebar net field by field into a new V10 object. AutoSpacing and the
            /// explicit Spacing are both kept, and neither overrides the other here.
            /// </summary>
            private DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.RebarNet GetRebarNet(DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete.RebarNet rebarNet)
            {
                return new DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete.RebarNet()
                {
                    Diameter = rebarNet.Diameter,
                    Spacing = rebarNet.Spacing,
                    AutoSpacing = rebarNet.AutoSpacing,
                    DistanceFromEdge = rebarNet.DistanceFromEdge
                };
            }

            /// <summary>
            /// Translates the design settings. Seven enum values are mapped and the numeric
            /// settings are copied unchanged. Each mapping throws on an unlisted value before
            /// DataModel.DesignSettings is assigned, so a failure leaves that property untouched.
            /// </summary>
            private void SetDesignSettings()
            {
                DesignCode designCode;
                // An if chain with the same effect as a switch. Eurocode, EurocodeDKNA and
                // EurocodeSSNA are the only accepted values, and anything else throws "Unknown
                // DesignCode".
                if (Model.DesignSettings.DesignCode == DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.DesignCode.Eurocode)
                {
                    designCode = DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.DesignCode.Eurocode;
                }
                else if (Model.DesignSettings.DesignCode == DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.DesignCode.EurocodeDKNA)
                {
                    designCode = DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.DesignCode.EurocodeDKNA;
                }
                else if (Model.DesignSettings.DesignCode == DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.DesignCode.EurocodeSSNA)
                {
                    designCode = DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.DesignCode.EurocodeSSNA;
                }
                else
                {
                    throw new Exception("Unknown DesignCode");
                }

                // This and the following switches each pair values of identical name and raise an
                // exception naming their enum for anything unlisted. Between1_2, Between2_3 and
                // Above3 are passed on without being interpreted here.
                DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.CharacteristicSnowLoadOptions characteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.CharacteristicSnowLoadOptions.Between1_2 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.CharacteristicSnowLoadOptions.Between1_2,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.CharacteristicSnowLoadOptions.Between2_3 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.CharacteristicSnowLoadOptions.Between2_3,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.CharacteristicSnowLoadOptions.Above3 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.CharacteristicSnowLoadOptions.Above3,
                    _ => throw new Exception("Unknown CharacteristicSnowLoadOptions")
                };
                DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ServiceClass serviceClass = Model.DesignSettings.ServiceClass switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ServiceClass.ServiceClass1 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ServiceClass.ServiceClass1,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ServiceClass.ServiceClass2 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ServiceClass.ServiceClass2,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ServiceClass.ServiceClass3 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ServiceClass.ServiceClass3,
                    _ => throw new Exception("Unknown ServiceClass")
                };
                DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ConsequenceClass consequenceClass = Model.DesignSettings.ConsequenceClass switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ConsequenceClass.CC1 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ConsequenceClass.CC1,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ConsequenceClass.CC2 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ConsequenceClass.CC2,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.ConsequenceClass.CC3 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.ConsequenceClass.CC3,
                    _ => throw new Exception("Unknown ConsequenceClass")
                };
                DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SafetyClass safetyClass = Model.DesignSettings.SafetyClass switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SafetyClass.Class1 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SafetyClass.Class1,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SafetyClass.Class2 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SafetyClass.Class2,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SafetyClass.Class3 => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SafetyClass.Class3,
                    _ => throw new Exception("Unknown SafetyClass")
                };
                DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SiteLocation siteLocation = Model.DesignSettings.SiteLocation switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SiteLocation.CENMemberStateBelow1000m => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SiteLocation.CENMemberStateBelow1000m,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SiteLocation.CENMemberStateAbove1000m => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SiteLocation.CENMemberStateAbove1000m,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.SiteLocation.FinlandIcelandNorwaySweden => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.SiteLocation.FinlandIcelandNorwaySweden,
                    _ => throw new Exception("Unknown SiteLocation")
                };
                DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.UseRebarsInCompressionOptions useRebarsInCompressionOptions = Model.DesignSettings.UseRebarsInCompression switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.UseRebarsInCompressionOptions.Yes => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.UseRebarsInCompressionOptions.Yes,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.UseRebarsInCompressionOptions.No => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.UseRebarsInCompressionOptions.No,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.UseRebarsInCompressionOptions.Auto => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.UseRebarsInCompressionOptions.Auto,
                    _ => throw new Exception("Unknown UseRebarsInCompressionOptions")
                };

                // The partial factors for concrete, steel and timber, including their fire
                // variants, are copied one for one together with CotTheta, relative humidity and
                // the exposure flag. No default is substituted for any value.
                DataModel.DesignSettings = new DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.DesignSettings()
                {
                    DesignCode = designCode,
                    CharacteristicSnowLoad = characteristicSnowLoad,
                    ConcreteGammaC = Model.DesignSettings.ConcreteGammaC,
                    ConcreteGammaS = Model.DesignSettings.ConcreteGammaS,
                    ConcreteGammaCE = Model.DesignSettings.ConcreteGammaCE,
                    ExposedToPrecipitationAndSolarRadiation = Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation,
                    SteelGammaM0 = Model.DesignSettings.SteelGammaM0,
                    SteelGammaM1 = Model.DesignSettings.SteelGammaM1,
                    SteelGammaMFi = Model.DesignSettings.SteelGammaMFi,
                    ServiceClass = serviceClass,
                    TimberGammaMGlulam = Model.DesignSettings.TimberGammaMGlulam,
                    TimberGammaMSolid = Model.DesignSettings.TimberGammaMSolid,
                    TimberGammaMFi = Model.DesignSettings.TimberGammaMFi,
                    ConcreteGammaCEFi = Model.DesignSettings.ConcreteGammaCEFi,
                    ConcreteGammaCFi = Model.DesignSettings.ConcreteGammaCFi,
                    ConcreteGammaSFi = Model.DesignSettings.ConcreteGammaSFi,
                    ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,
                    ConcreteGammaCTensionFi = Model.DesignSettings.ConcreteGammaCTensionFi,
                    CotTheta = Model.DesignSettings.CotTheta,
                    RelativeHumidity = Model.DesignSettings.RelativeHumidity,
                    ConsequenceClass = consequenceClass,
                    SafetyClass = safetyClass,
                    SiteLocation = siteLocation,
                    UseRebarsInCompression = useRebarsInCompressionOptions,
                };
            }

            /// <summary>
            /// Copies the buckling settings. Only the weak axis restraint goes through an enum
            /// mapping. The strong axis restraint is assigned directly, so V9's
            /// StrongAxisRestrained must already have the type of V10's ZAxisRestrained.
            /// </summary>
            private void SetBucklingSettings()
            {
                // Free, Restraint, TopRestraint and BottomRestraint each map to the
                // BucklingAxisRestraint member of the same name; any other value throws "Unknown
                // WeakAxisRestraint".
                BucklingAxisRestraint bucklingAxisRestraint = Model.BucklingSettings.WeakAxisRestrained switch
                {
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.WeakAxisRestraint.Free => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.BucklingAxisRestraint.Free,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.WeakAxisRestraint.Restraint => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.BucklingAxisRestraint.Restraint,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.WeakAxisRestraint.TopRestraint => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.BucklingAxisRestraint.TopRestraint,
                    DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.WeakAxisRestraint.BottomRestraint => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.BucklingAxisRestraint.BottomRestraint,
                    _ => throw new Exception("Unknown WeakAxisRestraint")
                };

                // The weak axis becomes Y and the strong axis Z for both restraints and load
                // attack points, consistent with the load and support conversions.
                DataModel.BucklingSettings = new BucklingSettings()
                {
                    TwistRestrained = Model.BucklingSettings.TwistRestrained,
                    YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.WeakAxisLoadAttackPoint),
                    ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.StrongAxisLoadAttackPoint),
                    YAxisRestrained = bucklingAxisRestraint,
                    ZAxisRestrained = Model.BucklingSettings.StrongAxisRestrained
                };
            }

            /// <summary>
            /// Shared by both axes. Top, Middle and Bottom map by name, and anything else throws
            /// "Unknown LoadAttackPoint".
            /// </summary>
            private LoadAttackPoint GetLoadAttackPoint(DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadAttackPoint loadAttackPoint) => loadAttackPoint switch
            {
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadAttackPoint.Top => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.LoadAttackPoint.Top,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadAttackPoint.Middle => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.LoadAttackPoint.Middle,
                DaldaVo.DataModels.DeprecatedDataModels.V9.Enums.LoadAttackPoint.Bottom => DaldaVo.DataModels.DeprecatedDataModels.V10.Settings.LoadAttackPoint.Bottom,
                _ => throw new Exception("Unknown LoadAttackPoint")
            };

            /// <summary>
            /// Copies the documentation settings. V9 stores its data points as objects, while V10
            /// keeps only a list of doubles. An empty V9 list gives an empty V10 list.
            /// </summary>
            private void SetDocumentationSettings()
            {
                var dataPoints = new List<double>();

                // Only Location is read from each data point, and the positions keep their source
                // order.
                foreach (var item in Model.DocumentationSettings.DataPoints)
                {
                    dataPoints.Add(item.Location);
                }

                // Title, description, the show-details flags and the nine header texts plus the
                // header image are copied as they stand; no value is reformatted or defaulted.
                DataModel.DocumentationSettings = new DocumentationSettings()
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
}
