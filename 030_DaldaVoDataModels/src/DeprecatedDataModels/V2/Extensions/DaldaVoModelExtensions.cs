/*
 * Converts a V2 DaldaVo model graph into a newly built V3 graph. The internal entry point on the
 * model fans out to private ToV3 overloads, which the compiler picks from the receiver's V2 type,
 * and each one builds a new V3 object or collection from its V2 counterpart. Load cases are
 * converted before any load combination, and that one V3 load case collection is passed to every
 * combination conversion, so each factor points at a converted case found by name. Enum values and
 * beam, steel or timber grade types that have no mapping stop the whole conversion with a plain
 * System.Exception.
 */
using System.Linq;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;
using SupportCondition = DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports.SupportCondition;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Extensions
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Loads.LoadCase;
    /// <summary>
    /// Only the model-level ToV3 is visible outside this class. Every other overload is private and
    /// is reached only through it, so the conversion runs as one call over the whole model.
    /// </summary>
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// Builds the V3 model section by section. The V2 BeamProperties become V3
        /// ColumnProperties, and the ULS, fire and SLS combination lists each receive the same
        /// converted load case collection. The V2 parts are read without null checks.
        /// </summary>
        internal static V3.Models.DaldaVoModel ToV3(this V2.Models.DaldaVoModel model)
        {
            // The cases are converted once and kept in a local, so the same V3 LoadCase instances
            // are stored in LoadCases and also referenced from the combinations. Converting them
            // again for each combination list would give the combinations new copies that are not
            // members of LoadCases.
            var loadCases = model.LoadCases.ToV3();

            return new V3.Models.DaldaVoModel
            {
                DesignSettings = model.DesignSettings.ToV3(),
                DocumentationSettings = model.DocumentationSettings.ToV3(),
                BucklingSettings = model.BucklingSettings.ToV3(),
                FireSettings = model.FireSettings.ToV3(),
                ColumnProperties = model.BeamProperties.ToV3(),
                Supports = model.Supports.ToV3(),
                LoadCases = loadCases,
                ULSLoadCombinations = model.ULSLoadCombinations.ToV3(loadCases),
                FireLoadCombinations = model.FireLoadCombinations.ToV3(loadCases),
                SLSLoadCombinations = model.SLSLoadCombinations.ToV3(loadCases),
            };
        }

        /// <summary>
        /// The design code goes through the V3 constructor rather than the initializer. The gamma
        /// values are copied unchanged, and the service class is passed through its enum mapper.
        /// </summary>
        private static DesignSettings ToV3(this Models.Settings.DesignSettings designSettings)
        {
            return new DesignSettings(designSettings.DesignCode.ToV3())
            {
               SteelGammaM0 = designSettings.SteelGammaM0,
               SteelGammaM1 = designSettings.SteelGammaM1,
               SteelGammaMFi = designSettings.SteelGammaMFi,
               TimberGammaMFi = designSettings.TimberGammaMFi,
               TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
               TimberGammaMSolid = designSettings.TimberGammaMSolid,
               ServiceClass = designSettings.ServiceClass.ToV3()
            };
        }

        /// <summary>
        /// Maps the two known codes with explicit comparisons. Any other value, including an
        /// integer cast to the enum, reaches the throw.
        /// </summary>
        private static V3.Enums.DesignCode ToV3(this V2.Enums.DesignCode designCode)
        {
            if (designCode == V2.Enums.DesignCode.Eurocode)
                return V3.Enums.DesignCode.Eurocode;

            if (designCode == V2.Enums.DesignCode.EurocodeDKNA)
                return V3.Enums.DesignCode.EurocodeDKNA;

            throw new System.Exception("Unable to convert design");
        }

        /// <summary>
        /// Maps service classes 1 to 3 one to one. Any other value falls to the discard arm and
        /// throws.
        /// </summary>
        private static V3.Enums.ServiceClass ToV3(this V2.Enums.ServiceClass serviceClass)
        {
            return serviceClass switch
            {
                V2.Enums.ServiceClass.ServiceClass1 => V3.Enums.ServiceClass.ServiceClass1,
                V2.Enums.ServiceClass.ServiceClass2 => V3.Enums.ServiceClass.ServiceClass2,
                V2.Enums.ServiceClass.ServiceClass3 => V3.Enums.ServiceClass.ServiceClass3,
                _ => throw new System.Exception("Unable to convert service class")
            };
        }

        /// <summary>
        /// Header texts, title, description and display flags are assigned field by field. Only
        /// DataPoints is rebuilt, as a new V3 collection.
        /// </summary>
        private static DocumentationSettings ToV3(this Models.Settings.DocumentationSettings documentationSettings)
        {
            return new DocumentationSettings
            {
                Description = documentationSettings.Description,
                DocumentTitle = documentationSettings.DocumentTitle,
                ShowDetailedLoadCombinationInfo = documentationSettings.ShowDetailedLoadCombinationInfo,
                HeaderBottomLeft = documentationSettings.HeaderBottomLeft,
                HeaderBottomCenter = documentationSettings.HeaderBottomCenter,
                HeaderBottomRight = documentationSettings.HeaderBottomRight,
                HeaderImage = documentationSettings.HeaderImage,
                HeaderMiddleCenter = documentationSettings.HeaderMiddleCenter,
                HeaderMiddleLeft = documentationSettings.HeaderMiddleLeft,
                HeaderMiddleRight = documentationSettings.HeaderMiddleRight,
                HeaderTopCenter = documentationSettings.HeaderTopCenter,
                HeaderTopLeft = documentationSettings.HeaderTopLeft,
                HeaderTopRight = documentationSettings.HeaderTopRight,
                ShowCaracteristicReactions = documentationSettings.ShowCaracteristicReactions,
                DataPoints = documentationSettings.DataPoints.ToV3()
            };
        }

        /// <summary>
        /// Creates an empty V3 collection and adds one converted point for each V2 point, in
        /// enumeration order. An empty V2 list gives an empty V3 list.
        /// </summary>
        private static PropertyChangedCollection<V3.Models.Settings.DataPoint> ToV3(this Models.PropertyChangedCollection<Models.Settings.DataPoint> dataPoints)
        {
            var v3DataPoints = new PropertyChangedCollection<V3.Models.Settings.DataPoint>();

            foreach (var dataPoint in dataPoints)
            {
                v3DataPoints.Add(dataPoint.ToV3());
            }

            return v3DataPoints;
        }

        /// <summary>
        /// Only Location is carried over, and it is handed to the V3 constructor.
        /// </summary>
        private static V3.Models.Settings.DataPoint ToV3(this Models.Settings.DataPoint dataPoint)
        {
            return new V3.Models.Settings.DataPoint(dataPoint.Location);
        }

        /// <summary>
        /// The V2 LoadAttackPoint becomes StrongAxisLoadAttackPoint in V3. The strong-axis and
        /// twist restraint values are copied as they are, and only the weak-axis restraint goes
        /// through an enum mapper.
        /// </summary>
        private static BucklingSettings ToV3(this Models.Settings.BucklingSettings bucklingSettings)
        {
            return new BucklingSettings
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                TwistRestrained = bucklingSettings.TwistRestrained,
                StrongAxisLoadAttackPoint = bucklingSettings.LoadAttackPoint.ToV3(),
                WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV3()
            };
        }

        /// <summary>
        /// The four restraint values map by name. Any other value throws, which aborts the model
        /// conversion.
        /// </summary>
        private static V3.Enums.WeakAxisRestraint ToV3(this V2.Enums.WeakAxisRestraint weakAxisRestraint)
        {
            return weakAxisRestraint switch
            {
                V2.Enums.WeakAxisRestraint.Free => V3.Enums.WeakAxisRestraint.Free,
                V2.Enums.WeakAxisRestraint.Restraint => V3.Enums.WeakAxisRestraint.Restraint,
                V2.Enums.WeakAxisRestraint.TopRestraint => V3.Enums.WeakAxisRestraint.TopRestraint,
                V2.Enums.WeakAxisRestraint.BottomRestraint => V3.Enums.WeakAxisRestraint.BottomRestraint,
                _ => throw new System.Exception("Unable to convert weak axis restrant")
            };
        }

        /// <summary>
        /// Top, Middle and Bottom map by name. Anything else throws.
        /// </summary>
        private static V3.Enums.LoadAttackPoint ToV3(this V2.Enums.LoadAttackPoint loadAttackPoint)
        {
            return loadAttackPoint switch
            {
                V2.Enums.LoadAttackPoint.Top => V3.Enums.LoadAttackPoint.Top,
                V2.Enums.LoadAttackPoint.Middle => V3.Enums.LoadAttackPoint.Middle,
                V2.Enums.LoadAttackPoint.Bottom => V3.Enums.LoadAttackPoint.Bottom,
                _ => throw new System.Exception("Unable to convert load attack point")
            };
        }

        /// <summary>
        /// Exposure flags, fire time and steel temperature are copied directly. The calculation
        /// method is the only field that needs mapping.
        /// </summary>
        private static FireSettings ToV3(this Models.Settings.FireSettings fireSettings)
        {
            return new FireSettings
            {
                BottomFireExposed = fireSettings.BottomFireExposed,
                FireTime = fireSettings.FireTime,
                LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                RightSideFireExposed = fireSettings.RightSideFireExposed,
                SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV3(),
                SteelFireTemperature = fireSettings.SteelFireTemperature,
                TopFireExposed = fireSettings.TopFireExposed
            };
        }

        /// <summary>
        /// Maps the V2 method choice to the V3 enum imported through the using directives. An
        /// unknown value throws.
        /// </summary>
        private static SteelFireCalculationMethod ToV3(this V2.Enums.SteelFireCalculationMethod steelFireCalculationMethod)
        {
            return steelFireCalculationMethod switch
            {
                V2.Enums.SteelFireCalculationMethod.FireTime => SteelFireCalculationMethod.FireTime,
                V2.Enums.SteelFireCalculationMethod.FireTemperature => SteelFireCalculationMethod.FireTemperature,
                _ => throw new System.Exception("Unable to convert steel fire calculation")
            };
        }

        /// <summary>
        /// Dispatches on the runtime type, so a steel or timber V2 beam becomes the matching V3
        /// column properties. A null value or any other subtype falls to the discard arm and
        /// throws, because type patterns never match null.
        /// </summary>
        private static V3.Models.ColumnProperties.ColumnProperties ToV3(this V2.Models.BeamProperties.BeamProperties beamProperties)
        {
            return beamProperties switch
            {
                V2.Models.BeamProperties.SteelBeamProperties steelBeamProperties => steelBeamProperties.ToV3(),
                V2.Models.BeamProperties.TimberBeamProperties timberColumnProperties => timberColumnProperties.ToV3(),
                _ => throw new System.Exception("Unable to convert beam properties")
            };
        }

        /// <summary>
        /// The section name is copied, and the grade goes through the steel grade dispatcher below.
        /// </summary>
        private static V3.Models.ColumnProperties.SteelColumnProperties ToV3(this V2.Models.BeamProperties.SteelBeamProperties steelBeamProperties)
        {
            return new V3.Models.ColumnProperties.SteelColumnProperties
            {
                SectionName = steelBeamProperties.SectionName,
                SteelGrade = steelBeamProperties.SteelGrade.ToV3()
            };
        }

        /// <summary>
        /// A custom grade keeps its own values, while a standard grade is mapped to one of the
        /// predefined V3 grades. Null or any other subtype reaches the discard arm and throws.
        /// </summary>
        private static SteelGrade ToV3(this V2.Models.Materials.SteelGrade steelGrade)
        {
            return steelGrade switch
            {
                V2.Models.Materials.CustomSteelGrade customSteelGrade => customSteelGrade.ToV3(),
                V2.Models.Materials.StandardSteelGrade standardSteelGrade => standardSteelGrade.ToV3(),
                _ => throw new System.Exception("Unable to convert steel grade")
            };
        }

        /// <summary>
        /// Builds a new V3 custom grade carrying the V2 yield stress and Young's modulus.
        /// </summary>
        private static CustomSteelGrade ToV3(this V2.Models.Materials.CustomSteelGrade customSteelGrade)
        {
            return new CustomSteelGrade
            {
                YieldStress = customSteelGrade.YieldStress,
                YoungsModulus = customSteelGrade.YoungsModulus
            };
        }

        /// <summary>
        /// Compares the value with each V2 predefined grade using the V2 type's == operator and
        /// returns the V3 grade of the same name. A standard grade equal to none of the six listed,
        /// S235 through S460, throws.
        /// </summary>
        private static StandardSteelGrade ToV3(this V2.Models.Materials.StandardSteelGrade standardSteelGrade)
        {
            if (standardSteelGrade == V2.Models.Materials.StandardSteelGrade.S235)
                return StandardSteelGrade.S235;
            if (standardSteelGrade == V2.Models.Materials.StandardSteelGrade.S275)
                return StandardSteelGrade.S275;
            if (standardSteelGrade == V2.Models.Materials.StandardSteelGrade.S355)
                return StandardSteelGrade.S355;
            if (standardSteelGrade == V2.Models.Materials.StandardSteelGrade.S420)
                return StandardSteelGrade.S420;
            if (standardSteelGrade == V2.Models.Materials.StandardSteelGrade.S450)
                return StandardSteelGrade.S450;
            if (standardSteelGrade == V2.Models.Materials.StandardSteelGrade.S460)
                return StandardSteelGrade.S460;

            throw new System.Exception("Unable to convert standard steel grade");
        }

        /// <summary>
        /// Mirrors the steel case: the section name is copied, and the timber grade goes through
        /// its own dispatcher.
        /// </summary>
        private static V3.Models.ColumnProperties.TimberColumnProperties ToV3(this V2.Models.BeamProperties.TimberBeamProperties timberColumnProperties)
        {
            return new V3.Models.ColumnProperties.TimberColumnProperties
            {
                SectionName = timberColumnProperties.SectionName,
                TimberGrade = timberColumnProperties.TimberGrade.ToV3()
            };
        }

        /// <summary>
        /// A custom timber grade is rebuilt value by value, and a standard one is mapped to a
        /// predefined V3 grade. Null or any other subtype throws.
        /// </summary>
        private static V3.Models.Materials.Timber.TimberGrade ToV3(this V2.Models.Materials.TimberGrade timberGrade)
        {
            return timberGrade switch
            {
                V2.Models.Materials.CustomTimberGrade customTimberGrade => customTimberGrade.ToV3(),
                V2.Models.Materials.StandardTimberGrade standardTimberGrade => standardTimberGrade.ToV3(),
                _ => throw new System.Exception("Unable to convert timber grade")
            };
        }

        /// <summary>
        /// Copies every density, strength and stiffness value one for one. Type is the only field
        /// that is mapped rather than assigned.
        /// </summary>
        private static V3.Models.Materials.Timber.CustomTimberGrade ToV3(this V2.Models.Materials.CustomTimberGrade customTimberGrade)
        {
            return new V3.Models.Materials.Timber.CustomTimberGrade
            {
                CharacteristicDensity = customTimberGrade.CharacteristicDensity,
                MeanDensity = customTimberGrade.MeanDensity,
                CharacteristicBendingStrength = customTimberGrade.CharacteristicBendingStrength,
                CharacteristicCompressionStrength = customTimberGrade.CharacteristicCompressionStrength,
                CharacteristicShearModulus = customTimberGrade.CharacteristicShearModulus,
                CharacteristicShearStrength = customTimberGrade.CharacteristicShearStrength,
                CharacteristicTensileStrength = customTimberGrade.CharacteristicTensileStrength,
                CharacteristicYoungsModulus = customTimberGrade.CharacteristicYoungsModulus,
                ShearModulus = customTimberGrade.ShearModulus,
                Type = customTimberGrade.Type.ToV3(),
                YoungsModulus = customTimberGrade.YoungsModulus
            };
        }

        /// <summary>
        /// Solid timber and glulam map by name. Any other value throws.
        /// </summary>
        private static V3.Enums.TimberType ToV3(this V2.Enums.TimberType timberType)
        {
            return timberType switch
            {
                V2.Enums.TimberType.SolidTimber => V3.Enums.TimberType.SolidTimber,
                V2.Enums.TimberType.Glulam => V3.Enums.TimberType.Glulam,
                _ => throw new System.Exception("Unable to convert timber type")
            };
        }

        /// <summary>
        /// Checks the ten predefined grades, four C grades and six GL grades, in order, with ==. A
        /// grade matching none of them throws.
        /// </summary>
        private static V3.Models.Materials.Timber.StandardTimberGrade ToV3(this Models.Materials.StandardTimberGrade standardTimberGrade)
        {
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.C14)
                return V3.Models.Materials.Timber.StandardTimberGrade.C14;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.C18)
                return V3.Models.Materials.Timber.StandardTimberGrade.C18;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.C24)
                return V3.Models.Materials.Timber.StandardTimberGrade.C24;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.C30)
                return V3.Models.Materials.Timber.StandardTimberGrade.C30;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.GL24c)
                return V3.Models.Materials.Timber.StandardTimberGrade.GL24c;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.GL24h)
                return V3.Models.Materials.Timber.StandardTimberGrade.GL24h;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.GL28c)
                return V3.Models.Materials.Timber.StandardTimberGrade.GL28c;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.GL28h)
                return V3.Models.Materials.Timber.StandardTimberGrade.GL28h;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.GL30c)
                return V3.Models.Materials.Timber.StandardTimberGrade.GL30c;
            if (standardTimberGrade == V2.Models.Materials.StandardTimberGrade.GL30h)
                return V3.Models.Materials.Timber.StandardTimberGrade.GL30h;

            throw new System.Exception("Unable to convert standard timber grade");
        }

        /// <summary>
        /// Rebuilds the supports in enumeration order, one V3 support per V2 support.
        /// </summary>
        private static SupportCollection ToV3(this V2.Models.Supports.SupportCollection supports)
        {
            var v3Supports = new SupportCollection();

            foreach (var support in supports)
            {
                v3Supports.Add(support.ToV3());
            }

            return v3Supports;
        }

        /// <summary>
        /// Each of the six direction conditions is converted separately through the support
        /// condition overload. Comment and location are copied as they are.
        /// </summary>
        private static V3.Models.Supports.Support ToV3(this V2.Models.Supports.Support support)
        {
            return new V3.Models.Supports.Support
            {
                Comment = support.Comment,
                Location = support.Location,
                WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV3(),
                StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV3(),
                StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV3(),
                WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV3(),
                ElongationSupport = support.ElongationSupport.ToV3(),
                TorsionSupport = support.TorsionSupport.ToV3()
            };
        }

        /// <summary>
        /// The spring case is tested first so its stiffness survives. Every other condition becomes
        /// a V3 condition whose flag is true only when Type is SupportConditionType.Fixed, so any
        /// other type value gives false. A null condition fails the is test and then throws on
        /// reading Type.
        /// </summary>
        private static V3.Models.Supports.SupportCondition ToV3(this V2.Models.Supports.SupportCondition supportCondition)
        {
            if (supportCondition is V2.Models.Supports.SpringSupportCondition springSupportCondition)
                return springSupportCondition.ToV3();

            return new V3.Models.Supports.SupportCondition(supportCondition.Type == V2.Enums.SupportConditionType.Fixed);
        }

        /// <summary>
        /// Only the spring stiffness is passed on, through the V3 constructor.
        /// </summary>
        private static SpringSupportCondition ToV3(this V2.Models.Supports.SpringSupportCondition springSupportCondition)
        {
            return new SpringSupportCondition(springSupportCondition.SpringStiffness);
        }

        /// <summary>
        /// Rebuilds the load cases in enumeration order. Their names are later used to match
        /// combination factors to these converted cases.
        /// </summary>
        private static V3.Models.Loads.LoadCaseCollection ToV3(this V2.Models.Loads.LoadCaseCollection loadCases)
        {
            var v3LoadCases = new V3.Models.Loads.LoadCaseCollection();

            foreach (var loadCase in loadCases)
            {
                v3LoadCases.Add(loadCase.ToV3());
            }

            return v3LoadCases;
        }

        /// <summary>
        /// The V2 point loads are read twice. Transverse loads and moments go to PointLoads, and
        /// the axial NormalLoad goes to a separate NormalPointLoads list. For example, a V2 point
        /// load at location 2 with StrongAxisLoad 10 and NormalLoad 5 yields a PointLoad with
        /// StrongAxisLoad 10 at 2 and a NormalPointLoad of 5 at 2.
        /// </summary>
        private static V3.Models.Loads.LoadCase ToV3(this V2.Models.Loads.LoadCase loadCase)
        {
            return new V3.Models.Loads.LoadCase
            {
                Name = loadCase.Name,
                IncludeSelfWeight = loadCase.IncludeSelfWeight,
                DistributedLoads = loadCase.DistributedLoads.ToV3(),
                PointLoads = loadCase.PointLoads.ToV3(),
                NormalPointLoads = loadCase.PointLoads.ToV3NormalLoads(),
                Duration = loadCase.Duration.ToV3()
            };
        }

        /// <summary>
        /// The five durations map by name. Any other value throws.
        /// </summary>
        private static V3.Enums.LoadDuration ToV3(this V2.Enums.LoadDuration loadDuration)
        {
            return loadDuration switch
            {
                V2.Enums.LoadDuration.Permanent => V3.Enums.LoadDuration.Permanent,
                V2.Enums.LoadDuration.LongTerms => V3.Enums.LoadDuration.LongTerms,
                V2.Enums.LoadDuration.MediumTerm => V3.Enums.LoadDuration.MediumTerm,
                V2.Enums.LoadDuration.ShortTerm => V3.Enums.LoadDuration.ShortTerm,
                V2.Enums.LoadDuration.Instantaneous => V3.Enums.LoadDuration.Instantaneous,
                _ => throw new System.Exception("Unable to convert load duration")
            };
        }

        /// <summary>
        /// Creates one V3 point load per V2 point load, in the same order.
        /// </summary>
        private static PropertyChangedCollection<V3.Models.Loads.PointLoad> ToV3(this Models.PropertyChangedCollection<Models.Loads.PointLoad> pointLoads)
        {
            var v3PointLoads = new PropertyChangedCollection<V3.Models.Loads.PointLoad>();

            foreach (var pointLoad in pointLoads)
            {
                v3PointLoads.Add(pointLoad.ToV3());
            }

            return v3PointLoads;
        }

        /// <summary>
        /// NormalLoad is not copied here. It reaches V3 only through ToV3NormalLoads, as a separate
        /// normal point load.
        /// </summary>
        private static V3.Models.Loads.PointLoad ToV3(this V2.Models.Loads.PointLoad pointLoad)
        {
            return new V3.Models.Loads.PointLoad
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                StrongAxisLoad = pointLoad.StrongAxisLoad,
                StrongAxisMoment = pointLoad.StrongAxisMoment,
                WeakAxisLoad = pointLoad.WeakAxisLoad,
                WeakAxisMoment = pointLoad.WeakAxisMoment
            };
        }
        
        /// <summary>
        /// Keeps only point loads whose NormalLoad is not zero, so the result can be shorter than
        /// the input. For example, three loads with normal loads 0, 4 and 0 give one
        /// NormalPointLoad of 4 at the second load's location. The test is an exact comparison with
        /// zero.
        /// </summary>
        private static PropertyChangedCollection<V3.Models.Loads.NormalPointLoad> ToV3NormalLoads(this Models.PropertyChangedCollection<Models.Loads.PointLoad> pointLoads)
        {
            var v3PointLoads = new PropertyChangedCollection<V3.Models.Loads.NormalPointLoad>();

            foreach (var pointLoad in pointLoads.Where(item => item.NormalLoad != 0))
            {
                v3PointLoads.Add(pointLoad.ToV3NormalLoad());
            }

            return v3PointLoads;
        }

        /// <summary>
        /// The location and axial value come from the V2 point load. Both eccentricities are set to
        /// zero, because V2 point loads carry no eccentricity to copy.
        /// </summary>
        private static NormalPointLoad ToV3NormalLoad(this V2.Models.Loads.PointLoad pointLoad)
        {
            return new NormalPointLoad
            {
                Location = pointLoad.Location,
                NormalLoad = pointLoad.NormalLoad,
                StrongAxisEccentricity = 0,
                WeakAxisEccentricity = 0
            };
        }

        /// <summary>
        /// Rebuilds the distributed loads in order, one V3 load per V2 load.
        /// </summary>
        private static PropertyChangedCollection<DistributedLoad> ToV3(this Models.PropertyChangedCollection<Models.Loads.DistributedLoad> distributedLoads)
        {
            var v3DistributedLoad = new PropertyChangedCollection<DistributedLoad>();

            foreach (var distributedLoad in distributedLoads)
            {
                v3DistributedLoad.Add(distributedLoad.ToV3());
            }

            return v3DistributedLoad;
        }

        /// <summary>
        /// The normal component is assigned directly, while the strong-axis and weak-axis
        /// components and the location each go through mappers that copy Start and End.
        /// </summary>
        private static DistributedLoad ToV3(this V2.Models.Loads.DistributedLoad distributedLoad)
        {
            return new DistributedLoad
            {
                Comment = distributedLoad.Comment,
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
                DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV3(),
                DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV3(),
                Location = distributedLoad.Location.ToV3()
            };
        }

        /// <summary>
        /// Copies the start and end magnitudes into a new V3 value.
        /// </summary>
        private static DistributedLoadValue ToV3(this V2.Models.Loads.DistributedLoadValue distributedLoadValue)
        {
            return new DistributedLoadValue
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
        }

        /// <summary>
        /// Copies the start and end of the loaded extent into a new V3 location.
        /// </summary>
        private static DistributedLoadLocation ToV3(this V2.Models.Loads.DistributedLoadLocation distributedLoadValue)
        {
            return new DistributedLoadLocation
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
        }

        /// <summary>
        /// Converts each combination in order, passing every one of them the same V3 load cases so
        /// their factors resolve against the converted collection.
        /// </summary>
        private static PropertyChangedCollection<V3.Models.LoadCombinations.LoadCombination> ToV3(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCombination> loadCombinations, System.Collections.Generic.IEnumerable<V3.Models.Loads.LoadCase> loadCases)
        {
            var v3LoadCombinations = new PropertyChangedCollection<V3.Models.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                v3LoadCombinations.Add(loadCombination.ToV3(loadCases));
            }

            return v3LoadCombinations;
        }

        /// <summary>
        /// The name is copied, and the list of cases and factors is rebuilt against the converted
        /// load cases.
        /// </summary>
        private static V3.Models.LoadCombinations.LoadCombination ToV3(this V2.Models.LoadCombinations.LoadCombination loadCombination, System.Collections.Generic.IEnumerable<V3.Models.Loads.LoadCase> loadCases)
        {
            return new V3.Models.LoadCombinations.LoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV3(loadCases)
            };
        }

        /// <summary>
        /// Converts each case-and-factor pair in order, all against the same load case collection.
        /// </summary>
        private static PropertyChangedCollection<V3.Models.LoadCombinations.LoadCaseAndFactor> ToV3(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, System.Collections.Generic.IEnumerable<V3.Models.Loads.LoadCase> loadCases)
        {
            var v3LoadCaseAndFactors = new PropertyChangedCollection<V3.Models.LoadCombinations.LoadCaseAndFactor>();

            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                v3LoadCaseAndFactors.Add(loadCaseAndFactor.ToV3(loadCases));
            }

            return v3LoadCaseAndFactors;
        }

        /// <summary>
        /// Resolves the V2 reference by name and takes the first V3 case whose Name equals it,
        /// scanning from the start on each call. If no case matches, First throws
        /// InvalidOperationException and the whole conversion stops; with duplicate names, the
        /// first match is used. For example, with cases "Dead" and "Live", a factor of 1.35 on
        /// "Dead" becomes a V3 factor of 1.35 pointing at the converted "Dead".
        /// </summary>
        private static V3.Models.LoadCombinations.LoadCaseAndFactor ToV3(this V2.Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, System.Collections.Generic.IEnumerable<V3.Models.Loads.LoadCase> loadCases)
        {
            var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);

            return new V3.Models.LoadCombinations.LoadCaseAndFactor
            {
                Factor = loadCaseAndFactor.Factor,
                LoadCase = loadCase
            };
        }

        /// <summary>
        /// LoadCase here is the V3 type through the namespace alias. The shape matches the general
        /// combination loop, but the list keeps the SLS element type.
        /// </summary>
        private static PropertyChangedCollection<SLSLoadCombination> ToV3(this Models.PropertyChangedCollection<Models.LoadCombinations.SLSLoadCombination> loadCombinations, System.Collections.Generic.IEnumerable<LoadCase> loadCases)
        {
            var v3LoadCombinations = new PropertyChangedCollection<SLSLoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                v3LoadCombinations.Add(loadCombination.ToV3(loadCases));
            }

            return v3LoadCombinations;
        }

        /// <summary>
        /// Adds the deflection check flag and deflection limit to the name and factor list. The
        /// factors resolve against the same converted cases as the other combination kinds.
        /// </summary>
        private static SLSLoadCombination ToV3(this Models.LoadCombinations.SLSLoadCombination loadCombination, System.Collections.Generic.IEnumerable<V3.Models.Loads.LoadCase> loadCases)
        {
            return new SLSLoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV3(loadCases),
                DeflectionCheck = loadCombination.DeflectionCheck,
                DeflectionLimit = loadCombination.DeflectionLimit,
            };
        }
    }
}
