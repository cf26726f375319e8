/*
 * Converts a V11 column-design data model into its V12 or V10 counterpart by building a new object
 * graph, one section at a time. Each extension method hands the source to a private adapter. The
 * adapter's BuildDataModel runs one Set method per top-level section and returns the adapter's own
 * output instance. Set methods skip sections that are null in the source. Otherwise they rebuild
 * lists and nested objects through Get helpers, translating each enum value by member name and
 * passing nulls through. Undeclared enum values throw Exception, and in the V10 path features with
 * no V10 counterpart throw NotCompatibleWithEarlierVersionException and end the conversion.
 */
using DaldaVo.DataModels.Exceptions;
using SN = DaldaVo.DataModels.DeprecatedDataModels.V11.Settings;
using DN = DaldaVo.DataModels.DeprecatedDataModels.V12.Settings;
using DM = DaldaVo.DataModels.DeprecatedDataModels;
using CL = DaldaVo.DataModels.DeprecatedDataModels.V11.LoadGroups;
using CN = DaldaVo.DataModels.DeprecatedDataModels.V12.LoadGroups;
using LC = DaldaVo.DataModels.DeprecatedDataModels.V11.LoadCombinations;
using LN = DaldaVo.DataModels.DeprecatedDataModels.V12.LoadCombinations;
using S = DaldaVo.DataModels.DeprecatedDataModels.V11.Supports;
using C = DaldaVo.DataModels.DeprecatedDataModels.V12.Supports;
using LLL = DaldaVo.DataModels.DeprecatedDataModels.V11.Loads;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Extensions;
/// <summary>
/// Holds the two conversion entry points. The adapters are private nested classes, so callers reach
/// them only through ToV12 and ToV10.
/// </summary>
internal static class DaldaVoDataModelExtensions
{
    /// <summary>
    /// Upgrades a V11 model to V12. A new adapter is created per call, so no state carries over
    /// between conversions. A null model makes the adapter constructor throw ArgumentNullException
    /// before any section is touched. Any mapping exception propagates to the caller, so no
    /// partially converted model is ever returned.
    /// </summary>
    internal static DeprecatedDataModels.V12.DaldaVoDataModel ToV12(this DaldaVoDataModel model)
    {
        // The adapter fixes the source and creates the empty target up front; BuildDataModel then
        // fills that target in place.
        var helper = new V12Adapter(model);
        return helper.BuildDataModel();
    }

    /// <summary>
    /// Downgrades a V11 model to V10. Unlike ToV12, this can fail on well-formed input: an
    /// accidental load group, the concrete beam column type or LVL timber throws
    /// NotCompatibleWithEarlierVersionException. The whole call then fails instead of returning a
    /// model with those parts left out.
    /// </summary>
    internal static DeprecatedDataModels.V10.DaldaVoDataModel ToV10(this DaldaVoDataModel model)
    {
        var helper = new V10Adapter(model);
        return helper.BuildDataModel();
    }

    /// <summary>
    /// Builds one V12 model from one V11 model. The source is fixed at construction and the output
    /// instance is created with the adapter, so every Set method writes straight into the same
    /// target. Each Set method reads only Model and writes its own section. Their order in
    /// BuildDataModel therefore decides only which exception surfaces first when several sections
    /// hold undeclared values.
    /// </summary>
    private class V12Adapter
    {
        /// <summary>
        /// Target instance, created once per adapter and returned by BuildDataModel. Sections whose
        /// source is null keep whatever value a newly constructed V12 model starts with.
        /// </summary>
        private V12.DaldaVoDataModel DataModel { get; } = new();

