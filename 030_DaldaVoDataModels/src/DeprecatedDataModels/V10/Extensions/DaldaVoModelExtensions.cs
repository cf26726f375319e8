/*
 * Converts a V10 DaldaVo data model into a new V11 model by building fresh V11 objects section by
 * section and translating every enum value member by member through switch expressions. ToV11
 * creates a private adapter that holds the V10 source and an empty V11 target. BuildDataModel then
 * runs one Set step per section: supports, load groups, load cases, the three load combination
 * lists, fire settings, column properties, design, buckling and documentation settings. Each step
 * reads only the source and writes its own target property, and Get helpers build the nested
 * objects. A missing source section leaves the target property as created, a null enum stays null,
 * and an enum value with no listed match throws.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V10.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V10.LoadGroups;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Timber;
using DaldaVo.DataModels.DeprecatedDataModels.V11.Loads;
using V11 = DaldaVo.DataModels.DeprecatedDataModels.V11;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Extensions;

/// <summary>
/// Hosts the ToV11 extension method; internal, so it can only be called from inside this assembly.
/// </summary>
internal static class DaldaVoModelExtensions
{
    /// <summary>
    /// Each call builds a new adapter, so every conversion returns a separate V11 model and no
    /// target state is carried over between calls. Because the adapter constructor checks its
    /// argument, calling this on a null model throws ArgumentNullException before any conversion
    /// work runs.
    /// </summary>
    internal static V11.DaldaVoDataModel ToV11(this DaldaVoDataModel model)
    {
        var adapter = new V11Adapter(model);
        // All the real mapping happens here; the returned object is the adapter's own DataModel
        // instance.
        return adapter.BuildDataModel();
    }

    /// <summary>
    /// Pairs one V10 source model with one V11 target. The Set methods fill the target in place,
    /// and the Get helpers return new V11 objects that the Set methods attach.
    /// </summary>
    private class V11Adapter
    {
        /// <summary>
        /// Created empty when the adapter is built. Any section whose source is null is never
        /// assigned, so it keeps the value the V11 constructor gives it.
        /// </summary>
        private V11.DaldaVoDataModel DataModel { get; } = new();

        internal V11Adapter(DaldaVoDataModel model)
        {
            // Rejects a null source here, so the Set methods can read Model without checking it
            // again.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Only read during conversion; no step writes back to the V10 model.
        /// </summary>
        private DaldaVoDataModel Model { get; }

        /// <summary>
        /// The eleven Set steps write disjoint target properties and don't read each other's
        /// results, so they could run in any order. Calling this twice reuses the same target: the
        /// steps assign new lists and objects, replacing what the first call produced.
        /// </summary>
        internal V11.DaldaVoDataModel BuildDataModel()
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
            // The adapter's own target is returned, not a copy, so the caller owns it from here
            // on.
            return DataModel;
        }

        /// <summary>
        /// Copies each support in source order, translating its six degree-of-freedom conditions
        /// one by one.
        /// </summary>
        private void SetSupports()
        {
            // With no source list the target's Supports is left as created. An empty source list
            // instead yields an empty target list.
            if (Model.Supports == null) return;

            // Assigns a new list, so the target never shares the source's collection.
            DataModel.Supports = [];
            foreach (var support in Model.Supports)
            {
                // Location and Comment are assigned as they are. The three displacements and three
                // rotations each go through GetSupportCondition, so a null condition on one axis
                // stays null on that axis.
                DataModel.Supports.Add(new V11.Supports.Support
                {
                    Location = support.Location,
                    DisplacementX = GetSupportCondition(support.DisplacementX),
                    DisplacementY = GetSupportCondition(support.DisplacementY),
                    DisplacementZ = GetSupportCondition(support.DisplacementZ),
                    RotationZ = GetSupportCondition(support.RotationZ),
                    RotationY = GetSupportCondition(support.RotationY),
                    RotationX = GetSupportCondition(support.RotationX),
                    Comment = support.Comment,
                });
            }
        }

        /// <summary>
        /// Builds a V11 condition from a V10 one. Used for all six axes of a support.
        /// </summary>
        private V11.Supports.SupportCondition? GetSupportCondition(SupportCondition? supportCondition)
        {
            // An unset axis yields null, not a condition with default values.
            if (supportCondition == null) return null;

            return new V11.Supports.SupportCondition
            {
                Type = supportCondition.Type switch
                {
                    SupportConditionType.Free => V11.Supports.SupportConditionType.Free,
                    SupportConditionType.Fixed => V11.Supports.SupportConditionType.Fixed,
                    SupportConditionType.Spring => V11.Supports.SupportConditionType.Spring,
                    null => null,
                    _ => throw new Exception("Invalid support condition type")
                },
                SpringStiffness = supportCondition.SpringStiffness
            };
        }

        /// <summary>
        /// Converts each load group, translating its type and custom duration and copying the three
        /// Psi factors unchanged.
        /// </summary>
        private void SetLoadGroups()
        {
            // A null source list leaves the target's LoadGroups as created; an empty list gives an
            // empty target list.
            if (Model.LoadGroups == null) return;
            
            // A new list is assigned, so earlier contents of the target are dropped.
            DataModel.LoadGroups = [];

            foreach (var loadGroup in Model.LoadGroups)
            {
                // Thirteen group types map one to one onto the V11 enum. Any value outside them
                // throws, so a source with an unrecognised group type cannot be converted.
                var loadGroupType = loadGroup.Type switch
                {
                    LoadGroupType.PermanentLoad => V11.LoadGroups.LoadGroupType.PermanentLoad,
                    LoadGroupType.DeadLoadVariable => V11.LoadGroups.LoadGroupType.DeadLoadVariable,
                    LoadGroupType.SnowLoad => V11.LoadGroups.LoadGroupType.SnowLoad,
                    LoadGroupType.WindLoad => V11.LoadGroups.LoadGroupType.WindLoad,
                    LoadGroupType.LiveLoadCategoryA => V11.LoadGroups.LoadGroupType.LiveLoadCategoryA,
                    LoadGroupType.LiveLoadCategoryB => V11.LoadGroups.LoadGroupType.LiveLoadCategoryB,
                    LoadGroupType.LiveLoadCategoryC => V11.LoadGroups.LoadGroupType.LiveLoadCategoryC,
                    LoadGroupType.LiveLoadCategoryD => V11.LoadGroups.LoadGroupType.LiveLoadCategoryD,
                    LoadGroupType.LiveLoadCategoryE => V11.LoadGroups.LoadGroupType.LiveLoadCategoryE,
                    LoadGroupType.LiveLoadCategoryF => V11.LoadGroups.LoadGroupType.LiveLoadCategoryF,
                    LoadGroupType.LiveLoadCategoryG => V11.LoadGroups.LoadGroupType.LiveLoadCategoryG,
                    LoadGroupType.LiveLoadCategoryH => V11.LoadGroups.LoadGroupType.LiveLoadCategoryH,
                    LoadGroupType.VariableLoad => V11.LoadGroups.LoadGroupType.VariableLoad,
                    _ => throw new Exception("Unknown LoadGroupType")
                };
                
                // The five duration values map by name. Any other value reaches the throwing arm
                // and stops the conversion.
                var loadDuration = loadGroup.CustomLoadDuration switch
                {
                    LoadDuration.Permanent => V11.LoadGroups.LoadDuration.Permanent,
                    LoadDuration.LongTerm => V11.LoadGroups.LoadDuration.LongTerm,
                    LoadDuration.MediumTerm => V11.LoadGroups.LoadDuration.MediumTerm,
                    LoadDuration.ShortTerm => V11.LoadGroups.LoadDuration.ShortTerm,
                    LoadDuration.Instantaneous => V11.LoadGroups.LoadDuration.Instantaneous,
                    _ => throw new Exception("Unknown LoadDuration")
                };
                
                // CustomPsi0, CustomPsi1 and CustomPsi2 are copied as they are, with no defaults
                // filled in from the group type.
                DataModel.LoadGroups.Add(new V11.LoadGroups.LoadGroup
                {
                    Name = loadGroup.Name,
                    Type = loadGroupType,
                    CustomPsi0 = loadGroup.CustomPsi0,
                    CustomPsi1 = loadGroup.CustomPsi1,
                    CustomPsi2 = loadGroup.CustomPsi2,
                    CustomLoadDuration = loadDuration
                });
            }
        }

        /// <summary>
        /// Converts each load case, keeping its name and group reference and converting its three
        /// kinds of load lists separately.
        /// </summary>
        private void SetLoadCases()
        {
            if (Model.LoadCases == null) return;
            
            // Replaces any earlier list with a new one so the target owns its load cases.
            DataModel.LoadCases = [];

            foreach (var loadCase in Model.LoadCases)
            {
                // LoadGroup is copied unchanged, so the case points at the same group value it had
                // in V10. Each load list goes through its helper, where a null list stays null and
                // an empty list stays empty.
                DataModel.LoadCases.Add(new V11.LoadCase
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
        /// The parameter names the V10 type explicitly. The unqualified DistributedLoad in the
        /// return type and body resolves through the V11.Loads using directive, so the result holds
        /// V11 objects.
        /// </summary>
        private List<DistributedLoad>? GetDistributedLoads(IEnumerable<V10.Loads.DistributedLoad>? distributedLoads)
        {
            // Null input returns null, so a load case with no distributed loads stays without them
            // in V11.
            if (distributedLoads == null) return null;
            
            var loads = new List<DistributedLoad>();

            // Keeps source order. Start and end locations and the Y and Z start and end values are
            // copied in pairs, without reordering or checks.
            foreach (var load in distributedLoads)
            {
                loads.Add(new DistributedLoad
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

            // Returns a new list even when the source was empty, so an empty V10 list becomes an
            // empty V11 list, not null.
            return loads;
        }

        /// <summary>
        /// Same pattern as the distributed loads. Each point load keeps its Y and Z forces, both
        /// moments, its location and its comment.
        /// </summary>
        private List<PointLoad>? GetPointLoads(IEnumerable<V10.Loads.PointLoad>? pointLoads)
        {
            // A null list is passed through as null.
            if (pointLoads == null) return null;
            
            var loads = new List<PointLoad>();
            
            foreach (var load in pointLoads)
            {
                loads.Add(new PointLoad
                {
                    LoadZ = load.LoadZ,
                    LoadY = load.LoadY,
                    MomentY = load.MomentY,
                    MomentZ = load.MomentZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }
            
            // The new list has one V11 point load per source entry, in the same order.
            return loads;
        }
        
        /// <summary>
        /// Converts axial point loads: the load value, the Y and Z eccentricities, the location and
        /// the comment are copied one to one into V11.Loads objects.
        /// </summary>
        private List<AxialPointLoad>? GetAxialPointLoads(IEnumerable<V10.Loads.AxialPointLoad>? pointLoads)
        {
            // Null in, null out, matching the other load list helpers.
            if (pointLoads == null) return null;
            
            var loads = new List<AxialPointLoad>();
            
            foreach (var load in pointLoads)
            {
                loads.Add(new AxialPointLoad
                {
                    Load = load.Load,
                    EccentricityY = load.EccentricityY,
                    EccentricityZ = load.EccentricityZ,
                    Comment = load.Comment,
                    Location = load.Location
                });
            }
            
            // Result order matches the source enumeration order.
            return loads;
        }

        /// <summary>
        /// ULS, SLS and fire combinations all become V11 LoadCombination objects. ULS carries only
        /// the name, imperfection, duration and factor list.
        /// </summary>
        private void SetULSLoadCombinations()
        {
            // Missing ULS combinations leave the target list as created.
            if (Model.ULSLoadCombinations == null) return;
            
            // A new list is assigned, so the V11 model does not share the source list.
            DataModel.ULSLoadCombinations = [];

            // Each combination is converted on its own; imperfection and duration go through the
            // shared helpers so null stays null.
            foreach (var ulsLoadCombination in Model.ULSLoadCombinations)
            {
                DataModel.ULSLoadCombinations.Add(new V11.LoadCombinations.LoadCombination
                {
                    Name = ulsLoadCombination.Name,
                    Imperfection = GetImperfectionType(ulsLoadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(ulsLoadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(ulsLoadCombination.LoadCasesAndFactors)
                });
            }
        }
        
        /// <summary>
        /// Same conversion as ULS, plus the serviceability fields: deflection, final deflection,
        /// relative stress and crack width flags and their limits, all copied unchanged.
        /// </summary>
        private void SetSLSLoadCombinations()
        {
            // Missing SLS combinations leave the target list as created.
            if (Model.SLSLoadCombinations == null) return;
            
            DataModel.SLSLoadCombinations = [];

            // Limits are copied whether or not their matching check flag is set, so switching a
            // check on later in V11 finds the old limit.
            foreach (var slsLoadCombination in Model.SLSLoadCombinations)
            {
                DataModel.SLSLoadCombinations.Add(new V11.LoadCombinations.LoadCombination
                {
                    Name = slsLoadCombination.Name,
                    Imperfection = GetImperfectionType(slsLoadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(slsLoadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(slsLoadCombination.LoadCasesAndFactors),
                    DeflectionCheck = slsLoadCombination.DeflectionCheck,
                    RelativeStressCheck = slsLoadCombination.RelativeStressCheck,
                    DeflectionLimit = slsLoadCombination.DeflectionLimit,
                    FinalDeflectionCheck = slsLoadCombination.FinalDeflectionCheck,
                    CrackWidthCheck = slsLoadCombination.CrackWidthCheck,
                    CrackWidthLimit = slsLoadCombination.CrackWidthLimit,
                    RelativeStressLimit = slsLoadCombination.RelativeStressLimit
                });
            }
        }
        
        /// <summary>
        /// Fire combinations carry the same four fields as ULS and use the same helpers.
        /// </summary>
        private void SetFireLoadCombinations()
        {
            // A null source list leaves the target's fire combinations as created.
            if (Model.FireLoadCombinations == null) return;
            
            DataModel.FireLoadCombinations = [];

            foreach (var fireLoadCombination in Model.FireLoadCombinations)
            {
                DataModel.FireLoadCombinations.Add(new V11.LoadCombinations.LoadCombination
                {
                    Name = fireLoadCombination.Name,
                    Imperfection = GetImperfectionType(fireLoadCombination.Imperfection),
                    LoadDuration = GetLoadDuration(fireLoadCombination.LoadDuration),
                    LoadCasesAndFactors = GetLoadCaseAndFactors(fireLoadCombination.LoadCasesAndFactors)
                });
            }
        }
        
        /// <summary>
        /// Shared by all three combination lists. StrongAxis, WeakAxis and None map by name, null
        /// passes through, and any other value throws.
        /// </summary>
        private V11.LoadCombinations.ImperfectionType? GetImperfectionType(LoadCombinations.ImperfectionType? imperfectionType) =>
            imperfectionType switch
            {
                LoadCombinations.ImperfectionType.StrongAxis => V11.LoadCombinations.ImperfectionType.StrongAxis,
                LoadCombinations.ImperfectionType.WeakAxis => V11.LoadCombinations.ImperfectionType.WeakAxis,
                LoadCombinations.ImperfectionType.None => V11.LoadCombinations.ImperfectionType.None,
                null => null,
                _ => throw new Exception("Unknown ImperfectionType")
            };
        
        /// <summary>
        /// Used by the combination lists. The five duration members map by name and null passes
        /// through for combinations without a duration.
        /// </summary>
        private V11.LoadGroups.LoadDuration? GetLoadDuration(LoadGroups.LoadDuration? loadDuration) =>
            loadDuration switch
            {
                LoadGroups.LoadDuration.Permanent => V11.LoadGroups.LoadDuration.Permanent,
                LoadGroups.LoadDuration.LongTerm => V11.LoadGroups.LoadDuration.LongTerm,
                LoadGroups.LoadDuration.MediumTerm => V11.LoadGroups.LoadDuration.MediumTerm,
                LoadGroups.LoadDuration.ShortTerm => V11.LoadGroups.LoadDuration.ShortTerm,
                LoadGroups.LoadDuration.Instantaneous => V11.LoadGroups.LoadDuration.Instantaneous,
                null => null,
                _ => throw new Exception("Unknown LoadDuration")
            };
        
        /// <summary>
        /// Keeps order and pairing. For example, a source list of two entries with factors 1.35 and
        /// 1.5 becomes a two-entry V11 list with the same load cases and the same factors in the
        /// same order.
        /// </summary>
        private List<V11.LoadCombinations.LoadCaseAndFactor>? GetLoadCaseAndFactors(IEnumerable<LoadCombinations.LoadCaseAndFactor>? loadCaseAndFactors)
        {
            // Null stays null, so a combination without factors is not given an empty list.
            if (loadCaseAndFactors == null) return null;
            
            var loadCaseAndFactorList = new List<V11.LoadCombinations.LoadCaseAndFactor>();

            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                loadCaseAndFactorList.Add(new V11.LoadCombinations.LoadCaseAndFactor
                {
                    LoadCase = loadCaseAndFactor.LoadCase,
                    Factor = loadCaseAndFactor.Factor
                });
            }

            // A new list is returned, so later edits to it don't reach the V10 combination.
            return loadCaseAndFactorList;
        }

        /// <summary>
        /// Translates the fire type and steel calculation method, then copies the exposure flags
        /// and both fire inputs into a new V11 settings object.
        /// </summary>
        private void SetFireSettings()
        {
            // Without source fire settings the target's FireSettings is left as created.
            if (Model.FireSettings == null) return;

            // StandardFire and ExternalFire map by name and null stays null; any other value
            // throws.
            V11.Settings.FireType? fireType = Model.FireSettings.FireType switch
            {
                FireType.StandardFire => V11.Settings.FireType.StandardFire,
                FireType.ExternalFire => V11.Settings.FireType.ExternalFire,
                null => null,
                _ => throw new Exception("Unknown FireType")
            };
            
            // FireTime and FireTemperature are the two methods; null stays null and anything else
            // throws.
            V11.Settings.SteelFireCalculationMethod? fireCalculationMethod = Model.FireSettings.FireCalculationMethod switch
            {
                SteelFireCalculationMethod.FireTime => V11.Settings.SteelFireCalculationMethod.FireTime,
                SteelFireCalculationMethod.FireTemperature => V11.Settings.SteelFireCalculationMethod.FireTemperature,
                null => null,
                _ => throw new Exception("Unknown SteelFireCalculationMethod")
            };

            // FireTime and FireTemperature are both copied whichever method is chosen, so
            // switching methods in V11 keeps the other input. The four exposure sides are copied
            // one to one.
            DataModel.FireSettings = new V11.Settings.FireSettings
            {
                FireTime = Model.FireSettings.FireTime,
                FireType = fireType,
                TopFireExposed = Model.FireSettings.TopFireExposed,
                RightSideFireExposed = Model.FireSettings.RightSideFireExposed,
                BottomFireExposed = Model.FireSettings.BottomFireExposed,
                LeftSideFireExposed = Model.FireSettings.LeftSideFireExposed,
                FireCalculationMethod = fireCalculationMethod,
                FireTemperature = Model.FireSettings.FireTemperature,
            };
        }

        /// <summary>
        /// Translates the selected column type and converts every material-specific property set
        /// the source holds.
        /// </summary>
        private void SetColumnProperties()
        {
            // Without column properties none of the five property sets is built and the target's
            // ColumnProperties is left as created.
            if (Model.ColumnProperties == null) return;
            
            // Five column types map by name; null stays null and any other value throws.
            V11.ColumnType? columnType = Model.ColumnProperties.ColumnType switch
            {
                ColumnType.SteelColumn => V11.ColumnType.SteelColumn,
                ColumnType.TimberColumn => V11.ColumnType.TimberColumn,
                ColumnType.RectangularConcreteColumn => V11.ColumnType.RectangularConcreteColumn,
                ColumnType.RoundConcreteColumn => V11.ColumnType.RoundConcreteColumn,
                ColumnType.ConcreteWall => V11.ColumnType.ConcreteWall,
                null => null,
                _ => throw new Exception("Unknown ColumnType")
            };

            // All five getters run whatever ColumnType is, so the V11 model keeps property sets
            // for types other than the selected one. Each getter returns null when its own source
            // part is missing.
            DataModel.ColumnProperties = new V11.ColumnProperties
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
        /// Builds the steel section name and grade. It checks ColumnProperties for null itself, so
        /// it does not rely on the guard in SetColumnProperties.
        /// </summary>
        private V11.Steel.SteelColumnProperties? GetSteelColumnProperties()
        {
            // Both the column properties and the steel part must exist; otherwise the V11 steel
            // properties are null.
            if (Model.ColumnProperties == null || Model.ColumnProperties.SteelColumnProperties == null) return null;
            
            // Stays null when the source has no grade, while the section name is still copied
            // below.
            V11.Steel.SteelMaterial? steelGrade = null;
            if (Model.ColumnProperties.SteelColumnProperties.SteelGrade != null)
            {
                // Name, yield stress and Young's modulus are copied unchanged into a new V11
                // material.
                steelGrade =  new V11.Steel.SteelMaterial
                {
                    Name = Model.ColumnProperties.SteelColumnProperties.SteelGrade.Name,
                    YieldStress = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YieldStress,
                    YoungsModulus = Model.ColumnProperties.SteelColumnProperties.SteelGrade.YoungsModulus
                };
            }
            
            return new V11.Steel.SteelColumnProperties
            {
                SectionName = Model.ColumnProperties.SteelColumnProperties.SectionName,
                SteelGrade = steelGrade
            };
        }

        /// <summary>
        /// Builds the timber section name and grade, checking both parent objects for null first.
        /// </summary>
        private V11.Timber.TimberColumnProperties? GetTimberColumnProperties()
        {
            if (Model.ColumnProperties == null || 
                Model.ColumnProperties.TimberColumnProperties == null) return null;
            
            // A missing grade gives a null V11 grade; the section name is still copied.
            V11.Timber.TimberMaterial? timberGrade = null;

            if (Model.ColumnProperties.TimberColumnProperties.TimberGrade != null)
            {
                // The strengths, densities and stiffness values are copied one to one. Only the
                // timber Type needs translating.
                timberGrade = new V11.Timber.TimberMaterial
                {
                    Name = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Name,
                    CharacteristicDensity = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicDensity,
                    MeanDensity = Model.ColumnProperties.TimberColumnProperties.TimberGrade.MeanDensity,
                    CharacteristicBendingStrength =
                        Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicBendingStrength,
                    CharacteristicCompressionStrength =
                        Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicCompressionStrength,
                    CharacteristicShearStrength = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicShearStrength,
                    CharacteristicYoungsModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicYoungsModulus,
                    CharacteristicShearModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicShearModulus,
                    YoungsModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.YoungsModulus,
                    ShearModulus = Model.ColumnProperties.TimberColumnProperties.TimberGrade.ShearModulus,
                    CharacteristicTensileStrength =
                        Model.ColumnProperties.TimberColumnProperties.TimberGrade.CharacteristicTensileStrength,
                    Type = Model.ColumnProperties.TimberColumnProperties.TimberGrade.Type switch
                    {
                        TimberType.SolidTimber => V11.Timber.TimberType.SolidTimber,
                        TimberType.Glulam => V11.Timber.TimberType.Glulam,
                        null => null,
                        _ => throw new Exception("Unknown TimberType")
                    }
                };
            }
            
            // Wraps the section name and the converted grade, which may be null.
            return new V11.Timber.TimberColumnProperties()
            {
                SectionName = Model.ColumnProperties.TimberColumnProperties.SectionName,
                TimberGrade = timberGrade
            };
        }

        /// <summary>
        /// Converts a rectangular concrete column: dimensions, cover, bar counts and diameters are
        /// copied, and the concrete, stirrups and longitudinal bars go through the shared helpers.
        /// </summary>
        private V11.Concrete.RectangularConcreteColumnProperties?
            GetRectangularConcreteColumnProperties()
        {
            // Null if either the column properties or their rectangular part is missing.
            if (Model.ColumnProperties == null ||
                Model.ColumnProperties.RectangularConcreteColumnProperties == null) return null;

            // Corner, side and top-and-bottom bars keep separate diameters, and the side and
            // top-and-bottom counts are copied as given.
            return new V11.Concrete.RectangularConcreteColumnProperties
            {
                CornerRebarDiameter = Model.ColumnProperties.RectangularConcreteColumnProperties
                    .CornerRebarDiameter,
                Cover = Model.ColumnProperties.RectangularConcreteColumnProperties.Cover,
                Depth = Model.ColumnProperties.RectangularConcreteColumnProperties.Depth,
                NumberOfSideRebars = Model.ColumnProperties.RectangularConcreteColumnProperties.NumberOfSideRebars,
                NumberOfTopAndBottomRebars = Model.ColumnProperties.RectangularConcreteColumnProperties
                    .NumberOfTopAndBottomRebars,
                SideRebarDiameter = Model.ColumnProperties.RectangularConcreteColumnProperties.SideRebarDiameter,
                TopAndBottomRebarDiameter = Model.ColumnProperties.RectangularConcreteColumnProperties
                    .TopAndBottomRebarDiameter,
                Width = Model.ColumnProperties.RectangularConcreteColumnProperties.Width,
                Concrete = GetConcreteMaterial(Model.ColumnProperties.RectangularConcreteColumnProperties.Concrete),
                Stirrups = GetStirrups(Model.ColumnProperties.RectangularConcreteColumnProperties.Stirrups),
                LongitudinalReinforcement = GetReinforcementMaterial(Model.ColumnProperties
                    .RectangularConcreteColumnProperties.LongitudinalReinforcement)
            };
        }

        /// <summary>
        /// Shared by the rectangular column, round column and wall conversions. Aggregate size,
        /// name and strength are copied, and the aggregate type and cement class are translated.
        /// </summary>
        private V11.Concrete.ConcreteMaterial? GetConcreteMaterial(ConcreteMaterial? concreteMaterial)
        {
            // Null concrete stays null, so a section without a material is kept that way.
            if (concreteMaterial == null) return null;
            
            // Siliceous and Calcareous, and cement classes S, N and R map by name; null stays null
            // and any other value throws.
            return new V11.Concrete.ConcreteMaterial()
            {
                AggregateSize = concreteMaterial.AggregateSize,
                Name = concreteMaterial.Name,
                CompressiveStrength = concreteMaterial.CompressiveStrength,
                AggregateType = concreteMaterial.AggregateType switch
                {
                    ConcreteAggregate.Siliceous => V11.Concrete.ConcreteAggregate.Siliceous,
                    ConcreteAggregate.Calcareous => V11.Concrete.ConcreteAggregate.Calcareous,
                    null => null,
                    _ => throw new Exception("Unknown ConcreteAggregate")
                },
                CementClass = concreteMaterial.CementClass switch
                {
                    CementClass.ClassS => V11.Concrete.CementClass.ClassS,
                    CementClass.ClassN => V11.Concrete.CementClass.ClassN,
                    CementClass.ClassR => V11.Concrete.CementClass.ClassR,
                    null => null,
                    _ => throw new Exception("Unknown CementClass")
                }
            };
        }

        /// <summary>
        /// Used by both concrete column types; diameter and spacing are copied and the stirrup
        /// material goes through GetReinforcementMaterial.
        /// </summary>
        private V11.Concrete.Stirrups? GetStirrups(Concrete.Stirrups? stirrups)
        {
            // No stirrups in the source means no stirrups in V11.
            if (stirrups == null) return null; 

            return new V11.Concrete.Stirrups
            {
                Diameter = stirrups.Diameter,
                Spacing = stirrups.Spacing,
                Material = GetReinforcementMaterial(stirrups.Material)
            };
        }

        /// <summary>
        /// Used for longitudinal bars and for stirrup material. Name, modulus and yield strength
        /// are copied.
        /// </summary>
        private V11.Concrete.ReinforcementMaterial? GetReinforcementMaterial(ReinforcementMaterial? reinforcement)
        {
            // Null reinforcement yields null.
            if (reinforcement == null) return null;
            
            // HotRolled, ColdWorked and Quenched map by name; null stays null and any other value
            // throws.
            return new V11.Concrete.ReinforcementMaterial
            {
                Name = reinforcement.Name,
                YoungsModulus = reinforcement.YoungsModulus,
                YieldStrength = reinforcement.YieldStrength,
                Type = reinforcement.Type switch
                {
                    ReinforcementType.HotRolled => V11.Concrete.ReinforcementType.HotRolled,
                    ReinforcementType.ColdWorked => V11.Concrete.ReinforcementType.ColdWorked,
                    ReinforcementType.Quenched => V11.Concrete.ReinforcementType.Quenched,
                    null => null,
                    _ => throw new Exception("Unknown ReinforcementType")
                }
            };
        }

        /// <summary>
        /// Converts a round concrete column: diameter, cover, bar diameter and bar count are
        /// copied, and the materials and stirrups go through the shared helpers.
        /// </summary>
        private V11.Concrete.RoundConcreteColumnProperties? GetRoundConcreteColumnProperties()
        {
            // Null if either the column properties or their round part is missing.
            if (Model.ColumnProperties == null ||
                Model.ColumnProperties.RoundConcreteColumnProperties == null) return null;

            return new V11.Concrete.RoundConcreteColumnProperties
            {
                Diameter = Model.ColumnProperties.RoundConcreteColumnProperties.Diameter,
                Cover = Model.ColumnProperties.RoundConcreteColumnProperties.Cover,
                RebarDiameter = Model.ColumnProperties.RoundConcreteColumnProperties.RebarDiameter,
                NumberRebars = Model.ColumnProperties.RoundConcreteColumnProperties.NumberRebars,
                Concrete = GetConcreteMaterial(Model.ColumnProperties.RoundConcreteColumnProperties.Concrete),
                LongitudinalReinforcement = GetReinforcementMaterial(Model.ColumnProperties
                    .RoundConcreteColumnProperties.LongitudinalReinforcement),
                Stirrups = GetStirrups(Model.ColumnProperties.RoundConcreteColumnProperties.Stirrups)
            };
        }

        /// <summary>
        /// Converts a concrete wall: thickness and cover are copied, the concrete and reinforcement
        /// materials are converted, and each rebar net is converted separately.
        /// </summary>
        private V11.Concrete.ConcreteWallProperties? GetConcreteWallProperties()
        {
            // Null if either the column properties or the wall part is missing.
            if (Model.ColumnProperties == null ||
                Model.ColumnProperties.ConcreteWallProperties == null) return null;

            return new V11.Concrete.ConcreteWallProperties
            {
                Thickness = Model.ColumnProperties.ConcreteWallProperties.Thickness,
                Cover = Model.ColumnProperties.ConcreteWallProperties.Cover,
                Concrete = GetConcreteMaterial(Model.ColumnProperties.ConcreteWallProperties.Concrete),
                LongitudinalReinforcement =
                    GetReinforcementMaterial(Model.ColumnProperties.ConcreteWallProperties
                        .LongitudinalReinforcement),
                PrimaryRebarNet = GetRebarNet(Model.ColumnProperties.ConcreteWallProperties.PrimaryRebarNet),
                SecondaryRebarNet = GetRebarNet(Model.ColumnProperties.ConcreteWallProperties.SecondaryRebarNet)
            };
        }

        /// <summary>
        /// Used for the primary and secondary nets of a wall. Diameter, spacing, the AutoSpacing
        /// flag and edge distance are copied together, so a stored Spacing is kept even when
        /// AutoSpacing is set.
        /// </summary>
        private V11.Concrete.RebarNet? GetRebarNet(Concrete.RebarNet? rebarNet)
        {
            // A missing net stays null in V11.
            if (rebarNet == null) return null;

            return new V11.Concrete.RebarNet
            {
                Diameter = rebarNet.Diameter,
                Spacing = rebarNet.Spacing,
                AutoSpacing = rebarNet.AutoSpacing,
                DistanceFromEdge = rebarNet.DistanceFromEdge
            };
        }

        /// <summary>
        /// Copies the partial factors and design options and translates each enum-valued setting.
        /// </summary>
        private void SetDesignSettings()
        {
            // Without source design settings the target's DesignSettings is left as created.
            if (Model.DesignSettings == null) return;

            // Most factors keep their names, but the fire factors are renamed: SteelGammaMFi goes
            // to SteelGammaMFireALS, TimberGammaMFi to TimberGammaMFireALS, and ConcreteGammaCFi,
            // ConcreteGammaSFi and ConcreteGammaCEFi to the matching FireALS properties. Design
            // code, snow load band, rebar use, consequence, safety and service class, and site
            // location are each translated by name. Null stays null, and any other value throws.
            DataModel.DesignSettings = new V11.Settings.DesignSettings
            {
                ConcreteGammaC = Model.DesignSettings.ConcreteGammaC,
                ConcreteGammaS = Model.DesignSettings.ConcreteGammaS,
                ConcreteGammaCE = Model.DesignSettings.ConcreteGammaCE,
                ExposedToPrecipitationAndSolarRadiation = Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation,
                SteelGammaM0 = Model.DesignSettings.SteelGammaM0,
                SteelGammaM1 = Model.DesignSettings.SteelGammaM1,
                SteelGammaMFireALS = Model.DesignSettings.SteelGammaMFi,
                TimberGammaMGlulam = Model.DesignSettings.TimberGammaMGlulam,
                TimberGammaMSolid = Model.DesignSettings.TimberGammaMSolid,
                TimberGammaMFireALS = Model.DesignSettings.TimberGammaMFi,
                ConcreteGammaCEFireALS = Model.DesignSettings.ConcreteGammaCEFi,
                ConcreteGammaCFireALS = Model.DesignSettings.ConcreteGammaCFi,
                ConcreteGammaSFireALS = Model.DesignSettings.ConcreteGammaSFi,
                ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,
                DesignCode = Model.DesignSettings.DesignCode switch
                {
                    DesignCode.Eurocode => V11.Settings.DesignCode.Eurocode,
                    DesignCode.EurocodeDKNA => V11.Settings.DesignCode.EurocodeDKNA,
                    DesignCode.EurocodeSSNA => V11.Settings.DesignCode.EurocodeSSNA,
                    null => null,
                    _ => throw new Exception("Unknown DesignCode")
                },
                CharacteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
                {
                    CharacteristicSnowLoadOptions.Between1_2 => V11.Settings.CharacteristicSnowLoadOptions.Between1_2,
                    CharacteristicSnowLoadOptions.Between2_3 => V11.Settings.CharacteristicSnowLoadOptions.Between2_3,
                    CharacteristicSnowLoadOptions.Above3 => V11.Settings.CharacteristicSnowLoadOptions.Above3,
                    null => null,
                    _ => throw new Exception("Unknown CharacteristicSnowLoadOptions")
                },
                CotTheta = Model.DesignSettings.CotTheta,
                RelativeHumidity = Model.DesignSettings.RelativeHumidity,
                UseRebarsInCompression = Model.DesignSettings.UseRebarsInCompression switch
                {
                    UseRebarsInCompressionOptions.Yes => V11.Settings.UseRebarsInCompressionOptions.Yes,
                    UseRebarsInCompressionOptions.No => V11.Settings.UseRebarsInCompressionOptions.No,
                    UseRebarsInCompressionOptions.Auto => V11.Settings.UseRebarsInCompressionOptions.Auto,
                    null => null,
                    _ => throw new Exception("Unknown UseRebarsInCompressionOptions")
                },
                ConsequenceClass = Model.DesignSettings.ConsequenceClass switch
                {
                    ConsequenceClass.CC1 => V11.Settings.ConsequenceClass.CC1,
                    ConsequenceClass.CC2 => V11.Settings.ConsequenceClass.CC2,
                    ConsequenceClass.CC3 => V11.Settings.ConsequenceClass.CC3,
                    null => null,
                    _ => throw new Exception("Unknown ConsequenceClass")
                },
                SafetyClass = Model.DesignSettings.SafetyClass switch
                {
                    Settings.SafetyClass.Class1 => V11.Settings.SafetyClass.Class1,
                    Settings.SafetyClass.Class2 => V11.Settings.SafetyClass.Class2,
                    Settings.SafetyClass.Class3 => V11.Settings.SafetyClass.Class3,
                    null => null,
                    _ => throw new Exception("Unknown SafetyClass")
                },
                ServiceClass = Model.DesignSettings.ServiceClass switch
                {
                    Settings.ServiceClass.ServiceClass1 => V11.Settings.ServiceClass.ServiceClass1,
                    Settings.ServiceClass.ServiceClass2 => V11.Settings.ServiceClass.ServiceClass2,
                    Settings.ServiceClass.ServiceClass3 => V11.Settings.ServiceClass.ServiceClass3,
                    null => null,
                    _ => throw new Exception("Unknown ServiceClass")
                },
                SiteLocation = Model.DesignSettings.SiteLocation switch
                {
                    Settings.SiteLocation.CENMemberStateBelow1000m => V11.Settings.SiteLocation
                        .CENMemberStateBelow1000m,
                    Settings.SiteLocation.CENMemberStateAbove1000m => V11.Settings.SiteLocation
                        .CENMemberStateAbove1000m,
                    Settings.SiteLocation.FinlandIcelandNorwaySweden => V11.Settings.SiteLocation
                        .FinlandIcelandNorwaySweden,
                    null => null,
                    _ => throw new Exception("Unknown SiteLocation") 
                }
            };
        }

        /// <summary>
        /// Translates the load attack points and Y-axis restraint, and copies the twist and Z-axis
        /// restraint as they are.
        /// </summary>
        private void SetBucklingSettings()
        {
            // Without buckling settings the target's BucklingSettings is left as created.
            if (Model.BucklingSettings == null) return;

            // YAxisRestrained maps its four restraint values by name, while ZAxisRestrained is
            // assigned without any translation step.
            DataModel.BucklingSettings = new V11.Settings.BucklingSettings
            {
                TwistRestrained = Model.BucklingSettings.TwistRestrained,
                YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.YAxisLoadAttackPoint),
                ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.ZAxisLoadAttackPoint),
                YAxisRestrained = Model.BucklingSettings.YAxisRestrained switch
                {
                    Settings.BucklingAxisRestraint.Free => V11.Settings.BucklingAxisRestraint.Free,
                    Settings.BucklingAxisRestraint.Restraint => V11.Settings.BucklingAxisRestraint.Restraint,
                    Settings.BucklingAxisRestraint.TopRestraint => V11.Settings.BucklingAxisRestraint.TopRestraint,
                    Settings.BucklingAxisRestraint.BottomRestraint => V11.Settings.BucklingAxisRestraint
                        .BottomRestraint,
                    null => null,
                    _ => throw new Exception("Unknown WeakAxisRestraint")
                },
                ZAxisRestrained = Model.BucklingSettings.ZAxisRestrained
            };
        }

        /// <summary>
        /// Used for both the Y and Z axis. Top, Middle and Bottom map by name, null stays null, and
        /// any other value throws.
        /// </summary>
        private V11.Settings.LoadAttackPoint? GetLoadAttackPoint(Settings.LoadAttackPoint? loadAttackPoint) =>
            loadAttackPoint switch
            {
                Settings.LoadAttackPoint.Top => V11.Settings.LoadAttackPoint.Top,
                Settings.LoadAttackPoint.Middle => V11.Settings.LoadAttackPoint.Middle,
                Settings.LoadAttackPoint.Bottom => V11.Settings.LoadAttackPoint.Bottom,
                null => null,
                _ => throw new Exception("Unknown LoadAttackPoint")
            };

        /// <summary>
        /// Copies the documentation text, header slots and display flags, and makes a separate copy
        /// of the data point values.
        /// </summary>
        private void SetDocumentationSettings()
        {
            // Without documentation settings the target's DocumentationSettings is left as
            // created.
            if (Model.DocumentationSettings == null) return;
            
            // Stays null when the source has no data points, so null is not turned into an empty
            // list.
            List<double>? dataPoints = null;

            if (Model.DocumentationSettings.DataPoints != null)
            {
                // The spread builds a new List<double>, so the V11 settings don't share the
                // source's collection; values keep their order.
                dataPoints = [..Model.DocumentationSettings.DataPoints];
            }

            // Each of the nine header slots, the header image, the title, the description and the
            // show flags are copied one to one. ShowCaracteristicReactions is spelled the same in
            // both models.
            DataModel.DocumentationSettings = new V11.Settings.DocumentationSettings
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
