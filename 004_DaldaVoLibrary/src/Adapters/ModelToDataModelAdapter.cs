/*
 * Converts a DaldaVoModel into a DaldaVoDataModel, a parallel set of data-model types, by copying
 * values field by field and translating each source enum into its data-model counterpart. A static
 * entry point wraps the model in a private adapter and runs a fixed sequence of Set steps. Each
 * step writes one section of the shared DataModel object. The only state passed between steps is
 * LoadGroupMapping, which is filled while load groups are converted and read while load cases are
 * converted, so that order must hold. Column properties, material grades and support conditions
 * are dispatched on their runtime type, and an unmapped enum value or subtype raises an Exception
 * naming the unknown kind.
 */
using DaldaVo.DataModels;
using DaldaVo.DataModels.Concrete;
using DaldaVo.DataModels.LoadCombinations;
using DaldaVo.DataModels.LoadGroups;
using DaldaVo.DataModels.Loads;
using DaldaVo.DataModels.Settings;
using DaldaVo.DataModels.Supports;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Models.Materials.Steel;
using DaldaVo.Library.Models.Materials.Timber;

namespace DaldaVo.Library.Adapters
{
    /// <summary>
    /// Holds one source model and one target data model for a single conversion. Instances can only
    /// be made through GetDataModel, because the constructor is private.
    /// </summary>
    public class ModelToDataModelAdapter
    {
        /// <summary>
        /// Runs the whole conversion on a fresh adapter, so no DataModel or LoadGroupMapping state
        /// carries over between calls. A null model throws ArgumentNullException from the
        /// constructor before any step runs.
        /// </summary>
        public static DaldaVoDataModel GetDataModel(DaldaVoModel model)
        {
            var adapter = new ModelToDataModelAdapter(model);
            var dataModel = adapter.BuildDataModel();

            return dataModel;
        }

        /// <summary>
        /// The target object that every Set step writes into. It is created once with the adapter
        /// and returned by BuildDataModel after all sections are filled.
        /// </summary>
        private DaldaVoDataModel DataModel { get; } = new();
        /// <summary>
        /// Links each distinct source load group to the generated name it gets in SetLoadGroups, so
        /// that SetLoadCases can refer to groups by name. The keys use the load group type's
        /// default equality, which is the same comparison Distinct applies when the groups are
        /// collected.
        /// </summary>
        private Dictionary<Models.LoadCases.LoadGroup, string> LoadGroupMapping { get; } = new();