        internal V12Adapter(DaldaVoDataModel? model)
        {
            // Rejecting null here lets every Set and Get method dereference Model without its own
            // null check.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        private DaldaVoDataModel Model { get; }

        /// <summary>
        /// Fills the target section by section and returns it. A second call on the same adapter
        /// returns the same instance again, with each non-null section rebuilt from the source and
        /// its lists replaced by new ones.
        /// </summary>
        internal V12.DaldaVoDataModel BuildDataModel()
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
        /// Copies supports one-to-one in source order. A null source list leaves the target section
        /// untouched. An empty list yields an empty target list, so null and empty stay distinct
        /// after conversion.
        /// </summary>
        private void SetSupports()
        {
            if (Model.Supports is null)
            {
                return;
            }

            DataModel.Supports = new List<C.Support>();

            foreach (var support in Model.Supports)
            {
                // Each of the six displacement and rotation conditions is converted on its own and
                // may be null independently of the others. Location and Comment are copied as they
                // stand.
                DataModel.Supports.Add(new C.Support()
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
        /// Translates one support condition. A null condition stays null. A condition whose Type is
        /// null is still created and keeps its SpringStiffness, so a stiffness value survives even
        /// when no type is set. Example: Type Spring with stiffness 5000 becomes a V12 condition
        /// with Type Spring and stiffness 5000.
        /// </summary>
        private C.SupportCondition? GetSupportCondition(S.SupportCondition? supportCondition)
        {
            if (supportCondition is null)
            {
                return null;
            }

            // SpringStiffness is copied whatever the type is, including for Free and Fixed. An
            // integer cast to the enum that matches no listed member throws with the message
            // below.
            return new C.SupportCondition()
            {
                Type = supportCondition.Type switch
                {
                    S.SupportConditionType.Free => C.SupportConditionType.Free,
                    S.SupportConditionType.Fixed => C.SupportConditionType.Fixed,
                    S.SupportConditionType.Spring => C.SupportConditionType.Spring,
                    null => null,
                    _ => throw new Exception("Invalid support condition type")
                },
                SpringStiffness = supportCondition.SpringStiffness
            };
        }

        /// <summary>
        /// Rebuilds each load group, translating its type and optional custom load duration by
        /// member name. The three custom psi factors pass through unchanged, with no range check
        /// and no check against the group type.
        /// </summary>
        private void SetLoadGroups()
        {
            if (Model.LoadGroups is null)
            {
                return;
            }

            DataModel.LoadGroups = new List<CN.LoadGroup>();

            foreach (var loadGroup in Model.LoadGroups)
            {
                // Each of the fourteen listed types maps to the V12 member of the same name. A
                // null type stays null. Any other value, such as an integer cast to the enum,
                // throws and stops the conversion partway through this list.
                CN.LoadGroupType? type = loadGroup.Type switch
                {
                    CL.LoadGroupType.PermanentLoad => CN.LoadGroupType.PermanentLoad,
                    CL.LoadGroupType.DeadLoadVariable => CN.LoadGroupType.DeadLoadVariable,
                    CL.LoadGroupType.SnowLoad => CN.LoadGroupType.SnowLoad,
                    CL.LoadGroupType.WindLoad => CN.LoadGroupType.WindLoad,
                    CL.LoadGroupType.LiveLoadCategoryA => CN.LoadGroupType.LiveLoadCategoryA,
                    CL.LoadGroupType.LiveLoadCategoryB => CN.LoadGroupType.LiveLoadCategoryB,
                    CL.LoadGroupType.LiveLoadCategoryC => CN.LoadGroupType.LiveLoadCategoryC,
                    CL.LoadGroupType.LiveLoadCategoryD => CN.LoadGroupType.LiveLoadCategoryD,
                    CL.LoadGroupType.LiveLoadCategoryE => CN.LoadGroupType.LiveLoadCategoryE,
                    CL.LoadGroupType.LiveLoadCategoryF => CN.LoadGroupType.LiveLoadCategoryF,
                    CL.LoadGroupType.LiveLoadCategoryG => CN.LoadGroupType.LiveLoadCategoryG,
                    CL.LoadGroupType.LiveLoadCategoryH => CN.LoadGroupType.LiveLoadCategoryH,
                    CL.LoadGroupType.VariableLoad => CN.LoadGroupType.VariableLoad,
                    CL.LoadGroupType.AccidentalLoad => CN.LoadGroupType.AccidentalLoad,
                    null => null,
                    _ => throw new Exception("Unknown LoadGroupType")
                };

                // Uses the same mapping as GetLoadDuration further down. A null custom duration
                // stays null, and an undeclared value throws.
                CN.LoadDuration? loadDuration = loadGroup.CustomLoadDuration switch
                {
                    CL.LoadDuration.Permanent => CN.LoadDuration.Permanent,
                    CL.LoadDuration.LongTerm => CN.LoadDuration.LongTerm,
                    CL.LoadDuration.MediumTerm => CN.LoadDuration.MediumTerm,
                    CL.LoadDuration.ShortTerm => CN.LoadDuration.ShortTerm,
                    CL.LoadDuration.Instantaneous => CN.LoadDuration.Instantaneous,
                    null => null,
                    _ => throw new Exception("Unknown LoadDuration")
                };

                // The group is assembled only after both switches have succeeded, so an undeclared
                // enum value throws before a half-converted group is added to the target list.
                var loadGroupModel = new CN.LoadGroup()
                {
                    Name = loadGroup.Name,
                    Type = type,
                    CustomPsi0 = loadGroup.CustomPsi0,
                    CustomPsi1 = loadGroup.CustomPsi1,
                    CustomPsi2 = loadGroup.CustomPsi2,
                    CustomLoadDuration = loadDuration
                };

                DataModel.LoadGroups.Add(loadGroupModel);
            }
        }

        /// <summary>
        /// Copies load cases with their three load lists converted separately. LoadGroup is copied
        /// as it stands, with no check that a matching group exists in LoadGroups.
        /// IncludeSelfWeight passes through unchanged.
        /// </summary>
        private void SetLoadCases()
        {
            if (Model.LoadCases is null)
            {
                return;
            }

            DataModel.LoadCases = new List<DM.V12.LoadCase>();

            foreach (var loadCase in Model.LoadCases)
            {
                // Example: a case whose DistributedLoads is empty and whose PointLoads is null
                // converts to a case with an empty distributed-load list and null point loads.
                DataModel.LoadCases.Add(new DM.V12.LoadCase()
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
        /// Returns null for null input; otherwise returns a new list of the same length, in the
        /// same order. Start and end values are copied pairwise without checking that StartLocation
        /// lies before EndLocation, so a reversed span stays reversed.
        /// </summary>
        private List<DM.V12.Loads.DistributedLoad>? GetDistributedLoads(IEnumerable<LLL.DistributedLoad>? distributedLoads)
        {
            if (distributedLoads is null)
            {
                return null;
            }

            var conv = new List<DM.V12.Loads.DistributedLoad>();

            foreach (var load in distributedLoads)
            {
                conv.Add(new DM.V12.Loads.DistributedLoad()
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

            return conv;
        }

        /// <summary>
        /// Null in, null out; an empty sequence gives an empty list. Forces, moments and location
        /// are copied field for field, not rescaled.
        /// </summary>
        private List<DM.V12.Loads.PointLoad>? GetPointLoads(IEnumerable<LLL.PointLoad>? pointLoads)
        {
            if (pointLoads is null)
            {
                return null;
            }

            var conv = new List<DM.V12.Loads.PointLoad>();

            foreach (var load in pointLoads)
            {
                conv.Add(new DM.V12.Loads.PointLoad()
                {
                    LoadZ = load.LoadZ,
                    LoadY = load.LoadY,
                    MomentY = load.MomentY,
                    MomentZ = load.MomentZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }

            return conv;
        }

        /// <summary>
        /// Null in, null out; an empty sequence gives an empty list. The axial load value and both
        /// eccentricities are copied unchanged, along with location and comment.
        /// </summary>
        private List<DM.V12.Loads.AxialPointLoad>? GetAxialPointLoads(IEnumerable<LLL.AxialPointLoad>? pointLoads)
        {
            if (pointLoads is null)
            {
                return null;
            }

            var conv = new List<DM.V12.Loads.AxialPointLoad>();

            foreach (var load in pointLoads)
            {
                conv.Add(new DM.V12.Loads.AxialPointLoad()
                {
                    Load = load.Load,
                    EccentricityY = load.EccentricityY,
                    EccentricityZ = load.EccentricityZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }

            return conv;
        }

        /// <summary>
        /// Rebuilds ULS combinations from name, imperfection, duration and case factors. The check
        /// and limit fields that SLS combinations carry are not set here.
        /// </summary>
        private void SetULSLoadCombinations()
        {
            if (Model.ULSLoadCombinations is null)
            {
                return;
            }

            DataModel.ULSLoadCombinations = new List<DM.V12.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.ULSLoadCombinations)
            {
                DataModel.ULSLoadCombinations.Add(new DM.V12.LoadCombinations.LoadCombination()
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors)
                });
            }
        }

        /// <summary>
        /// Works like the ULS conversion, plus the deflection, relative stress and crack width
        /// checks and their limits. These are copied as they stand, with no check that a limit is
        /// present when its check is enabled.
        /// </summary>
        private void SetSLSLoadCombinations()
        {
            if (Model.SLSLoadCombinations is null)
            {
                return;
            }

            DataModel.SLSLoadCombinations = new List<DM.V12.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.SLSLoadCombinations)
            {
                DataModel.SLSLoadCombinations.Add(new DM.V12.LoadCombinations.LoadCombination()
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
        /// ALS combinations carry the same four fields as ULS. The V10 adapter has no matching
        /// step, so this section reaches only the V12 result.
        /// </summary>
        private void SetALSLoadCombinations()
        {
            if (Model.ALSLoadCombinations is null)
            {
                return;
            }

            DataModel.ALSLoadCombinations = new List<DM.V12.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.ALSLoadCombinations)
            {
                DataModel.ALSLoadCombinations.Add(new DM.V12.LoadCombinations.LoadCombination()
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors)
                });
            }
        }

        /// <summary>
        /// Fire combinations carry the same four fields as ULS. A null source list leaves the
        /// target section unset, and an empty one gives an empty list.
        /// </summary>
        private void SetFireLoadCombinations()
        {
            if (Model.FireLoadCombinations is null)
            {
                return;
            }

            DataModel.FireLoadCombinations = new List<DM.V12.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.FireLoadCombinations)
            {
                DataModel.FireLoadCombinations.Add(new DM.V12.LoadCombinations.LoadCombination()
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors)
                });
            }
        }

        /// <summary>
        /// Maps the three imperfection options by name; null stays null, and any other value
        /// throws. It runs once per combination in every combination list.
        /// </summary>
        private LN.ImperfectionType? GetImperfectionType(LC.ImperfectionType? imperfectionType)
        {
            return imperfectionType switch
            {
                LC.ImperfectionType.StrongAxis => LN.ImperfectionType.StrongAxis,
                LC.ImperfectionType.WeakAxis => LN.ImperfectionType.WeakAxis,
                LC.ImperfectionType.None => LN.ImperfectionType.None,
                null => null,
                _ => throw new Exception("Unknown ImperfectionType")
            };
        }

        /// <summary>
        /// Combination durations use the load-group duration enum in both versions, so this mirrors
        /// the inline switch in SetLoadGroups. Null stays null, and an undeclared value throws.
        /// </summary>
        private CN.LoadDuration? GetLoadDuration(CL.LoadDuration? loadDuration)
        {
            return loadDuration switch
            {
                CL.LoadDuration.Permanent => CN.LoadDuration.Permanent,
                CL.LoadDuration.LongTerm => CN.LoadDuration.LongTerm,
                CL.LoadDuration.MediumTerm => CN.LoadDuration.MediumTerm,
                CL.LoadDuration.ShortTerm => CN.LoadDuration.ShortTerm,
                CL.LoadDuration.Instantaneous => CN.LoadDuration.Instantaneous,
                null => null,
                _ => throw new Exception("Unknown LoadDuration")
            };
        }

        /// <summary>
        /// Copies the case-factor pairs in order. LoadCase is copied as it stands and Factor is not
        /// rescaled, so duplicate entries for one case remain duplicates. Example: entries (A,
        /// 1.35) and (B, 1.5) become a V12 list holding the same two pairs in the same order.
        /// </summary>
        private List<DM.V12.LoadCombinations.LoadCaseAndFactor>? GetLoadCaseAndFactors(IEnumerable<DM.V11.LoadCombinations.LoadCaseAndFactor>? loadCaseAndFactors)
        {
            if (loadCaseAndFactors is null)
            {
                return null;
            }

            var conv = new List<DM.V12.LoadCombinations.LoadCaseAndFactor>();

            foreach (var cf in loadCaseAndFactors)
            {
                conv.Add(new DM.V12.LoadCombinations.LoadCaseAndFactor()
                {
                    LoadCase = cf.LoadCase,
                    Factor = cf.Factor
                });
            }

            return conv;
        }

        /// <summary>
        /// Converts fire settings when present. FireType and FireCalculationMethod are mapped
        /// before the target is assigned, so an undeclared value throws and leaves
        /// DataModel.FireSettings unset. FireTime and FireTemperature are both copied, whichever
        /// calculation method is chosen.
        /// </summary>
        private void SetFireSettings()
        {
            if (Model.FireSettings is null)
            {
                return;
            }

            DN.FireType? fireType = Model.FireSettings.FireType switch
            {
                SN.FireType.StandardFire => DN.FireType.StandardFire,
                SN.FireType.ExternalFire => DN.FireType.ExternalFire,
                null => null,
                _ => throw new Exception("Unknown FireType")
            };

            DN.SteelFireCalculationMethod? steelFireCalculationType = Model.FireSettings.FireCalculationMethod switch
            {
                SN.SteelFireCalculationMethod.FireTime => DN.SteelFireCalculationMethod.FireTime,
                SN.SteelFireCalculationMethod.FireTemperature => DN.SteelFireCalculationMethod.FireTemperature,
                null => null,
                _ => throw new Exception("Unknown SteelFireCalculationMethod")
            };

            // The four exposure flags are copied independently; nothing here requires any side to
            // be exposed.
            DataModel.FireSettings = new DM.V12.Settings.FireSettings()
            {
                FireTime = Model.FireSettings.FireTime,
                FireType = fireType,
                TopFireExposed = Model.FireSettings.TopFireExposed,
                RightSideFireExposed = Model.FireSettings.RightSideFireExposed,
                BottomFireExposed = Model.FireSettings.BottomFireExposed,
                LeftSideFireExposed = Model.FireSettings.LeftSideFireExposed,
                FireCalculationMethod = steelFireCalculationType,
                FireTemperature = Model.FireSettings.FireTemperature
            };
        }

        /// <summary>
        /// Maps the selected column type, then converts every material-specific property block
        /// present in the source, not only the one matching ColumnType. A model that holds steel
        /// properties while set to a timber column keeps both blocks.
        /// </summary>
        private void SetColumnProperties()
        {
            if (Model.ColumnProperties is null)
            {
                return;
            }

            // Six column types map by name. A null type stays null while the property blocks below
            // are still converted.
            DM.V12.ColumnType? columnType = Model.ColumnProperties.ColumnType switch
            {
                ColumnType.SteelColumn => DM.V12.ColumnType.SteelColumn,
                ColumnType.TimberColumn => DM.V12.ColumnType.TimberColumn,
                ColumnType.RectangularConcreteColumn => DM.V12.ColumnType.RectangularConcreteColumn,
                ColumnType.RoundConcreteColumn => DM.V12.ColumnType.RoundConcreteColumn,
                ColumnType.ConcreteWall => DM.V12.ColumnType.ConcreteWall,
                ColumnType.ConcreteBeam => DM.V12.ColumnType.ConcreteBeam,
                null => null,
                _ => throw new Exception("Unknown ColumnType")
            };

            // Each Get helper returns null when its source block is absent, so exactly the blocks
            // present in V11 appear in V12.
            DataModel.ColumnProperties = new DM.V12.ColumnProperties()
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
        /// Re-checks ColumnProperties for null, so the helper does not depend on being called from
        /// SetColumnProperties. A missing steel grade yields properties with SectionName set and
        /// SteelGrade null, rather than no properties at all.
        /// </summary>
        private DM.V12.Steel.SteelColumnProperties? GetSteelColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.SteelColumnProperties is null)
            {
                return null;
            }

            DM.V12.Steel.SteelMaterial? steelGrade = null;

            if (Model.ColumnProperties.SteelColumnProperties.SteelGrade is not null)
            {
                // The grade is rebuilt as a new V12 material holding the same name, yield stress
                // and Young's modulus.
                steelGrade = new()
                {
                    Name = Model.ColumnProperties.SteelColumnProperties.SteelGrade.Name,
                    YieldStress = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YieldStress,
                    YoungsModulus = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YoungsModulus
                };
            }

            return new DM.V12.Steel.SteelColumnProperties()
            {
                SectionName = Model.ColumnProperties.SteelColumnProperties.SectionName,
                SteelGrade = steelGrade
            };
        }

        /// <summary>
        /// Uses the same guard pattern as the steel helper. A missing timber grade yields
        /// properties with SectionName set and TimberGrade null.
        /// </summary>
        private DM.V12.Timber.TimberColumnProperties? GetTimberColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.TimberColumnProperties is null)
            {
                return null;
            }

            DM.V12.Timber.TimberMaterial? timberGrade = null;

            if (Model.ColumnProperties.TimberColumnProperties.TimberGrade is not null)
            {
                // Every density, strength and stiffness value is copied directly, including the
                // four LVL edge and flat values and the tensile strength; none is derived from
                // another here. The timber type maps by name, null stays null, and an undeclared
                // value throws.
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
                    Type = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Type switch
                    {
                        DM.V11.Timber.TimberType.SolidTimber => DM.V12.Timber.TimberType.SolidTimber,
                        DM.V11.Timber.TimberType.Glulam => DM.V12.Timber.TimberType.Glulam,
                        DM.V11.Timber.TimberType.LVL => DM.V12.Timber.TimberType.LVL,
                        null => null,
                        _ => throw new Exception("Unknown TimberType"),
                    },
                };
            }

            return new DM.V12.Timber.TimberColumnProperties()
            {
                SectionName = Model.ColumnProperties.TimberColumnProperties.SectionName,
                TimberGrade = timberGrade
            };
        }

        /// <summary>
        /// Copies geometry, cover, rebar counts and rebar diameters directly. Concrete, stirrups
        /// and longitudinal reinforcement go through the shared material helpers, each of which
        /// maps null to null.
        /// </summary>
        private DM.V12.Concrete.RectangularConcreteColumnProperties? GetRectangularConcreteColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.RectangularConcreteColumnProperties is null)
            {
                return null;
            }

            return new DM.V12.Concrete.RectangularConcreteColumnProperties()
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
        /// Builds the V12 rectangular beam block from the V11 concrete beam block. Top and bottom
        /// rebar layers are converted as separate lists, so a null list on one face stays null
        /// while the other face can still hold layers.
        /// </summary>
        private DM.V12.Concrete.RectangularConcreteBeamProperties? GetConcreteBeamProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.ConcreteBeamProperties is null)
            {
                return null;
            }

            return new DM.V12.Concrete.RectangularConcreteBeamProperties()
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
        /// Shared by the rectangular column, beam, round column and wall conversions. Aggregate
        /// type and cement class map by name; either may be null on its own, and an undeclared
        /// value throws. Example: a material with CementClass ClassN and AggregateType null
        /// converts to ClassN and null.
        /// </summary>
        private DM.V12.Concrete.ConcreteMaterial? GetConcreteMaterial(DM.V11.Concrete.ConcreteMaterial? concreteMaterial)
        {
            if (concreteMaterial is null)
            {
                return null;
            }

            return new DM.V12.Concrete.ConcreteMaterial()
            {
                AggregateSize = concreteMaterial.AggregateSize,
                Name = concreteMaterial.Name,
                CompressiveStrength = concreteMaterial.CompressiveStrength,
                AggregateType = concreteMaterial.AggregateType switch
                {
                    DM.V11.Concrete.ConcreteAggregate.Siliceous => DM.V12.Concrete.ConcreteAggregate.Siliceous,
                    DM.V11.Concrete.ConcreteAggregate.Calcareous => DM.V12.Concrete.ConcreteAggregate.Calcareous,
                    null => null,
                    _ => throw new Exception("Unknown ConcreteAggregate")
                },
                CementClass = concreteMaterial.CementClass switch
                {
                    DM.V11.Concrete.CementClass.ClassS => DM.V12.Concrete.CementClass.ClassS,
                    DM.V11.Concrete.CementClass.ClassN => DM.V12.Concrete.CementClass.ClassN,
                    DM.V11.Concrete.CementClass.ClassR => DM.V12.Concrete.CementClass.ClassR,
                    null => null,
                    _ => throw new Exception("Unknown CementClass")
                }
            };
        }

        /// <summary>
        /// Copies diameter and spacing, and converts the stirrup material through the same helper
        /// used for longitudinal reinforcement.
        /// </summary>
        private DM.V12.Concrete.Stirrups? GetStirrups(DM.V11.Concrete.Stirrups? stirrups)
        {
            if (stirrups is null)
            {
                return null;
            }

            return new DM.V12.Concrete.Stirrups
            {
                Diameter = stirrups.Diameter,
                Spacing = stirrups.Spacing,
                Material = GetReinforcementMaterial(stirrups.Material),
            };
        }