        private ModelToDataModelAdapter(DaldaVoModel model)
        {
            // Rejects null at construction, so the Set steps can read Model without checking it.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        private DaldaVoModel Model { get; }

        /// <summary>
        /// Fills the data model section by section. SetLoadGroups must run before SetLoadCases,
        /// because each load case looks up its group name in LoadGroupMapping and a missing key
        /// would throw KeyNotFoundException. The other steps read only Model and write separate
        /// DataModel properties, so their order among themselves does not change the result.
        /// Running this twice on one instance would throw from LoadGroupMapping.Add on the second
        /// pass, because the keys are already present.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        private DaldaVoDataModel BuildDataModel()
        {
            SetSupports();
            SetLoadGroups();
            SetLoadCases();
            SetULSLoadCombinations();
            SetSLSLoadCombinations();
            SetFireLoadCombinations();
            SetALSLoadCombinations();
            SetFireSettings();
            SetColumnProperties();
            SetDesignSettings();
            SetBucklingSettings();
            SetDocumentationSettings();

            // Returns the same DataModel instance the steps wrote into, not a copy.
            return DataModel;
        }

        private void SetSupports()
        {
            // Assigns a new list, so the output holds exactly one entry per source support, in
            // source order.
            DataModel.Supports = new List<Support>();

            foreach (var support in Model.Supports)
            {
                // Each source direction maps to a data-model axis. Elongation goes to X, weak-axis
                // deflection to Y, strong-axis deflection to Z and torsion to rotation about X.
                // The two bending rotations go crosswise: strong-axis rotation to RotationY and
                // weak-axis rotation to RotationZ. Point loads use the same pairing, with a
                // strong-axis force in Z and a strong-axis moment about Y.
                DataModel.Supports.Add(new Support()
                {
                    Location = support.Location,
                    DisplacementX = GetSupportCondition(support.ElongationSupport),
                    DisplacementY = GetSupportCondition(support.WeakAxisDeflectionSupport),
                    DisplacementZ = GetSupportCondition(support.StrongAxisDeflectionSupport),
                    RotationZ = GetSupportCondition(support.WeakAxisRotationSupport),
                    RotationY = GetSupportCondition(support.StrongAxisRotationSupport),
                    RotationX = GetSupportCondition(support.TorsionSupport),
                    Comment = support.Comment,
                });
            }
        }
        
        /// <summary>
        /// Reduces a source support condition to one of three data-model types. Only a spring
        /// carries a value, its SpringStiffness; fixed and free conditions carry just the type.
        /// </summary>
        private SupportCondition GetSupportCondition(Models.Supports.SupportCondition supportCondition)
        {
            // The subtype test runs first, so a SpringSupportCondition becomes Spring whatever its
            // Type property holds.
            if (supportCondition is Models.Supports.SpringSupportCondition springSupportCondition)
            {
                return new SupportCondition()
                {
                    Type = SupportConditionType.Spring,
                    SpringStiffness = springSupportCondition.SpringStiffness
                };
            }
            else if (supportCondition.Type == Models.Enums.SupportConditionType.Fixed)
            {
                return new SupportCondition()
                {
                    Type = SupportConditionType.Fixed
                };
            }
            else
            {
                // Any non-spring condition whose Type is not Fixed becomes Free. This branch never
                // throws, unlike the enum switches elsewhere in this class.
                return new SupportCondition()
                {
                    Type = SupportConditionType.Free
                };
            }
        }
        
        private void SetLoadGroups()
        {
            DataModel.LoadGroups = new List<LoadGroup>();

            // Only groups referenced by at least one load case are emitted, once each, in order of
            // first appearance. Distinct uses the group type's default equality, so two groups
            // that compare equal share one entry and one name.
            foreach (var loadGroup in Model.LoadCases.Select(item => item.LoadGroup).Distinct())
            {
                // Names are numbered from zero using the list count before the add. The first
                // distinct group becomes "Load Group #0" and the second "Load Group #1". The
                // numbers therefore follow load case order, not any index on the source groups.
                var name = $"Load Group #{DataModel.LoadGroups.Count}";
                // Each source value maps to the same-named data-model value. A value with no arm
                // reaches the discard and throws, so any group type added to the source enum needs
                // an arm here.
                var loadGroupType = loadGroup.Type switch
                {
                    Models.Enums.LoadGroupType.PermanentLoad => LoadGroupType.PermanentLoad,
                    Models.Enums.LoadGroupType.DeadLoadVariable => LoadGroupType.DeadLoadVariable,
                    Models.Enums.LoadGroupType.SnowLoad => LoadGroupType.SnowLoad,
                    Models.Enums.LoadGroupType.WindLoad => LoadGroupType.WindLoad,
                    Models.Enums.LoadGroupType.LiveLoadCategoryA => LoadGroupType.LiveLoadCategoryA,
                    Models.Enums.LoadGroupType.LiveLoadCategoryB => LoadGroupType.LiveLoadCategoryB,
                    Models.Enums.LoadGroupType.LiveLoadCategoryC => LoadGroupType.LiveLoadCategoryC,
                    Models.Enums.LoadGroupType.LiveLoadCategoryD => LoadGroupType.LiveLoadCategoryD,
                    Models.Enums.LoadGroupType.LiveLoadCategoryE => LoadGroupType.LiveLoadCategoryE,
                    Models.Enums.LoadGroupType.LiveLoadCategoryF => LoadGroupType.LiveLoadCategoryF,
                    Models.Enums.LoadGroupType.LiveLoadCategoryG => LoadGroupType.LiveLoadCategoryG,
                    Models.Enums.LoadGroupType.LiveLoadCategoryH => LoadGroupType.LiveLoadCategoryH,
                    Models.Enums.LoadGroupType.VariableLoad => LoadGroupType.VariableLoad,
                    Models.Enums.LoadGroupType.AccidentalLoad => LoadGroupType.AccidentalLoad,
                    _ => throw new Exception("Unknown LoadGroupType"),
                };
                // Unlike GetLoadDuration, this switch has no null arm, so only the five listed
                // durations are accepted.
                var customLoadDuration = loadGroup.CustomLoadDuration switch
                {
                    Models.Enums.LoadDuration.Permanent => LoadDuration.Permanent,
                    Models.Enums.LoadDuration.LongTerm => LoadDuration.LongTerm,
                    Models.Enums.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
                    Models.Enums.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
                    Models.Enums.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
                    _ => throw new Exception("Unknown LoadDuration"),
                };

                // The three custom psi factors are copied unchanged. Only the type and duration
                // are translated.
                var dataModelLoadGroup = new LoadGroup()
                {
                    Name = name,
                    Type = loadGroupType,
                    CustomPsi0 = loadGroup.CustomPsi0,
                    CustomPsi1 = loadGroup.CustomPsi1,
                    CustomPsi2 = loadGroup.CustomPsi2,
                    CustomLoadDuration = customLoadDuration
                };

                // The mapping entry and the emitted group use the same generated name. That name
                // is the only link SetLoadCases has to the group.
                LoadGroupMapping.Add(loadGroup, name);
                DataModel.LoadGroups.Add(dataModelLoadGroup);
            }
        }
        
        /// <summary>
        /// Emits one data-model load case per source load case, in source order. Name is copied as
        /// is, with no check for duplicate names.
        /// </summary>
        private void SetLoadCases()
        {
            DataModel.LoadCases = new List<LoadCase>();

            foreach (var loadCase in Model.LoadCases)
            {
                // The group is stored by name through LoadGroupMapping. Every group found here has
                // a key, because SetLoadGroups built the keys from this same LoadCases sequence.
                // The source NormalPointLoads become AxialPointLoads.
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
        /// Copies each distributed load with its variation kept as separate start and end values.
        /// Location.Start and Location.End bound the span. Weak-axis load values go to the Y
        /// components and strong-axis values to Z. The distributed normal load and its two
        /// eccentricities become the axial fields. An empty input yields an empty list.
        /// </summary>
        private List<DistributedLoad> GetDistributedLoads(IEnumerable<Models.Loads.DistributedLoad> distributedLoads)
        {
            var dataModelDistributedLoads = new List<DistributedLoad>();

            foreach (var distributedLoad in distributedLoads)
            {
                dataModelDistributedLoads.Add(new DistributedLoad()
                {
                    AxialLoad = distributedLoad.DistributedNormalLoad,
                    AxialLoadStrongAxisEccentricity = distributedLoad.NormalloadStrongAxisEccentricity,
                    AxialLoadWeakAxisEccentricity = distributedLoad.NormalloadWeakAxisEccentricity,
                    StartLocation = distributedLoad.Location.Start,
                    EndLocation = distributedLoad.Location.End,
                    Comment = distributedLoad.Comment,
                    StartLoadY = distributedLoad.DistributedWeakAxisLoad.Start,
                    EndLoadY = distributedLoad.DistributedWeakAxisLoad.End,
                    StartLoadZ = distributedLoad.DistributedStrongAxisLoad.Start,
                    EndLoadZ = distributedLoad.DistributedStrongAxisLoad.End
                });
            }

            return dataModelDistributedLoads;
        }
        
        /// <summary>
        /// Point loads follow the supports' axis pairing. A strong-axis force goes to LoadZ and its
        /// moment to MomentY; a weak-axis force goes to LoadY and its moment to MomentZ. For
        /// example, a source load with StrongAxisLoad 10 and WeakAxisMoment 2 comes out with LoadZ
        /// 10 and MomentZ 2.
        /// </summary>
        private List<PointLoad> GetPointLoads(IEnumerable<Models.Loads.PointLoad> pointLoads)
        {
            var dataModelPointLoads = new List<PointLoad>();

            foreach (var pointLoad in pointLoads)
            {
                dataModelPointLoads.Add(new PointLoad()
                {
                    LoadZ = pointLoad.StrongAxisLoad,
                    LoadY = pointLoad.WeakAxisLoad,
                    MomentY = pointLoad.StrongAxisMoment,
                    MomentZ = pointLoad.WeakAxisMoment,
                    Comment = pointLoad.Comment,
                    Location = pointLoad.Location
                });
            }

            return dataModelPointLoads;
        }
        
        /// <summary>
        /// Converts source normal point loads into axial point loads. The weak-axis eccentricity
        /// becomes EccentricityY and the strong-axis one EccentricityZ, matching the weak-to-Y,
        /// strong-to-Z convention used throughout this class.
        /// </summary>
        private List<AxialPointLoad> GetAxialPointLoads(IEnumerable<Models.Loads.NormalPointLoad> pointLoads)
        {
            var dataModelPointLoads = new List<AxialPointLoad>();

            foreach (var pointLoad in pointLoads)
            {
                dataModelPointLoads.Add(new AxialPointLoad()
                {
                    Load = pointLoad.NormalLoad,
                    EccentricityY = pointLoad.WeakAxisEccentricity,
                    EccentricityZ = pointLoad.StrongAxisEccentricity,
                    Comment = pointLoad.Comment,
                    Location = pointLoad.Location
                });
            }

            return dataModelPointLoads;
        }
        
        /// <summary>
        /// ULS combinations copy name, imperfection, duration, factors and ImperfectionFactor. The
        /// fire and ALS methods below build the same shape from their own source lists into
        /// separate DataModel lists.
        /// </summary>
        private void SetULSLoadCombinations()
        {
            DataModel.ULSLoadCombinations = new List<LoadCombination>();

            foreach (var loadCombination in Model.ULSLoadCombinations)
            {
                DataModel.ULSLoadCombinations.Add(new LoadCombination()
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
        /// SLS combinations carry serviceability checks instead: deflection, final deflection,
        /// relative stress and crack width flags, with their limits. No ImperfectionFactor is
        /// copied for them, so that data-model field keeps the default its type gives it.
        /// </summary>
        private void SetSLSLoadCombinations()
        {
            DataModel.SLSLoadCombinations = new List<LoadCombination>();

            foreach (var loadCombination in Model.SLSLoadCombinations)
            {
                DataModel.SLSLoadCombinations.Add(new LoadCombination()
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
        /// Same fields as the ULS conversion, read from FireLoadCombinations and written to
        /// DataModel.FireLoadCombinations.
        /// </summary>
        private void SetFireLoadCombinations()
        {
            DataModel.FireLoadCombinations = new List<DaldaVo.DataModels.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.FireLoadCombinations)
            {
                DataModel.FireLoadCombinations.Add(new DaldaVo.DataModels.LoadCombinations.LoadCombination()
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
        /// Same fields as the ULS conversion, read from ALSLoadCombinations and written to
        /// DataModel.ALSLoadCombinations.
        /// </summary>
        private void SetALSLoadCombinations()
        {
            DataModel.ALSLoadCombinations = new List<DaldaVo.DataModels.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in Model.ALSLoadCombinations)
            {
                DataModel.ALSLoadCombinations.Add(new DaldaVo.DataModels.LoadCombinations.LoadCombination()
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
        /// Maps the imperfection axis. None is an explicit enum value here, not null, and any
        /// unlisted value throws.
        /// </summary>
        private ImperfectionType GetImperfectionType(Models.Enums.ImperfectionType imperfectionType)
        {
            return imperfectionType switch
            {
                Models.Enums.ImperfectionType.StrongAxis => ImperfectionType.StrongAxis,
                Models.Enums.ImperfectionType.WeakAxis => ImperfectionType.WeakAxis,
                Models.Enums.ImperfectionType.None => ImperfectionType.None,
                _ => throw new Exception("Unknown ImperfectionType"),
            };
        }
        
        /// <summary>
        /// Load duration is optional on combinations. A null source value stays null, while a
        /// non-null value outside the five known durations throws. This is the only enum
        /// translation in the class with a null arm.
        /// </summary>
        private LoadDuration? GetLoadDuration(Models.Enums.LoadDuration? loadDuration)
        {
            return loadDuration switch
            {
                Models.Enums.LoadDuration.Permanent => LoadDuration.Permanent,
                Models.Enums.LoadDuration.LongTerm => LoadDuration.LongTerm,
                Models.Enums.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
                Models.Enums.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
                Models.Enums.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
                null => null,
                _ => throw new Exception("Unknown LoadDuration"),
            };
        }
        
        /// <summary>
        /// Each load case is referenced only by its name string together with its factor. That is
        /// the same kind of value SetLoadCases writes to LoadCase.Name, and no check is made here
        /// that the name exists. For example, a pair ("Dead", 1.35) becomes a LoadCaseAndFactor
        /// with LoadCase "Dead" and Factor 1.35.
        /// </summary>
        private List<LoadCaseAndFactor> GetLoadCaseAndFactors(IEnumerable<Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors)
        {
            var loadCaseAndFactorsDataModel = new List<LoadCaseAndFactor>();

            foreach (var factor in loadCaseAndFactors)
            {
                loadCaseAndFactorsDataModel.Add(new LoadCaseAndFactor()
                {
                    LoadCase = factor.LoadCaseName,
                    Factor = factor.Factor
                });
            }

            return loadCaseAndFactorsDataModel;
        }
        
        /// <summary>
        /// Converts the single FireSettings object. Both enums are translated before the object is
        /// built, so an unknown fire type or calculation method throws and DataModel.FireSettings
        /// is never assigned.
        /// </summary>
        private void SetFireSettings()
        {
            var fireType = Model.FireSettings.FireType switch
            {
                Models.Enums.FireType.StandardFire => FireType.StandardFire,
                Models.Enums.FireType.ExternalFire => FireType.ExternalFire,
                _ => throw new Exception("Unknown FireType"),
            };
            // Chooses whether the steel fire check is driven by time or by temperature. FireTime
            // and SteelFireTemperature are both copied below, whichever method is chosen.
            var steelFireCalculationMethod = Model.FireSettings.SteelFireCalculationMethod switch
            {
                Models.Enums.SteelFireCalculationMethod.FireTime => SteelFireCalculationMethod.FireTime,
                Models.Enums.SteelFireCalculationMethod.FireTemperature => SteelFireCalculationMethod.FireTemperature,
                _ => throw new Exception("Unknown SteelFireCalculationMethod"),
            };

            // The four exposure flags are copied face by face. The source's steel-specific method
            // and temperature are stored under the data model's FireCalculationMethod and
            // FireTemperature fields.
            DataModel.FireSettings = new DaldaVo.DataModels.Settings.FireSettings()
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
        /// Dispatches on the runtime type of Model.ColumnProperties to the matching overload. Each
        /// overload sets ColumnType and fills only the one properties object named for that type,
        /// leaving the others at their defaults. Cases are tested top to bottom, so a type derived
        /// from an earlier listed type would take that earlier case. A null value matches no type
        /// pattern and, like an unlisted subtype, reaches the default branch and throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        private void SetColumnProperties()
        {
            switch (Model.ColumnProperties)
            {
                case SteelColumnProperties steelColumnProperties:
                    SetColumnProperties(steelColumnProperties);
                    break;
                case TimberColumnProperties timberColumnProperties:
                    SetColumnProperties(timberColumnProperties);
                    break;
                case Models.ColumnProperties.RectangularConcreteColumnProperties rectangularConcreteColumnProperties:
                    SetColumnProperties(rectangularConcreteColumnProperties);
                    break;
                case Models.ColumnProperties.RoundConcreteColumnProperties roundConcreteColumnProperties:
                    SetColumnProperties(roundConcreteColumnProperties);
                    break;
                case Models.ColumnProperties.ConcreteWallProperties concreteWallProperties:
                    SetColumnProperties(concreteWallProperties);
                    break;
                case Models.ColumnProperties.RectangularConcreteBeamProperties rectangularConcreteBeamProperties:
                    SetColumnProperties(rectangularConcreteBeamProperties);
                    break;
                default:
                    throw new Exception("Unknown ColumnProperties");
            }
        }

        /// <summary>
        /// For steel, a standard grade is passed by Name alone, while a custom grade also carries
        /// its yield stress and Young's modulus. The section is passed by SectionName in both
        /// cases.
        /// </summary>
        private void SetColumnProperties(SteelColumnProperties steelColumnProperties)
        {
            DaldaVo.DataModels.Steel.SteelMaterial steelMaterial;
            
            switch (steelColumnProperties.SteelGrade)
            {
                case StandardSteelGrade standardSteelGrade:
                    steelMaterial = new DaldaVo.DataModels.Steel.SteelMaterial()
                    {
                        Name = standardSteelGrade.Name
                    };
                    break;
                case CustomSteelGrade customSteelGrade:
                    steelMaterial = new DaldaVo.DataModels.Steel.SteelMaterial()
                    {
                        Name = customSteelGrade.Name,
                        YieldStress = customSteelGrade.YieldStress,
                        YoungsModulus = customSteelGrade.YoungsModulus
                    };
                    break;
                default:
                    // Any other grade subtype, or a null grade, throws before
                    // DataModel.ColumnProperties is assigned.
                    throw new Exception("Unknown SteelGrade");
            }

            DataModel.ColumnProperties = new DaldaVo.DataModels.ColumnProperties()
            {
                ColumnType = ColumnType.SteelColumn,
                SteelColumnProperties = new DaldaVo.DataModels.Steel.SteelColumnProperties()
                {
                    SectionName = steelColumnProperties.SectionName,
                    SteelGrade = steelMaterial
                }
            };
        }
        
        private void SetColumnProperties(TimberColumnProperties timberColumnProperties)
        {
            // Timber uses the same split. A standard grade keeps only its Name. A custom grade
            // copies every density, strength and modulus value, including the LVL edge and flat
            // variants, and its timber type translated inline. An unknown TimberType or grade
            // subtype throws while the material is built, so nothing is assigned.
            var timberMaterial = timberColumnProperties.TimberGrade switch
            {
                StandardTimberGrade standardTimberGrade => new DaldaVo.DataModels.Timber.TimberMaterial()
                {
                    Name = standardTimberGrade.Name,
                },
                CustomTimberGrade customTimberGrade => new DaldaVo.DataModels.Timber.TimberMaterial()
                {
                    Name = customTimberGrade.Name,
                    CharacteristicDensity = customTimberGrade.CharacteristicDensity,
                    MeanDensity = customTimberGrade.MeanDensity,
                    CharacteristicBendingStrength = customTimberGrade.CharacteristicBendingStrength,
                    CharacteristicEdgeBendingStrengthLVL = customTimberGrade.CharacteristicEdgeBendingStrengthLVL,
                    CharacteristicFlatBendingStrengthLVL = customTimberGrade.CharacteristicFlatBendingStrengthLVL,
                    CharacteristicCompressionStrength = customTimberGrade.CharacteristicCompressionStrength,
                    CharacteristicShearStrength = customTimberGrade.CharacteristicShearStrength,
                    CharacteristicEdgeShearStrengthLVL = customTimberGrade.CharacteristicEdgeShearStrengthLVL,
                    CharacteristicFlatShearStrengthLVL = customTimberGrade.CharacteristicFlatShearStrengthLVL,
                    CharacteristicYoungsModulus = customTimberGrade.CharacteristicYoungsModulus,
                    CharacteristicShearModulus = customTimberGrade.CharacteristicShearModulus,
                    YoungsModulus = customTimberGrade.YoungsModulus,
                    ShearModulus = customTimberGrade.ShearModulus,
                    Type = customTimberGrade.Type switch
                    {
                        Models.Enums.TimberType.SolidTimber => DaldaVo.DataModels.Timber.TimberType.SolidTimber,
                        Models.Enums.TimberType.Glulam => DaldaVo.DataModels.Timber.TimberType.Glulam,
                        Models.Enums.TimberType.LVL => DaldaVo.DataModels.Timber.TimberType.LVL,
                        _ => throw new Exception("Unknown TimberType"),
                    },
                    CharacteristicTensileStrength = customTimberGrade.CharacteristicTensileStrength
                },
                _ => throw new Exception("Unknown TimberGrade")
            };

            DataModel.ColumnProperties = new DaldaVo.DataModels.ColumnProperties()
            {
                ColumnType = ColumnType.TimberColumn,
                TimberColumnProperties = new DaldaVo.DataModels.Timber.TimberColumnProperties()
                {
                    SectionName = timberColumnProperties.SectionName,
                    TimberGrade = timberMaterial
                }
            };
        }
        
        /// <summary>
        /// For a rectangular concrete column, geometry, cover and the three rebar groups (corner,
        /// side, top and bottom) are copied as counts and diameters. Concrete, stirrups and
        /// longitudinal reinforcement go through the shared helpers below, so their rules for
        /// standard, custom and null inputs apply here too.
        /// </summary>
        private void SetColumnProperties(Models.ColumnProperties.RectangularConcreteColumnProperties rectangularConcreteColumnProperties)
        {
            DataModel.ColumnProperties = new DaldaVo.DataModels.ColumnProperties()
            {
                ColumnType = ColumnType.RectangularConcreteColumn,
                RectangularConcreteColumnProperties = new DaldaVo.DataModels.Concrete.RectangularConcreteColumnProperties()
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
        /// A concrete beam is stored under ConcreteBeamProperties with ColumnType.ConcreteBeam.
        /// Cover is kept per face (top, bottom and sides). The top and bottom reinforcement are
        /// lists of rebar layers rather than fixed counts.
        /// </summary>
        private void SetColumnProperties(Models.ColumnProperties.RectangularConcreteBeamProperties rectangularConcreteBeamProperties)
        {
            DataModel.ColumnProperties = new DaldaVo.DataModels.ColumnProperties()
            {
                ColumnType = ColumnType.ConcreteBeam,
                ConcreteBeamProperties = new DaldaVo.DataModels.Concrete.RectangularConcreteBeamProperties()
                {
                    CoverBottom = rectangularConcreteBeamProperties.CoverBottom,
                    CoverSides = rectangularConcreteBeamProperties.CoverSides,
                    CoverTop = rectangularConcreteBeamProperties.CoverTop,
                    Depth = rectangularConcreteBeamProperties.Depth,
                    Width = rectangularConcreteBeamProperties.Width,
                    Concrete = GetConcreteMaterial(rectangularConcreteBeamProperties.ConcreteStrengthClass),
                    Stirrups = GetStirrups(rectangularConcreteBeamProperties.Stirrups),
                    LongitudinalReinforcement = GetReinforcementMaterial(rectangularConcreteBeamProperties.LongitudinalReinforcement),
                    TopRebarLayers = GetRebarLayer(rectangularConcreteBeamProperties.TopRebars),
                    BottomRebarLayers = GetRebarLayer(rectangularConcreteBeamProperties.BottomRebars),
                    FourLeggedStirrups = rectangularConcreteBeamProperties.FourLeggedStirrups
                }
            };
        }
        
        /// <summary>
        /// Copies rebar layers one for one, in source order. An empty input gives an empty list,
        /// while a null input throws when the foreach starts.
        /// </summary>
        private List<DaldaVo.DataModels.Concrete.RebarLayer> GetRebarLayer(IEnumerable<Models.Materials.Concrete.RebarLayer> rebarLayers)
        {
            var newRebarLayers = new List<DaldaVo.DataModels.Concrete.RebarLayer>();

            foreach (var rebarLayer in rebarLayers)
            {
                newRebarLayers.Add(new DaldaVo.DataModels.Concrete.RebarLayer()
                {
                    NumberOfRebars = rebarLayer.NumberOfRebars,
                    DistanceFromEdge = rebarLayer.DistanceFromEdge,
                    Diameter = rebarLayer.Diameter,
                    AutoSpacing = rebarLayer.AutoSpacing
                });
            }

            return newRebarLayers;
        }

        /// <summary>
        /// Builds the concrete material for all four concrete element types. A standard class is
        /// sent by Name with its AggregateSize. A custom class adds aggregate type, compressive
        /// strength and cement class, each translated from its source enum. Every path either
        /// returns a material or throws; a null strength class reaches the discard arm and throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        private ConcreteMaterial? GetConcreteMaterial(ConcreteStrengthClass concreteStrengthClass)
        {
            return concreteStrengthClass switch
            {
                StandardConcreteStrengthClass standardConcreteStrengthClass => new ConcreteMaterial()
                {
                    Name = standardConcreteStrengthClass.Name,
                    AggregateSize = standardConcreteStrengthClass.AggregateSize
                },
                CustomConcreteStrengthClass customConcreteStrengthClass => new ConcreteMaterial()
                {
                    Name = customConcreteStrengthClass.Name,
                    AggregateSize = customConcreteStrengthClass.AggregateSize,
                    AggregateType = customConcreteStrengthClass.AggregateType switch
                        {
                            Models.Enums.ConcreteAggregate.Siliceous => ConcreteAggregate.Siliceous,
                            Models.Enums.ConcreteAggregate.Calcareous => ConcreteAggregate.Calcareous,
                            _ => throw new Exception("Unknown ConcreteAggregate"),
                        },
                    CompressiveStrength = customConcreteStrengthClass.CompressiveStrength,
                    CementClass = customConcreteStrengthClass.CementClass switch
                        {
                            Models.Enums.CementClass.ClassS => CementClass.ClassS,
                            Models.Enums.CementClass.ClassN => CementClass.ClassN,
                            Models.Enums.CementClass.ClassR => CementClass.ClassR,
                            _ => throw new Exception("Unknown CementClass"),
                        }
                },
                _ => throw new Exception("Unknown ConcreteStrengthClass"),
            };
        }

        /// <summary>
        /// Stirrups are optional. A null input returns null, which the concrete overloads store as
        /// is. A non-null set carries diameter and spacing, and its Material goes through
        /// GetReinforcementMaterial, which throws on a null material.
        /// </summary>
        private DaldaVo.DataModels.Concrete.Stirrups? GetStirrups(Models.Materials.Concrete.Stirrups stirrups)
        {
            if (stirrups is null)
                return null;
            return new DaldaVo.DataModels.Concrete.Stirrups()
            {
                Diameter = stirrups.Diameter,
                Spacing = stirrups.Spacing,
                Material = GetReinforcementMaterial(stirrups.Material)
            };
        }

        /// <summary>
        /// Standard reinforcement is passed by Name only. Custom reinforcement adds its production
        /// type, yield strength and Young's modulus. There is no null arm, so null and unknown
        /// subtypes both reach the discard and throw.
        /// </summary>
        private ReinforcementMaterial GetReinforcementMaterial(Models.Materials.Concrete.Reinforcement reinforcement)
        {
            return reinforcement switch
            {
                StandardReinforcement standardReinforcement => new ReinforcementMaterial()
                {
                    Name = standardReinforcement.Name,
                },
                CustomReinforcement customReinforcement => new ReinforcementMaterial()
                {
                    Name = customReinforcement.Name,
                    Type = customReinforcement.Type switch
                        {
                            Models.Enums.ReinforcementType.HotRolled => ReinforcementType.HotRolled,
                            Models.Enums.ReinforcementType.Quenched => ReinforcementType.Quenched,
                            Models.Enums.ReinforcementType.ColdWorked => ReinforcementType.ColdWorked,
                            _ => throw new Exception("Unknown ReinforcementType"),
                        },
                    YieldStrength = customReinforcement.YieldStrength,
                    YoungsModulus = customReinforcement.YoungsModulus
                },
                _ => throw new Exception("Unknown Reinforcement")
            };
        }

        /// <summary>
        /// For a round concrete column, a diameter, a cover, one rebar diameter and a rebar count
        /// describe the whole section. Materials and stirrups go through the shared helpers.
        /// </summary>
        private void SetColumnProperties(Models.ColumnProperties.RoundConcreteColumnProperties roundConcreteColumnProperties)
        {
            DataModel.ColumnProperties = new DaldaVo.DataModels.ColumnProperties()
            {
                ColumnType = ColumnType.RoundConcreteColumn,
                RoundConcreteColumnProperties = new DaldaVo.DataModels.Concrete.RoundConcreteColumnProperties()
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
        /// A concrete wall is described by thickness, cover and rebar nets. The primary net is
        /// always converted, so a null primary net would throw inside GetRebarNet. The secondary
        /// net is optional, and a null one stays null.
        /// </summary>
        private void SetColumnProperties(Models.ColumnProperties.ConcreteWallProperties concreteWallProperties)
        {
            DataModel.ColumnProperties = new DaldaVo.DataModels.ColumnProperties()
            {
                ColumnType = ColumnType.ConcreteWall,
                ConcreteWallProperties = new DaldaVo.DataModels.Concrete.ConcreteWallProperties()
                {
                    Thickness = concreteWallProperties.Thickness,
                    Cover = concreteWallProperties.Cover,
                    Concrete = GetConcreteMaterial(concreteWallProperties.ConcreteStrengthClass),
                    LongitudinalReinforcement = GetReinforcementMaterial(concreteWallProperties.LongitudinalReinforcement),
                    PrimaryRebarNet = GetRebarNet(concreteWallProperties.PrimaryRebarNet),
                    SecondaryRebarNet = concreteWallProperties.SecondaryRebarNet is not null
                        ? GetRebarNet(concreteWallProperties.SecondaryRebarNet)
                        : null,
                }
            };
        }

        /// <summary>
        /// Copies the diameter, spacing, auto-spacing flag and edge distance of one rebar net. It
        /// serves both the primary and the secondary net.
        /// </summary>
        private DaldaVo.DataModels.Concrete.RebarNet GetRebarNet(Models.Materials.Concrete.RebarNet rebarNet)
        {
            var dataModelPrimaryRebarNet = new DaldaVo.DataModels.Concrete.RebarNet()
            {
                Diameter = rebarNet.Diameter,
                Spacing = rebarNet.Spacing,
                AutoSpacing = rebarNet.AutoSpacing,
                DistanceFromEdge = rebarNet.DistanceFromEdge
            };
            
            return dataModelPrimaryRebarNet;
        }

        /// <summary>
        /// Translates seven design enums first, then copies them together with the partial safety
        /// factors and other numeric settings into one DesignSettings object. Every switch runs
        /// before the assignment, so any unlisted value throws and leaves DataModel.DesignSettings
        /// unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        private void SetDesignSettings()
        {
            // Design code is matched with == guards rather than constant patterns, so the
            // comparison goes through the DesignCode type's equality operator. Only the three
            // listed codes are accepted.
            var designCode = Model.DesignSettings.DesignCode switch
            {
                var code when code == Models.Enums.DesignCode.Eurocode => DesignCode.Eurocode,
                var code when code == Models.Enums.DesignCode.EurocodeDKNA => DesignCode.EurocodeDKNA,
                var code when code == Models.Enums.DesignCode.EurocodeSSNA => DesignCode.EurocodeSSNA,
                _ => throw new Exception("Unknown DesignCode"),
            };
            // Snow load band, service class, consequence class, safety class, site location and
            // the rebars-in-compression option all follow the same one-to-one pattern, each with
            // its own throwing default.
            var characteristicSnowLoad = Model.DesignSettings.CharacteristicSnowLoad switch
            {
                Models.Enums.CharacteristicSnowLoadOptions.Between1_2 => CharacteristicSnowLoadOptions.Between1_2,
                Models.Enums.CharacteristicSnowLoadOptions.Between2_3 => CharacteristicSnowLoadOptions.Between2_3,
                Models.Enums.CharacteristicSnowLoadOptions.Above3 => CharacteristicSnowLoadOptions.Above3,
                _ => throw new Exception("Unknown CharacteristicSnowLoadOptions"),
            };
            var serviceClass = Model.DesignSettings.ServiceClass switch
            {
                Models.Enums.ServiceClass.ServiceClass1 => ServiceClass.ServiceClass1,
                Models.Enums.ServiceClass.ServiceClass2 => ServiceClass.ServiceClass2,
                Models.Enums.ServiceClass.ServiceClass3 => ServiceClass.ServiceClass3,
                _ => throw new Exception("Unknown ServiceClass"),
            };
            var consequenceClass = Model.DesignSettings.ConsequenceClass switch
            {
                Models.Enums.ConsequenceClass.CC1 => ConsequenceClass.CC1,
                Models.Enums.ConsequenceClass.CC2 => ConsequenceClass.CC2,
                Models.Enums.ConsequenceClass.CC3 => ConsequenceClass.CC3,
                _ => throw new Exception("Unknown ConsequenceClass"),
            };
            var safetyClass = Model.DesignSettings.SafetyClass switch
            {
                Models.Enums.SafetyClass.Class1 => SafetyClass.Class1,
                Models.Enums.SafetyClass.Class2 => SafetyClass.Class2,
                Models.Enums.SafetyClass.Class3 => SafetyClass.Class3,
                _ => throw new Exception("Unknown SafetyClass"),
            };
            var siteLocation = Model.DesignSettings.SiteLocation switch
            {
                Models.Enums.SiteLocation.CENMemberStateBelow1000m => SiteLocation.CENMemberStateBelow1000m,
                Models.Enums.SiteLocation.CENMemberStateAbove1000m => SiteLocation.CENMemberStateAbove1000m,
                Models.Enums.SiteLocation.FinlandIcelandNorwaySweden => SiteLocation.FinlandIcelandNorwaySweden,
                _ => throw new Exception("Unknown SiteLocation"),
            };
            var useRebarsInCompression = Model.DesignSettings.UseRebarsInCompression switch
            {
                Models.Enums.UseRebarsInCompressionOptions.Yes => UseRebarsInCompressionOptions.Yes,
                Models.Enums.UseRebarsInCompressionOptions.No => UseRebarsInCompressionOptions.No,
                Models.Enums.UseRebarsInCompressionOptions.Auto => UseRebarsInCompressionOptions.Auto,
                _ => throw new Exception("Unknown UseRebarsInCompressionOptions"),
            };

            // The gamma values are copied unchanged: per material (concrete, steel, and timber by
            // product type) and separately for normal, fire, ALS and tension cases. None is
            // computed or defaulted here. CotTheta and RelativeHumidity are likewise copied as is.
            DataModel.DesignSettings = new DaldaVo.DataModels.Settings.DesignSettings()
            {
                DesignCode = designCode,
                CharacteristicSnowLoad = characteristicSnowLoad,
                ConcreteGammaC = Model.DesignSettings.ConcreteGammaC,
                ConcreteGammaS = Model.DesignSettings.ConcreteGammaS,
                ConcreteGammaCE = Model.DesignSettings.ConcreteGammaCE,
                ExposedToPrecipitationAndSolarRadiation = Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation,
                SteelGammaM0 = Model.DesignSettings.SteelGammaM0,
                SteelGammaM1 = Model.DesignSettings.SteelGammaM1,
                SteelGammaMFireALS = Model.DesignSettings.SteelGammaMFireALS,
                ServiceClass = serviceClass,
                TimberGammaMGlulam = Model.DesignSettings.TimberGammaMGlulam,
                TimberGammaMSolid = Model.DesignSettings.TimberGammaMSolid,
                TimberGammaMLVL = Model.DesignSettings.TimberGammaMLVL,
                TimberGammaMFireALS = Model.DesignSettings.TimberGammaMFireALS,
                ConcreteGammaCEFireALS = Model.DesignSettings.ConcreteGammaCEFireALS,
                ConcreteGammaCFire = Model.DesignSettings.ConcreteGammaCFire,
                ConcreteGammaCALS = Model.DesignSettings.ConcreteGammaCALS,
                ConcreteGammaSFireALS = Model.DesignSettings.ConcreteGammaSFireALS,
                ConcreteGammaCTension = Model.DesignSettings.ConcreteGammaCTension,
                CotTheta = Model.DesignSettings.CotTheta,
                RelativeHumidity = Model.DesignSettings.RelativeHumidity,
                ConsequenceClass = consequenceClass,
                SafetyClass = safetyClass,
                SiteLocation = siteLocation,
                UseRebarsInCompression = useRebarsInCompression
            };
        }

        /// <summary>
        /// Translates buckling restraints, load attack points and concrete buckling methods. The
        /// weak axis becomes Y and the strong axis Z, as for loads and supports.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        private void SetBucklingSettings()
        {
            // Only the weak-axis restraint is translated value by value. The strong-axis restraint
            // is assigned to ZAxisRestrained directly below, with no mapping.
            var yAxisRestrained = Model.BucklingSettings.WeakAxisRestrained switch
            {
                Models.Enums.WeakAxisRestraint.Free => BucklingAxisRestraint.Free,
                Models.Enums.WeakAxisRestraint.Restraint => BucklingAxisRestraint.Restraint,
                Models.Enums.WeakAxisRestraint.TopRestraint => BucklingAxisRestraint.TopRestraint,
                Models.Enums.WeakAxisRestraint.BottomRestraint => BucklingAxisRestraint.BottomRestraint,
                _ => throw new Exception("Unknown WeakAxisRestraint"),
            };

            // The buckling method tables send both GeneralMethod and NominalStiffness to the data
            // model's GeneralMethod, so only GeneralMethodManual stays distinct after conversion.
            // The fire method uses the same table. LFactor and LFactorFire are copied unchanged.
            DataModel.BucklingSettings = new DaldaVo.DataModels.Settings.BucklingSettings()
            {
                TwistRestrained = Model.BucklingSettings.TwistRestrained,
                YAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.WeakAxisLoadAttackPoint),
                ZAxisLoadAttackPoint = GetLoadAttackPoint(Model.BucklingSettings.StrongAxisLoadAttackPoint),
                YAxisRestrained = yAxisRestrained,
                ZAxisRestrained = Model.BucklingSettings.StrongAxisRestrained,
                ConcreteBucklingMethod = Model.BucklingSettings.ConcreteBucklingMethod switch
                    {
                        Models.Enums.ConcreteBucklingMethod.GeneralMethod => DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethod,
                        Models.Enums.ConcreteBucklingMethod.GeneralMethodManual => DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethodManual,
                        Models.Enums.ConcreteBucklingMethod.NominalStiffness => DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethod,
                        _ => throw new Exception("Unknown ConcreteBucklingMethod"),
                    },
                ConcreteBucklingMethodFire = Model.BucklingSettings.ConcreteBucklingMethodFire switch
                    {
                        Models.Enums.ConcreteBucklingMethod.GeneralMethod => DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethod,
                        Models.Enums.ConcreteBucklingMethod.GeneralMethodManual => DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethodManual,
                        Models.Enums.ConcreteBucklingMethod.NominalStiffness => DaldaVo.DataModels.Concrete.ConcreteBucklingMethod.GeneralMethod,
                        _ => throw new Exception("Unknown ConcreteBucklingMethod"),
                    },
                LFactor = Model.BucklingSettings.LFactor,
                LFactorFire = Model.BucklingSettings.LFactorFire
            };
        }
        
        /// <summary>
        /// Maps Top, Middle and Bottom one to one and throws on anything else. It is used for both
        /// the weak-axis and the strong-axis attack point.
        /// </summary>
        private DaldaVo.DataModels.Settings.LoadAttackPoint GetLoadAttackPoint(Models.Enums.LoadAttackPoint loadAttackPoint)
        {
            return loadAttackPoint switch
            {
                Models.Enums.LoadAttackPoint.Top => DaldaVo.DataModels.Settings.LoadAttackPoint.Top,
                Models.Enums.LoadAttackPoint.Middle => DaldaVo.DataModels.Settings.LoadAttackPoint.Middle,
                Models.Enums.LoadAttackPoint.Bottom => DaldaVo.DataModels.Settings.LoadAttackPoint.Bottom,
                _ => throw new Exception("Unknown LoadAttackPoint"),
            };
        }

        /// <summary>
        /// Flattens the documentation data points to their Location values, keeping their order.
        /// For example, points at 0, 2.5 and 5 become the list [0, 2.5, 5]. The title, description,
        /// detail flags, image and the nine header positions (top, middle and bottom, each left,
        /// center and right) are copied unchanged.
        /// </summary>
        private void SetDocumentationSettings()
        {
            var dataPoints = new List<double>();

            foreach (var datapoint in Model.DocumentationSettings.DataPoints)
            {
                dataPoints.Add(datapoint.Location);
            }

            DataModel.DocumentationSettings = new DaldaVo.DataModels.Settings.DocumentationSettings()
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