        /// <summary>
        /// Copies name, Young's modulus and yield strength, and maps the three production types by
        /// name. Each call creates a new object, so when stirrups and longitudinal bars refer to
        /// one source material, the V12 model holds two separate instances.
        /// </summary>
        private DM.V12.Concrete.ReinforcementMaterial? GetReinforcementMaterial(DM.V11.Concrete.ReinforcementMaterial? reinforcement)
        {
            if (reinforcement is null)
            {
                return null;
            }

            return new DM.V12.Concrete.ReinforcementMaterial
            {
                Name = reinforcement.Name,
                YoungsModulus = reinforcement.YoungsModulus,
                YieldStrength = reinforcement.YieldStrength,
                Type = reinforcement.Type switch
                {
                    DM.V11.Concrete.ReinforcementType.HotRolled => DM.V12.Concrete.ReinforcementType.HotRolled,
                    DM.V11.Concrete.ReinforcementType.ColdWorked => DM.V12.Concrete.ReinforcementType.ColdWorked,
                    DM.V11.Concrete.ReinforcementType.Quenched => DM.V12.Concrete.ReinforcementType.Quenched,
                    null => null,
                    _ => throw new Exception("Unknown ReinforcementType")
                }
            };
        }

        /// <summary>
        /// Copies diameter, cover, rebar diameter and rebar count directly. The concrete,
        /// longitudinal reinforcement and stirrups go through the shared helpers.
        /// </summary>
        private DM.V12.Concrete.RoundConcreteColumnProperties? GetRoundConcreteColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.RoundConcreteColumnProperties is null)
            {
                return null;
            }

            return new DM.V12.Concrete.RoundConcreteColumnProperties()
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
        /// Converts wall thickness and cover, and converts each rebar net independently. A wall
        /// with only a primary net keeps SecondaryRebarNet null.
        /// </summary>
        private DM.V12.Concrete.ConcreteWallProperties? GetConcreteWallProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.ConcreteWallProperties is null)
            {
                return null;
            }

            return new DM.V12.Concrete.ConcreteWallProperties()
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
        /// Spacing and AutoSpacing are copied together; this method makes no choice between them.
        /// </summary>
        private DM.V12.Concrete.RebarNet? GetRebarNet(DM.V11.Concrete.RebarNet? rebarNet)
        {
            if (rebarNet is null)
            {
                return null;
            }

            return new DM.V12.Concrete.RebarNet
            {
                Diameter = rebarNet.Diameter,
                Spacing = rebarNet.Spacing,
                AutoSpacing = rebarNet.AutoSpacing,
                DistanceFromEdge = rebarNet.DistanceFromEdge
            };
        }

        /// <summary>
        /// Null in, null out. Otherwise it creates one V12 layer per V11 layer in the same order,
        /// so whatever the order means to later code is preserved.
        /// </summary>
        private List<DM.V12.Concrete.RebarLayer>? GetRebarLayers(List<DM.V11.Concrete.RebarLayer>? rebarLayers)
        {
            if (rebarLayers is null)
            {
                return null;
            }

            var conv = new List<DM.V12.Concrete.RebarLayer>();

            foreach (var rebarLayer in rebarLayers)
            {
                conv.Add(new DM.V12.Concrete.RebarLayer()
                {
                    Diameter = rebarLayer.Diameter,
                    NumberOfRebars = rebarLayer.NumberOfRebars,
                    AutoSpacing = rebarLayer.AutoSpacing,
                    DistanceFromEdge = rebarLayer.DistanceFromEdge
                });
            }

            return conv;
        }

        /// <summary>
        /// Copies the partial factors and design options. Most factors map one-to-one by name, but
        /// the single V11 value ConcreteGammaCFireALS feeds both ConcreteGammaCFire and
        /// ConcreteGammaCALS. For example, 1.0 in V11 gives 1.0 in both V12 fields.
        /// </summary>
        private void SetDesignSettings()
        {
            if (Model.DesignSettings is null)
            {
                return;
            }

            // The whole target is built in one initializer and assigned only after it completes. A
            // throw from any enum switch below therefore leaves DesignSettings unassigned.
            DataModel.DesignSettings = new DM.V12.Settings.DesignSettings()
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
                ConcreteGammaCFire = Model.DesignSettings.ConcreteGammaCFireALS,
                ConcreteGammaCALS = Model.DesignSettings.ConcreteGammaCFireALS,
                ConcreteGammaSFireALS = Model.DesignSettings.ConcreteGammaSFireALS,
                ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,
                DesignCode = Model.DesignSettings.DesignCode switch
                {
                    SN.DesignCode.Eurocode => DN.DesignCode.Eurocode,
                    SN.DesignCode.EurocodeDKNA => DN.DesignCode.EurocodeDKNA,
                    SN.DesignCode.EurocodeSSNA => DN.DesignCode.EurocodeSSNA,
                    null => null,
                    _ => throw new Exception("Unknown DesignCode")
                },
                CharacteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
                {
                    SN.CharacteristicSnowLoadOptions.Between1_2 => DN.CharacteristicSnowLoadOptions.Between1_2,
                    SN.CharacteristicSnowLoadOptions.Between2_3 => DN.CharacteristicSnowLoadOptions.Between2_3,
                    SN.CharacteristicSnowLoadOptions.Above3 => DN.CharacteristicSnowLoadOptions.Above3,
                    null => null,
                    _ => throw new Exception("Unknown CharacteristicSnowLoadOptions")
                },
                CotTheta = Model.DesignSettings.CotTheta,
                RelativeHumidity = Model.DesignSettings.RelativeHumidity,
                UseRebarsInCompression = Model.DesignSettings.UseRebarsInCompression switch
                {
                    SN.UseRebarsInCompressionOptions.Yes => DN.UseRebarsInCompressionOptions.Yes,
                    SN.UseRebarsInCompressionOptions.No => DN.UseRebarsInCompressionOptions.No,
                    SN.UseRebarsInCompressionOptions.Auto => DN.UseRebarsInCompressionOptions.Auto,
                    null => null,
                    _ => throw new Exception("Unknown UseRebarsInCompressionOptions")
                },
                ConsequenceClass = Model.DesignSettings.ConsequenceClass switch
                {
                    SN.ConsequenceClass.CC1 => DN.ConsequenceClass.CC1,
                    SN.ConsequenceClass.CC2 => DN.ConsequenceClass.CC2,
                    SN.ConsequenceClass.CC3 => DN.ConsequenceClass.CC3,
                    null => null,
                    _ => throw new Exception("Unknown ConsequenceClass")
                },
                SafetyClass = Model.DesignSettings.SafetyClass switch
                {
                    SN.SafetyClass.Class1 => DN.SafetyClass.Class1,
                    SN.SafetyClass.Class2 => DN.SafetyClass.Class2,
                    SN.SafetyClass.Class3 => DN.SafetyClass.Class3,
                    null => null,
                    _ => throw new Exception("Unknown SafetyClass")
                },
                ServiceClass = Model.DesignSettings.ServiceClass switch
                {
                    SN.ServiceClass.ServiceClass1 => DN.ServiceClass.ServiceClass1,
                    SN.ServiceClass.ServiceClass2 => DN.ServiceClass.ServiceClass2,
                    SN.ServiceClass.ServiceClass3 => DN.ServiceClass.ServiceClass3,
                    null => null,
                    _ => throw new Exception("Unknown ServiceClass")
                },
                SiteLocation = Model.DesignSettings.SiteLocation switch
                {
                    SN.SiteLocation.CENMemberStateBelow1000m => DN.SiteLocation.CENMemberStateBelow1000m,
                    SN.SiteLocation.CENMemberStateAbove1000m => DN.SiteLocation.CENMemberStateAbove1000m,
                    SN.SiteLocation.FinlandIcelandNorwaySweden => DN.SiteLocation.FinlandIcelandNorwaySweden,
                    null => null,
                    _ => throw new Exception("Unknown SiteLocation")
                }
            };
        }

        /// <summary>
        /// Converts buckling settings. TwistRestrained and ZAxisRestrained pass through directly,
        /// while the Y-axis restraint and both load attack points map by name. Example:
        /// YAxisRestrained TopRestraint with YAxisLoadAttackPoint Top converts to the same pair in
        /// V12.
        /// </summary>
        private void SetBucklingSettings()
        {
            if (Model.BucklingSettings is null)
            {
                return;
            }

            DataModel.BucklingSettings = new DN.BucklingSettings
            {
                TwistRestrained = Model.BucklingSettings.TwistRestrained,
                YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.YAxisLoadAttackPoint),
                ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.ZAxisLoadAttackPoint),
                YAxisRestrained = Model.BucklingSettings.YAxisRestrained switch
                {
                    SN.BucklingAxisRestraint.Free => DN.BucklingAxisRestraint.Free,
                    SN.BucklingAxisRestraint.Restraint => DN.BucklingAxisRestraint.Restraint,
                    SN.BucklingAxisRestraint.TopRestraint => DN.BucklingAxisRestraint.TopRestraint,
                    SN.BucklingAxisRestraint.BottomRestraint => DN.BucklingAxisRestraint.BottomRestraint,
                    null => null,
                    _ => throw new Exception("Unknown WeakAxisRestraint")
                },
                ZAxisRestrained = Model.BucklingSettings.ZAxisRestrained
            };
        }

        /// <summary>
        /// Used for both axes. The three positions map by name, null stays null, and any other
        /// value throws.
        /// </summary>
        private DN.LoadAttackPoint? GetLoadAttackPoint(SN.LoadAttackPoint? loadAttackPoint)
        {
            return loadAttackPoint switch
            {
                SN.LoadAttackPoint.Top => DN.LoadAttackPoint.Top,
                SN.LoadAttackPoint.Middle => DN.LoadAttackPoint.Middle,
                SN.LoadAttackPoint.Bottom => DN.LoadAttackPoint.Bottom,
                null => null,
                _ => throw new Exception("Unknown LoadAttackPoint"),
            };
        }

        /// <summary>
        /// Copies report settings. DataPoints is copied into a new list so that later edits to one
        /// model's list do not show up in the other. The header fields and flags are assigned as
        /// they stand.
        /// </summary>
        private void SetDocumentationSettings()
        {
            if (Model.DocumentationSettings is null)
            {
                return;
            }

            List<double>? dataPoints = null;

            if (Model.DocumentationSettings.DataPoints is not null)
            {
                // The List constructor copies the elements in order; an empty source gives an
                // empty list, not null.
                dataPoints = new List<double>(Model.DocumentationSettings.DataPoints);
            }

            DataModel.DocumentationSettings = new DN.DocumentationSettings()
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

    /// <summary>
    /// Builds one V10 model from one V11 model with the same per-section structure as the V12
    /// adapter. The target has fewer features, so any value V10 cannot hold either throws
    /// NotCompatibleWithEarlierVersionException or, for some fields, is simply not copied.
    /// </summary>
    private class V10Adapter
    {
        /// <summary>
        /// Target V10 instance, created with the adapter and returned by BuildDataModel.
        /// </summary>
        private V10.DaldaVoDataModel DataModel { get; } = new();

        internal V10Adapter(DaldaVoDataModel? model)
        {
            // Rejecting null here lets the Set and Get methods read Model without their own
            // checks.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        private DaldaVoDataModel Model { get; }

        /// <summary>
        /// Runs the same section steps as the V12 build except for ALS load combinations, which are
        /// not copied, so source ALS combinations are absent from the V10 result. An
        /// incompatibility exception from any step ends the build before the target is returned.
        /// </summary>
        internal V10.DaldaVoDataModel BuildDataModel()
        {
            SetSupports();
            SetLoadGroups();
            SetLoadCases();
            SetULSLoadCombinations();
            SetSLSLoadCombinations();
            SetFireLoadCombinations();
            SetFireSettings();
            SetColumnProperties();
            SetDesignSettings();
            SetBucklingSettings();
            SetDocumentationSettings();

            return DataModel;
        }

        /// <summary>
        /// Support conversion matches the V12 path apart from the target types. A null source
        /// leaves the section unset, and an empty one gives an empty list.
        /// </summary>
        private void SetSupports()
        {
            if (Model.Supports is null)
            {
                return;
            }

            DataModel.Supports = new List<DM.V10.Supports.Support>();

            foreach (var support in Model.Supports)
            {
                DataModel.Supports.Add(new DM.V10.Supports.Support()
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
        /// A null condition stays null; a null Type stays null while SpringStiffness is still
        /// copied. An undeclared type throws.
        /// </summary>
        private DM.V10.Supports.SupportCondition? GetSupportCondition(S.SupportCondition? supportCondition)
        {
            if (supportCondition is null)
            {
                return null;
            }

            return new DM.V10.Supports.SupportCondition()
            {
                Type = supportCondition.Type switch
                {
                    S.SupportConditionType.Free => DM.V10.Supports.SupportConditionType.Free,
                    S.SupportConditionType.Fixed => DM.V10.Supports.SupportConditionType.Fixed,
                    S.SupportConditionType.Spring => DM.V10.Supports.SupportConditionType.Spring,
                    null => null,
                    _ => throw new Exception("Invalid support condition type")
                },
                SpringStiffness = supportCondition.SpringStiffness
            };
        }

        /// <summary>
        /// Uses the same field mapping as the V12 path, except that an accidental load group throws
        /// NotCompatibleWithEarlierVersionException. One such group anywhere in the list fails the
        /// whole conversion.
        /// </summary>
        private void SetLoadGroups()
        {
            if (Model.LoadGroups is null)
            {
                return;
            }

            DataModel.LoadGroups = new List<DM.V10.LoadGroups.LoadGroup>();

            foreach (var loadGroup in Model.LoadGroups)
            {
                // Example: groups PermanentLoad then AccidentalLoad. The first is added to the
                // target list, then this switch throws on the second, and the caller never
                // receives the partly filled model.
                DM.V10.LoadGroups.LoadGroupType? type = loadGroup.Type switch
                {
                    CL.LoadGroupType.PermanentLoad => DM.V10.LoadGroups.LoadGroupType.PermanentLoad,
                    CL.LoadGroupType.DeadLoadVariable => DM.V10.LoadGroups.LoadGroupType.DeadLoadVariable,
                    CL.LoadGroupType.SnowLoad => DM.V10.LoadGroups.LoadGroupType.SnowLoad,
                    CL.LoadGroupType.WindLoad => DM.V10.LoadGroups.LoadGroupType.WindLoad,
                    CL.LoadGroupType.LiveLoadCategoryA => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryA,
                    CL.LoadGroupType.LiveLoadCategoryB => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryB,
                    CL.LoadGroupType.LiveLoadCategoryC => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryC,
                    CL.LoadGroupType.LiveLoadCategoryD => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryD,
                    CL.LoadGroupType.LiveLoadCategoryE => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryE,
                    CL.LoadGroupType.LiveLoadCategoryF => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryF,
                    CL.LoadGroupType.LiveLoadCategoryG => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryG,
                    CL.LoadGroupType.LiveLoadCategoryH => DM.V10.LoadGroups.LoadGroupType.LiveLoadCategoryH,
                    CL.LoadGroupType.VariableLoad => DM.V10.LoadGroups.LoadGroupType.VariableLoad,
                    CL.LoadGroupType.AccidentalLoad => throw new NotCompatibleWithEarlierVersionException("Accidental load is not implement in earlier version"),
                    null => null,
                    _ => throw new Exception("Unknown LoadGroupType")
                };

                // Custom durations map exactly as in the V12 path; all five members have V10
                // counterparts.
                DM.V10.LoadGroups.LoadDuration? loadDuration = loadGroup.CustomLoadDuration switch
                {
                    CL.LoadDuration.Permanent => DM.V10.LoadGroups.LoadDuration.Permanent,
                    CL.LoadDuration.LongTerm => DM.V10.LoadGroups.LoadDuration.LongTerm,
                    CL.LoadDuration.MediumTerm => DM.V10.LoadGroups.LoadDuration.MediumTerm,
                    CL.LoadDuration.ShortTerm => DM.V10.LoadGroups.LoadDuration.ShortTerm,
                    CL.LoadDuration.Instantaneous => DM.V10.LoadGroups.LoadDuration.Instantaneous,
                    null => null,
                    _ => throw new Exception("Unknown LoadDuration")
                };

                var loadGroupModel = new DM.V10.LoadGroups.LoadGroup()
                {
                    Name = loadGroup.Name,
                    Type = type,
                    CustomPsi0 = loadGroup.CustomPsi0,
                    CustomPsi1 = loadGroup.CustomPsi1,
                    CustomPsi2 = loadGroup.CustomPsi2,
                    CustomLoadDuration = loadDuration
                };

                DataModel.LoadGroups.Add(loadGroupModel);
            }
        }

        /// <summary>
        /// Load cases keep their shape. LoadGroup and IncludeSelfWeight are copied as they stand,
        /// and each load list is converted separately.
        /// </summary>
        private void SetLoadCases()
        {
            if (Model.LoadCases is null)
            {
                return;
            }

            DataModel.LoadCases = new List<DM.V10.LoadCase>();

            foreach (var loadCase in Model.LoadCases)
            {
                DataModel.LoadCases.Add(new DM.V10.LoadCase()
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
        /// Null in, null out. Otherwise it returns a same-order list with start and end values
        /// copied pairwise.
        /// </summary>
        private List<DM.V10.Loads.DistributedLoad>? GetDistributedLoads(IEnumerable<LLL.DistributedLoad>? distributedLoads)
        {
            if (distributedLoads is null)
            {
                return null;
            }

            var conv = new List<DM.V10.Loads.DistributedLoad>();

            foreach (var load in distributedLoads)
            {
                conv.Add(new DM.V10.Loads.DistributedLoad()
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

            return conv;
        }

        /// <summary>
        /// Null in, null out. Forces, moments and location are copied without rescaling.
        /// </summary>
        private List<DM.V10.Loads.PointLoad>? GetPointLoads(IEnumerable<LLL.PointLoad>? pointLoads)
        {
            if (pointLoads is null)
            {
                return null;
            }

            var conv = new List<DM.V10.Loads.PointLoad>();

            foreach (var load in pointLoads)
            {
                conv.Add(new DM.V10.Loads.PointLoad()
                {
                    LoadZ = load.LoadZ,
                    LoadY = load.LoadY,
                    MomentY = load.MomentY,
                    MomentZ = load.MomentZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }

            return conv;
        }

        /// <summary>
        /// Null in, null out. The axial load and both eccentricities are copied without rescaling.
        /// </summary>
        private List<DM.V10.Loads.AxialPointLoad>? GetAxialPointLoads(IEnumerable<LLL.AxialPointLoad>? pointLoads)
        {
            if (pointLoads is null)
            {
                return null;
            }

            var conv = new List<DM.V10.Loads.AxialPointLoad>();

            foreach (var load in pointLoads)
            {
                conv.Add(new DM.V10.Loads.AxialPointLoad()
                {
                    Load = load.Load,
                    EccentricityY = load.EccentricityY,
                    EccentricityZ = load.EccentricityZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }

            return conv;
        }

        /// <summary>
        /// ULS combinations keep the same four fields as in the V12 path.
        /// </summary>
        private void SetULSLoadCombinations()
        {
            if (Model.ULSLoadCombinations is null)
            {
                return;
            }

            DataModel.ULSLoadCombinations = new List<DM.V10.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.ULSLoadCombinations)
            {
                DataModel.ULSLoadCombinations.Add(new DM.V10.LoadCombinations.LoadCombination()
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors),
                });
            }
        }

        /// <summary>
        /// SLS combinations keep all their check flags and limits, since the V10 combination holds
        /// the same fields.
        /// </summary>
        private void SetSLSLoadCombinations()
        {
            if (Model.SLSLoadCombinations is null)
            {
                return;
            }

            DataModel.SLSLoadCombinations = new List<DM.V10.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.SLSLoadCombinations)
            {
                DataModel.SLSLoadCombinations.Add(new DM.V10.LoadCombinations.LoadCombination()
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
        /// Fire combinations keep the same four fields as ULS.
        /// </summary>
        private void SetFireLoadCombinations()
        {
            if (Model.FireLoadCombinations is null)
            {
                return;
            }

            DataModel.FireLoadCombinations = new List<DM.V10.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.FireLoadCombinations)
            {
                DataModel.FireLoadCombinations.Add(new DM.V10.LoadCombinations.LoadCombination()
                {
                    Name = loadCombination.Name,
                    Imperfection = GetImperfectionType(loadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(loadCombination.LoadCasesAndFactors)
                });
            }
        }

        /// <summary>
        /// The three imperfection options all exist in V10. Null stays null, and anything else
        /// throws.
        /// </summary>
        private DM.V10.LoadCombinations.ImperfectionType? GetImperfectionType(LC.ImperfectionType? imperfectionType)
        {
            return imperfectionType switch
            {
                LC.ImperfectionType.StrongAxis => DM.V10.LoadCombinations.ImperfectionType.StrongAxis,
                LC.ImperfectionType.WeakAxis => DM.V10.LoadCombinations.ImperfectionType.WeakAxis,
                LC.ImperfectionType.None => DM.V10.LoadCombinations.ImperfectionType.None,
                null => null,
                _ => throw new Exception("Unknown ImperfectionType")
            };
        }

        /// <summary>
        /// Returns the V10 load-group duration enum, which V10 combinations also use.
        /// </summary>
        private DM.V10.LoadGroups.LoadDuration? GetLoadDuration(CL.LoadDuration? loadDuration)
        {
            return loadDuration switch
            {
                CL.LoadDuration.Permanent => DM.V10.LoadGroups.LoadDuration.Permanent,
                CL.LoadDuration.LongTerm => DM.V10.LoadGroups.LoadDuration.LongTerm,
                CL.LoadDuration.MediumTerm => DM.V10.LoadGroups.LoadDuration.MediumTerm,
                CL.LoadDuration.ShortTerm => DM.V10.LoadGroups.LoadDuration.ShortTerm,
                CL.LoadDuration.Instantaneous => DM.V10.LoadGroups.LoadDuration.Instantaneous,
                null => null,
                _ => throw new Exception("Unknown LoadDuration")
            };
        }

        /// <summary>
        /// Copies case-factor pairs in order, with LoadCase and Factor unchanged.
        /// </summary>
        private List<DM.V10.LoadCombinations.LoadCaseAndFactor>? GetLoadCaseAndFactors(IEnumerable<DM.V11.LoadCombinations.LoadCaseAndFactor>? loadCaseAndFactors)
        {
            if (loadCaseAndFactors is null)
            {
                return null;
            }

            var conv = new List<DM.V10.LoadCombinations.LoadCaseAndFactor>();

            foreach (var cf in loadCaseAndFactors)
            {
                conv.Add(new DM.V10.LoadCombinations.LoadCaseAndFactor()
                {
                    LoadCase = cf.LoadCase,
                    Factor = cf.Factor
                });
            }

            return conv;
        }

        /// <summary>
        /// Fire settings convert as in the V12 path. The enum switches run before the target is
        /// assigned, so an undeclared value leaves FireSettings unset.
        /// </summary>
        private void SetFireSettings()
        {
            if (Model.FireSettings is null)
            {
                return;
            }

            DM.V10.Settings.FireType? fireType = Model.FireSettings.FireType switch
            {
                SN.FireType.StandardFire => DM.V10.Settings.FireType.StandardFire,
                SN.FireType.ExternalFire => DM.V10.Settings.FireType.ExternalFire,
                null => null,
                _ => throw new Exception("Unknown FireType")
            };

            DM.V10.Settings.SteelFireCalculationMethod? steelFireCalculationType = Model.FireSettings.FireCalculationMethod switch
            {
                SN.SteelFireCalculationMethod.FireTime => DM.V10.Settings.SteelFireCalculationMethod.FireTime,
                SN.SteelFireCalculationMethod.FireTemperature => DM.V10.Settings.SteelFireCalculationMethod.FireTemperature,
                null => null,
                _ => throw new Exception("Unknown SteelFireCalculationMethod")
            };

            DataModel.FireSettings = new DM.V10.Settings.FireSettings()
            {
                FireTime = Model.FireSettings.FireTime,
                FireType = fireType,
                TopFireExposed = Model.FireSettings.TopFireExposed,
                RightSideFireExposed = Model.FireSettings.RightSideFireExposed,
                BottomFireExposed = Model.FireSettings.BottomFireExposed,
                LeftSideFireExposed = Model.FireSettings.LeftSideFireExposed,
                FireCalculationMethod = steelFireCalculationType,
                FireTemperature = Model.FireSettings.FireTemperature
            };
        }

        /// <summary>
        /// The type switch throws for ConcreteBeam before any property block is converted. The
        /// concrete beam block itself is not copied, so a model with another column type and a beam
        /// block converts with that block dropped.
        /// </summary>
        private void SetColumnProperties()
        {
            if (Model.ColumnProperties is null)
            {
                return;
            }

            // Example: RoundConcreteColumn maps to the V10 round column type. ConcreteBeam throws
            // NotCompatibleWithEarlierVersionException, and a null type stays null.
            DM.V10.ColumnType? columnType = Model.ColumnProperties.ColumnType switch
            {
                ColumnType.SteelColumn => DM.V10.ColumnType.SteelColumn,
                ColumnType.TimberColumn => DM.V10.ColumnType.TimberColumn,
                ColumnType.RectangularConcreteColumn => DM.V10.ColumnType.RectangularConcreteColumn,
                ColumnType.RoundConcreteColumn => DM.V10.ColumnType.RoundConcreteColumn,
                ColumnType.ConcreteWall => DM.V10.ColumnType.ConcreteWall,
                ColumnType.ConcreteBeam => throw new NotCompatibleWithEarlierVersionException("Concrete beam section is not implemented in earlier version"),
                null => null,
                _ => throw new Exception("Unknown ColumnType")
            };

            DataModel.ColumnProperties = new DM.V10.ColumnProperties()
            {
                ColumnType = columnType,
                SteelColumnProperties = GetSteelColumnProperties(),
                ConcreteWallProperties = GetConcreteWallProperties(),
                RectangularConcreteColumnProperties = GetRectangularConcreteColumnProperties(),
                RoundConcreteColumnProperties = GetRoundConcreteColumnProperties(),
                TimberColumnProperties = GetTimberColumnProperties()
            };
        }

        /// <summary>
        /// A missing steel grade yields properties with SectionName set and SteelGrade null.
        /// </summary>
        private DM.V10.Steel.SteelColumnProperties? GetSteelColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.SteelColumnProperties is null)
            {
                return null;
            }

            DM.V10.Steel.SteelMaterial? steelGrade = null;

            if (Model.ColumnProperties.SteelColumnProperties.SteelGrade is not null)
            {
                steelGrade = new()
                {
                    Name = Model.ColumnProperties.SteelColumnProperties.SteelGrade.Name,
                    YieldStress = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YieldStress,
                    YoungsModulus = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YoungsModulus
                };
            }

            return new DM.V10.Steel.SteelColumnProperties()
            {
                SectionName = Model.ColumnProperties.SteelColumnProperties.SectionName,
                SteelGrade = steelGrade
            };
        }

        /// <summary>
        /// LVL timber throws NotCompatibleWithEarlierVersionException. The tensile strength and the
        /// four LVL edge and flat values are not copied, so a solid or glulam grade converts
        /// without them.
        /// </summary>
        private DM.V10.Timber.TimberColumnProperties? GetTimberColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.TimberColumnProperties is null)
            {
                return null;
            }

            DM.V10.Timber.TimberMaterial? timberGrade = null;

            if (Model.ColumnProperties.TimberColumnProperties.TimberGrade is not null)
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
                    Type = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Type switch
                    {
                        DM.V11.Timber.TimberType.SolidTimber => DM.V10.Timber.TimberType.SolidTimber,
                        DM.V11.Timber.TimberType.Glulam => DM.V10.Timber.TimberType.Glulam,
                        DM.V11.Timber.TimberType.LVL => throw new NotCompatibleWithEarlierVersionException("LVL is not implement in earlier version"),
                        null => null,
                        _ => throw new Exception("Unknown TimberType"),
                    },
                };
            }

            return new DM.V10.Timber.TimberColumnProperties()
            {
                SectionName = Model.ColumnProperties.TimberColumnProperties.SectionName,
                TimberGrade = timberGrade
            };
        }

        /// <summary>
        /// Copies the rectangular column field for field and converts its materials through the
        /// shared helpers.
        /// </summary>
        private DM.V10.Concrete.RectangularConcreteColumnProperties? GetRectangularConcreteColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.RectangularConcreteColumnProperties is null)
            {
                return null;
            }

            return new DM.V10.Concrete.RectangularConcreteColumnProperties()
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
        /// Aggregate type and cement class map by name; each may be null on its own, and an
        /// undeclared value throws.
        /// </summary>
        private DM.V10.Concrete.ConcreteMaterial? GetConcreteMaterial(DM.V11.Concrete.ConcreteMaterial? concreteMaterial)
        {
            if (concreteMaterial is null)
            {
                return null;
            }

            return new DM.V10.Concrete.ConcreteMaterial()
            {
                AggregateSize = concreteMaterial.AggregateSize,
                Name = concreteMaterial.Name,
                CompressiveStrength = concreteMaterial.CompressiveStrength,
                AggregateType = concreteMaterial.AggregateType switch
                {
                    DM.V11.Concrete.ConcreteAggregate.Siliceous => DM.V10.Concrete.ConcreteAggregate.Siliceous,
                    DM.V11.Concrete.ConcreteAggregate.Calcareous => DM.V10.Concrete.ConcreteAggregate.Calcareous,
                    null => null,
                    _ => throw new Exception("Unknown ConcreteAggregate")
                },
                CementClass = concreteMaterial.CementClass switch
                {
                    DM.V11.Concrete.CementClass.ClassS => DM.V10.Concrete.CementClass.ClassS,
                    DM.V11.Concrete.CementClass.ClassN => DM.V10.Concrete.CementClass.ClassN,
                    DM.V11.Concrete.CementClass.ClassR => DM.V10.Concrete.CementClass.ClassR,
                    null => null,
                    _ => throw new Exception("Unknown CementClass")
                }
            };
        }

        /// <summary>
        /// Copies diameter and spacing and converts the stirrup material through the reinforcement
        /// helper.
        /// </summary>
        private DM.V10.Concrete.Stirrups? GetStirrups(DM.V11.Concrete.Stirrups? stirrups)
        {
            if (stirrups is null)
            {
                return null;
            }

            return new DM.V10.Concrete.Stirrups
            {
                Diameter = stirrups.Diameter,
                Spacing = stirrups.Spacing,
                Material = GetReinforcementMaterial(stirrups.Material),
            };
        }

        /// <summary>
        /// Each call creates a new V10 material, so materials shared in the source become separate
        /// instances.
        /// </summary>
        private DM.V10.Concrete.ReinforcementMaterial? GetReinforcementMaterial(DM.V11.Concrete.ReinforcementMaterial? reinforcement)
        {
            if (reinforcement is null)
            {
                return null;
            }

            return new DM.V10.Concrete.ReinforcementMaterial
            {
                Name = reinforcement.Name,
                YoungsModulus = reinforcement.YoungsModulus,
                YieldStrength = reinforcement.YieldStrength,
                Type = reinforcement.Type switch
                {
                    DM.V11.Concrete.ReinforcementType.HotRolled => DM.V10.Concrete.ReinforcementType.HotRolled,
                    DM.V11.Concrete.ReinforcementType.ColdWorked => DM.V10.Concrete.ReinforcementType.ColdWorked,
                    DM.V11.Concrete.ReinforcementType.Quenched => DM.V10.Concrete.ReinforcementType.Quenched,
                    null => null,
                    _ => throw new Exception("Unknown ReinforcementType")
                }
            };
        }

        /// <summary>
        /// Copies the round column's dimensions and bar count and converts its three material parts
        /// through the shared helpers.
        /// </summary>
        private DM.V10.Concrete.RoundConcreteColumnProperties? GetRoundConcreteColumnProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.RoundConcreteColumnProperties is null)
            {
                return null;
            }

            return new DM.V10.Concrete.RoundConcreteColumnProperties()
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
        /// Converts the wall's thickness and cover, and converts each rebar net independently, so
        /// either net may stay null.
        /// </summary>
        private DM.V10.Concrete.ConcreteWallProperties? GetConcreteWallProperties()
        {
            if (Model.ColumnProperties is null || Model.ColumnProperties.ConcreteWallProperties is null)
            {
                return null;
            }

            return new DM.V10.Concrete.ConcreteWallProperties()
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
        /// Copies diameter, spacing, AutoSpacing and edge distance together.
        /// </summary>
        private DM.V10.Concrete.RebarNet? GetRebarNet(DM.V11.Concrete.RebarNet? rebarNet)
        {
            if (rebarNet is null)
            {
                return null;
            }

            return new DM.V10.Concrete.RebarNet
            {
                Diameter = rebarNet.Diameter,
                Spacing = rebarNet.Spacing,
                AutoSpacing = rebarNet.AutoSpacing,
                DistanceFromEdge = rebarNet.DistanceFromEdge
            };
        }

        /// <summary>
        /// Maps onto V10 names that end in Fi. SteelGammaMFireALS feeds SteelGammaMFi,
        /// TimberGammaMFireALS feeds TimberGammaMFi, and ConcreteGammaCFireALS feeds both
        /// ConcreteGammaCFi and ConcreteGammaCTensionFi; for example, 1.2 gives 1.2 in both.
        /// TimberGammaMLVL is not copied.
        /// </summary>
        private void SetDesignSettings()
        {
            if (Model.DesignSettings is null)
            {
                return;
            }

            DataModel.DesignSettings = new DM.V10.Settings.DesignSettings()
            {
                ConcreteGammaC = Model.DesignSettings.ConcreteGammaC,
                ConcreteGammaS = Model.DesignSettings.ConcreteGammaS,
                ConcreteGammaCE = Model.DesignSettings.ConcreteGammaCE,
                ExposedToPrecipitationAndSolarRadiation = Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation,
                SteelGammaM0 = Model.DesignSettings.SteelGammaM0,
                SteelGammaM1 = Model.DesignSettings.SteelGammaM1,
                SteelGammaMFi = Model.DesignSettings.SteelGammaMFireALS,
                TimberGammaMGlulam = Model.DesignSettings.TimberGammaMGlulam,
                TimberGammaMSolid = Model.DesignSettings.TimberGammaMSolid,
                TimberGammaMFi = Model.DesignSettings.TimberGammaMFireALS,
                ConcreteGammaCEFi = Model.DesignSettings.ConcreteGammaCEFireALS,
                ConcreteGammaCFi = Model.DesignSettings.ConcreteGammaCFireALS,
                ConcreteGammaSFi = Model.DesignSettings.ConcreteGammaSFireALS,
                ConcreteGammaCTensionFi = Model.DesignSettings.ConcreteGammaCFireALS,
                ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,
                DesignCode = Model.DesignSettings.DesignCode switch
                {
                    SN.DesignCode.Eurocode => DM.V10.Settings.DesignCode.Eurocode,
                    SN.DesignCode.EurocodeDKNA => DM.V10.Settings.DesignCode.EurocodeDKNA,
                    SN.DesignCode.EurocodeSSNA => DM.V10.Settings.DesignCode.EurocodeSSNA,
                    null => null,
                    _ => throw new Exception("Unknown DesignCode")
                },
                CharacteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
                {
                    SN.CharacteristicSnowLoadOptions.Between1_2 => DM.V10.Settings.CharacteristicSnowLoadOptions.Between1_2,
                    SN.CharacteristicSnowLoadOptions.Between2_3 => DM.V10.Settings.CharacteristicSnowLoadOptions.Between2_3,
                    SN.CharacteristicSnowLoadOptions.Above3 => DM.V10.Settings.CharacteristicSnowLoadOptions.Above3,
                    null => null,
                    _ => throw new Exception("Unknown CharacteristicSnowLoadOptions")
                },
                CotTheta = Model.DesignSettings.CotTheta,
                RelativeHumidity = Model.DesignSettings.RelativeHumidity,
                UseRebarsInCompression = Model.DesignSettings.UseRebarsInCompression switch
                {
                    SN.UseRebarsInCompressionOptions.Yes => DM.V10.Settings.UseRebarsInCompressionOptions.Yes,
                    SN.UseRebarsInCompressionOptions.No => DM.V10.Settings.UseRebarsInCompressionOptions.No,
                    SN.UseRebarsInCompressionOptions.Auto => DM.V10.Settings.UseRebarsInCompressionOptions.Auto,
                    null => null,
                    _ => throw new Exception("Unknown UseRebarsInCompressionOptions")
                },
                ConsequenceClass = Model.DesignSettings.ConsequenceClass switch
                {
                    SN.ConsequenceClass.CC1 => DM.V10.Settings.ConsequenceClass.CC1,
                    SN.ConsequenceClass.CC2 => DM.V10.Settings.ConsequenceClass.CC2,
                    SN.ConsequenceClass.CC3 => DM.V10.Settings.ConsequenceClass.CC3,
                    null => null,
                    _ => throw new Exception("Unknown ConsequenceClass")
                },
                SafetyClass = Model.DesignSettings.SafetyClass switch
                {
                    SN.SafetyClass.Class1 => DM.V10.Settings.SafetyClass.Class1,
                    SN.SafetyClass.Class2 => DM.V10.Settings.SafetyClass.Class2,
                    SN.SafetyClass.Class3 => DM.V10.Settings.SafetyClass.Class3,
                    null => null,
                    _ => throw new Exception("Unknown SafetyClass")
                },
                ServiceClass = Model.DesignSettings.ServiceClass switch
                {
                    SN.ServiceClass.ServiceClass1 => DM.V10.Settings.ServiceClass.ServiceClass1,
                    SN.ServiceClass.ServiceClass2 => DM.V10.Settings.ServiceClass.ServiceClass2,
                    SN.ServiceClass.ServiceClass3 => DM.V10.Settings.ServiceClass.ServiceClass3,
                    null => null,
                    _ => throw new Exception("Unknown ServiceClass")
                },
                SiteLocation = Model.DesignSettings.SiteLocation switch
                {
                    SN.SiteLocation.CENMemberStateBelow1000m => DM.V10.Settings.SiteLocation.CENMemberStateBelow1000m,
                    SN.SiteLocation.CENMemberStateAbove1000m => DM.V10.Settings.SiteLocation.CENMemberStateAbove1000m,
                    SN.SiteLocation.FinlandIcelandNorwaySweden => DM.V10.Settings.SiteLocation.FinlandIcelandNorwaySweden,
                    null => null,
                    _ => throw new Exception("Unknown SiteLocation")
                }
            };
        }

        /// <summary>
        /// TwistRestrained and ZAxisRestrained pass through directly. The Y-axis restraint and both
        /// load attack points map by name, with null kept as null.
        /// </summary>
        private void SetBucklingSettings()
        {
            if (Model.BucklingSettings is null)
            {
                return;
            }

            DataModel.BucklingSettings = new DM.V10.Settings.BucklingSettings
            {
                TwistRestrained = Model.BucklingSettings.TwistRestrained,
                YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.YAxisLoadAttackPoint),
                ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.ZAxisLoadAttackPoint),
                YAxisRestrained = Model.BucklingSettings.YAxisRestrained switch
                {
                    SN.BucklingAxisRestraint.Free => DM.V10.Settings.BucklingAxisRestraint.Free,
                    SN.BucklingAxisRestraint.Restraint => DM.V10.Settings.BucklingAxisRestraint.Restraint,
                    SN.BucklingAxisRestraint.TopRestraint => DM.V10.Settings.BucklingAxisRestraint.TopRestraint,
                    SN.BucklingAxisRestraint.BottomRestraint => DM.V10.Settings.BucklingAxisRestraint.BottomRestraint,
                    null => null,
                    _ => throw new Exception("Unknown WeakAxisRestraint")
                },
                ZAxisRestrained = Model.BucklingSettings.ZAxisRestrained
            };
        }

        /// <summary>
        /// Used for both axes. Top, Middle and Bottom map by name, and anything else throws.
        /// </summary>
        private DM.V10.Settings.LoadAttackPoint? GetLoadAttackPoint(SN.LoadAttackPoint? loadAttackPoint)
        {
            return loadAttackPoint switch
            {
                SN.LoadAttackPoint.Top => DM.V10.Settings.LoadAttackPoint.Top,
                SN.LoadAttackPoint.Middle => DM.V10.Settings.LoadAttackPoint.Middle,
                SN.LoadAttackPoint.Bottom => DM.V10.Settings.LoadAttackPoint.Bottom,
                null => null,
                _ => throw new Exception("Unknown LoadAttackPoint"),
            };
        }

        /// <summary>
        /// Report settings convert as in the V12 path, with header fields and flags assigned as
        /// they stand.
        /// </summary>
        private void SetDocumentationSettings()
        {
            if (Model.DocumentationSettings is null)
            {
                return;
            }

            List<double>? dataPoints = null;

            if (Model.DocumentationSettings.DataPoints is not null)
            {
                // A copied list keeps the V10 model from sharing its DataPoints list with the
                // source; empty stays empty.
                dataPoints = new List<double>(Model.DocumentationSettings.DataPoints);
            }

            DataModel.DocumentationSettings = new DM.V10.Settings.DocumentationSettings()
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
