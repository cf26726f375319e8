/*
 * Builds a V3 DaldaVo model from a V2 model by creating fresh V3 objects and copying or mapping
 * each value; nothing in the V2 model is changed. Every converter is an extension method named
 * ToV3, and the compiler picks the overload from the argument's V2 type, so one call on the model
 * fans out through settings, column properties, supports, load cases and load combinations. Load
 * cases are converted first, and that V3 collection is passed down to every combination converter
 * so combinations point at the new V3 load case objects, matched by name. Any enum value or
 * subtype with no mapping throws System.Exception, and the call returns no model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DaldaVo.Library.V2.Models.Loads;
using DaldaVo.Library.V2.Models.LoadCombinations;
using DaldaVo.Library.V2.Models.Supports;
using DaldaVo.Library.V2.Models;
using DaldaVo.Library.V2.Models.Settings;
using V2Models = DaldaVo.Library.V2.Models;
using V2Enums = DaldaVo.Library.V2.Enums;
using V2MaterialModels = DaldaVo.Library.V2.Models.Materials;
using V2BeamPropertiesModels = DaldaVo.Library.V2.Models.BeamProperties;

using V3Models = DaldaVo.Library.V3.Models;
using V3Enums = DaldaVo.Library.V3.Enums;
using V3MaterialModels = DaldaVo.Library.V3.Models.Materials;
using V3BeamPropertiesModels = DaldaVo.Library.V3.Models.ColumnProperties;

namespace DaldaVo.Library.V2.Extensions
{
    /// <summary>
    /// Holds one internal entry point and many private ToV3 overloads. Because every private
    /// overload shares the name, adding a V2 type means adding a matching overload here, or the
    /// compiler will bind the call to another overload or fail.
    /// </summary>
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// Sole entry point. The V2 BeamProperties become V3 ColumnProperties, and the three groups
        /// of combinations are rebuilt against the converted load cases. The first unmappable value
        /// throws and stops the whole conversion.
        /// </summary>
        internal static V3Models.DaldaVoModel ToV3(this DaldaVoModel model)
        {
            // Load cases must be converted before the initializer, because all three combination
            // converters look up cases by name in this V3 collection. If each group converted its
            // own cases, combinations would reference V3 load case objects that are not in the
            // model's LoadCases.
            var loadCases = model.LoadCases.ToV3();
            return new V3Models.DaldaVoModel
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
        /// The design code goes through the constructor, while the partial safety factors are
        /// copied unchanged as initializer properties. The design code and service class are mapped
        /// first, so an unknown value of either one throws before any object is returned.
        /// </summary>
        private static V3Models.Settings.DesignSettings ToV3(this DesignSettings designSettings)
        {
            return new V3Models.Settings.DesignSettings(designSettings.DesignCode.ToV3())
            {
                SteelGammaM0 = designSettings.SteelGammaM0,
                SteelGammaM1 = designSettings.SteelGammaM1,
                SteelGammaMFi = designSettings.SteelGammaMFi,
                TimberGammaMFi = designSettings.TimberGammaMFi,
                TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
                TimberGammaMSolid = designSettings.TimberGammaMSolid,
                ServiceClass = designSettings.ServiceClass.ToV3(),
            };
        }

        private static V3Enums.DesignCode ToV3(this V2Enums.DesignCode designCode)
        {
            // Maps by explicit comparison. Only Eurocode and EurocodeDKNA have a V3 counterpart,
            // and any other V2 value throws.
            if (designCode == V2Enums.DesignCode.Eurocode)
                return V3Enums.DesignCode.Eurocode;
            else if (designCode == V2Enums.DesignCode.EurocodeDKNA)
                return V3Enums.DesignCode.EurocodeDKNA;
            else
                throw new Exception("Unable to convert design");
        }

        private static V3Enums.ServiceClass ToV3(this V2Enums.ServiceClass serviceClass)
        {
            // Maps the three service classes one to one. The discard arm turns any other value,
            // such as an undefined cast integer, into an exception rather than a silent default.
            return serviceClass switch
            {
                V2Enums.ServiceClass.ServiceClass1 => V3Enums.ServiceClass.ServiceClass1,
                V2Enums.ServiceClass.ServiceClass2 => V3Enums.ServiceClass.ServiceClass2,
                V2Enums.ServiceClass.ServiceClass3 => V3Enums.ServiceClass.ServiceClass3,
                _ => throw new Exception("Unable to convert service class"),
            };
        }

        /// <summary>
        /// Copies the descriptive text, the nine header slots, the header image and the two display
        /// flags by plain assignment. DataPoints is the only member that is rebuilt element by
        /// element.
        /// </summary>
        private static V3Models.Settings.DocumentationSettings ToV3(this DocumentationSettings documentationSettings)
        {
            return new V3Models.Settings.DocumentationSettings
            {
                Description = documentationSettings.Description,
                DocumentTitle = documentationSettings.DocumentTitle,
                ShowDetailedLoadCombinationInfo = documentationSettings.ShowDetailedLoadCombinationInfo,
                HeaderBottomCenter = documentationSettings.HeaderBottomCenter,
                HeaderBottomLeft = documentationSettings.HeaderBottomLeft,
                HeaderBottomRight = documentationSettings.HeaderBottomRight,
                HeaderImage = documentationSettings.HeaderImage,
                HeaderMiddleCenter = documentationSettings.HeaderMiddleCenter,
                HeaderMiddleLeft = documentationSettings.HeaderMiddleLeft,
                HeaderMiddleRight = documentationSettings.HeaderMiddleRight,
                HeaderTopCenter = documentationSettings.HeaderTopCenter,
                HeaderTopLeft = documentationSettings.HeaderTopLeft,
                HeaderTopRight = documentationSettings.HeaderTopRight,
                ShowCaracteristicReactions = documentationSettings.ShowCaracteristicReactions,
                DataPoints = documentationSettings.DataPoints.ToV3(),
            };
        }

        /// <summary>
        /// Builds a new V3 collection with one V3 data point per V2 data point, in the same order.
        /// An empty V2 collection gives an empty V3 collection.
        /// </summary>
        private static V3Models.PropertyChangedCollection<Library.V3.Models.Settings.DataPoint> ToV3(this V2Models.PropertyChangedCollection<DataPoint> dataPoints)
        {
            var result = new V3Models.PropertyChangedCollection<Library.V3.Models.Settings.DataPoint>();
            foreach (var dataPoint in dataPoints)
            {
                result.Add(dataPoint.ToV3());
            }
            return result;
        }

        /// <summary>
        /// Only the location is carried over, passed through the V3 constructor. No other V2 data
        /// point member reaches the V3 object.
        /// </summary>
        private static Library.V3.Models.Settings.DataPoint ToV3(this DataPoint dataPoint)
        {
            var result = new Library.V3.Models.Settings.DataPoint(dataPoint.Location);
            return result;
        }

        private static V3Models.Settings.BucklingSettings ToV3(this V2Models.Settings.BucklingSettings bucklingSettings)
        {
            // The two restraint flags are copied, and the two enums are mapped. The V2
            // LoadAttackPoint becomes the V3 StrongAxisLoadAttackPoint, so the V3 setting applies
            // to the strong axis only.
            return new V3Models.Settings.BucklingSettings
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                TwistRestrained = bucklingSettings.TwistRestrained,
                StrongAxisLoadAttackPoint = bucklingSettings.LoadAttackPoint.ToV3(),
                WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV3(),
            };
        }

        /// <summary>
        /// Maps the four weak axis restraint values one to one. Any other value throws.
        /// </summary>
        private static V3Enums.WeakAxisRestraint ToV3(this V2Enums.WeakAxisRestraint weakAxisRestraint)
        {
            return weakAxisRestraint switch
            {
                V2Enums.WeakAxisRestraint.Free => V3Enums.WeakAxisRestraint.Free,
                V2Enums.WeakAxisRestraint.Restraint => V3Enums.WeakAxisRestraint.Restraint,
                V2Enums.WeakAxisRestraint.TopRestraint => V3Enums.WeakAxisRestraint.TopRestraint,
                V2Enums.WeakAxisRestraint.BottomRestraint => V3Enums.WeakAxisRestraint.BottomRestraint,
                _ => throw new Exception("Unable to convert weak axis restrant"),
            };
        }

        /// <summary>
        /// Maps Top, Middle and Bottom one to one. Any other value throws.
        /// </summary>
        private static V3Enums.LoadAttackPoint ToV3(this V2Enums.LoadAttackPoint loadAttackPoint)
        {
            return loadAttackPoint switch
            {
                V2Enums.LoadAttackPoint.Top => V3Enums.LoadAttackPoint.Top,
                V2Enums.LoadAttackPoint.Middle => V3Enums.LoadAttackPoint.Middle,
                V2Enums.LoadAttackPoint.Bottom => V3Enums.LoadAttackPoint.Bottom,
                _ => throw new Exception("Unable to convert load attack point"),
            };
        }

        private static V3Models.Settings.FireSettings ToV3(this V2Models.Settings.FireSettings fireSettings)
        {
            // Copies the four exposure flags, the fire time and the steel temperature unchanged,
            // and maps only the calculation method. Both FireTime and SteelFireTemperature are
            // kept whichever method is chosen.
            return new V3Models.Settings.FireSettings
            {
                BottomFireExposed = fireSettings.BottomFireExposed,
                FireTime = fireSettings.FireTime,
                LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                RightSideFireExposed = fireSettings.RightSideFireExposed,
                SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV3(),
                SteelFireTemperature = fireSettings.SteelFireTemperature,
                TopFireExposed = fireSettings.TopFireExposed,
            };
        }

        private static V3Enums.SteelFireCalculationMethod ToV3(this V2Enums.SteelFireCalculationMethod steelFireCalculationMethod)
        {
            // Maps both methods one to one. Any other value throws.
            return steelFireCalculationMethod switch
            {
                V2Enums.SteelFireCalculationMethod.FireTime => V3Enums.SteelFireCalculationMethod.FireTime,
                V2Enums.SteelFireCalculationMethod.FireTemperature => V3Enums.SteelFireCalculationMethod.FireTemperature,
                _ => throw new Exception("Unable to convert steel fire calculation"),
            };
        }

        private static V3BeamPropertiesModels.ColumnProperties ToV3(this V2BeamPropertiesModels.BeamProperties beamProperties)
        {
            // Dispatches on the runtime subtype: steel and timber beam properties each go to their
            // own overload, and the result is returned as the V3 column properties base type. Type
            // patterns do not match null, so a null BeamProperties, like any other subtype,
            // reaches the discard arm and throws.
            return beamProperties switch
            {
                V2BeamPropertiesModels.SteelBeamProperties steelBeamProperties => steelBeamProperties.ToV3(),
                V2BeamPropertiesModels.TimberBeamProperties timberBeamProperties => timberBeamProperties.ToV3(),
                _ => throw new Exception("Unable to convert beam properties"),
            };
        }

        private static V3BeamPropertiesModels.SteelColumnProperties ToV3(this V2BeamPropertiesModels.SteelBeamProperties steelBeamProperties)
        {
            // Copies the section name as is and converts the steel grade by its runtime subtype.
            return new V3BeamPropertiesModels.SteelColumnProperties
            {
                SectionName = steelBeamProperties.SectionName,
                SteelGrade = steelBeamProperties.SteelGrade.ToV3(),
            };
        }

        private static V3MaterialModels.Steel.SteelGrade ToV3(this V2MaterialModels.SteelGrade steelGrade)
        {
            // Dispatches on the runtime grade subtype, checking custom grades before standard
            // grades. Null or any other subtype throws.
            return steelGrade switch
            {
                V2MaterialModels.CustomSteelGrade customSteelGrade => customSteelGrade.ToV3(),
                V2MaterialModels.StandardSteelGrade standardSteelGrade => standardSteelGrade.ToV3(),
                _ => throw new Exception("Unable to convert steel grade"),
            };
        }

        private static V3MaterialModels.Steel.CustomSteelGrade ToV3(this V2MaterialModels.CustomSteelGrade customSteelGrade)
        {
            // A custom grade carries only its yield stress and Young's modulus, and both are
            // copied unchanged.
            return new V3MaterialModels.Steel.CustomSteelGrade
            {
                YieldStress = customSteelGrade.YieldStress,
                YoungsModulus = customSteelGrade.YoungsModulus,
            };
        }

        private static V3MaterialModels.Steel.StandardSteelGrade ToV3(this V2MaterialModels.StandardSteelGrade standardSteelGrade)
        {
            // Standard grades are compared one after another with the V2 static grade members, and
            // the matching V3 static member is returned. S235, S275, S355, S420, S450 and S460 are
            // mapped; a standard grade equal to none of them throws.
            if (standardSteelGrade == V2MaterialModels.StandardSteelGrade.S235)
                return V3MaterialModels.Steel.StandardSteelGrade.S235;
            else if (standardSteelGrade == V2MaterialModels.StandardSteelGrade.S275)
                return V3MaterialModels.Steel.StandardSteelGrade.S275;
            else if (standardSteelGrade == V2MaterialModels.StandardSteelGrade.S355)
                return V3MaterialModels.Steel.StandardSteelGrade.S355;
            else if (standardSteelGrade == V2MaterialModels.StandardSteelGrade.S420)
                return V3MaterialModels.Steel.StandardSteelGrade.S420;
            else if (standardSteelGrade == V2MaterialModels.StandardSteelGrade.S450)
                return V3MaterialModels.Steel.StandardSteelGrade.S450;
            else if (standardSteelGrade == V2MaterialModels.StandardSteelGrade.S460)
                return V3MaterialModels.Steel.StandardSteelGrade.S460;
            else
                throw new Exception("Unable to convert standard steel grade");
        }

        private static V3BeamPropertiesModels.TimberColumnProperties ToV3(this V2BeamPropertiesModels.TimberBeamProperties timberColumnProperties)
        {
            // Copies the section name and converts the timber grade by its runtime subtype. This
            // mirrors the steel branch.
            return new V3BeamPropertiesModels.TimberColumnProperties
            {
                SectionName = timberColumnProperties.SectionName,
                TimberGrade = timberColumnProperties.TimberGrade.ToV3(),
            };
        }

        private static V3MaterialModels.Timber.TimberGrade ToV3(this V2MaterialModels.TimberGrade timberGrade)
        {
            // Checks custom timber grades before standard ones. Null or any other subtype throws.
            return timberGrade switch
            {
                V2MaterialModels.CustomTimberGrade customTimberGrade => customTimberGrade.ToV3(),
                V2MaterialModels.StandardTimberGrade standardTimberGrade => standardTimberGrade.ToV3(),
                _ => throw new Exception("Unable to convert timber grade"),
            };
        }

        private static V3MaterialModels.Timber.CustomTimberGrade ToV3(this V2MaterialModels.CustomTimberGrade customTimberGrade)
        {
            // Copies every strength, stiffness and density value unchanged. Only the timber type
            // enum is mapped, so an unknown type throws before the grade is returned.
            return new V3MaterialModels.Timber.CustomTimberGrade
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
                YoungsModulus = customTimberGrade.YoungsModulus,
            };
        }

        private static V3Enums.TimberType ToV3(this V2Enums.TimberType timberType)
        {
            // Maps solid timber and glulam one to one. Any other value throws.
            return timberType switch
            {
                V2Enums.TimberType.SolidTimber => V3Enums.TimberType.SolidTimber,
                V2Enums.TimberType.Glulam => V3Enums.TimberType.Glulam,
                _ => throw new Exception("Unable to convert timber type"),
            };
        }

        private static V3MaterialModels.Timber.StandardTimberGrade ToV3(this V2MaterialModels.StandardTimberGrade standardTimberGrade)
        {
            // Same comparison chain as the steel grades. The four C classes and the six GL
            // classes, c and h variants, each map to their V3 static member. Any other standard
            // grade throws.
            if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.C14)
                return V3MaterialModels.Timber.StandardTimberGrade.C14;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.C18)
                return V3MaterialModels.Timber.StandardTimberGrade.C18;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.C24)
                return V3MaterialModels.Timber.StandardTimberGrade.C24;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.C30)
                return V3MaterialModels.Timber.StandardTimberGrade.C30;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.GL24c)
                return V3MaterialModels.Timber.StandardTimberGrade.GL24c;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.GL24h)
                return V3MaterialModels.Timber.StandardTimberGrade.GL24h;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.GL28c)
                return V3MaterialModels.Timber.StandardTimberGrade.GL28c;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.GL28h)
                return V3MaterialModels.Timber.StandardTimberGrade.GL28h;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.GL30c)
                return V3MaterialModels.Timber.StandardTimberGrade.GL30c;
            else if (standardTimberGrade == V2MaterialModels.StandardTimberGrade.GL30h)
                return V3MaterialModels.Timber.StandardTimberGrade.GL30h;
            else
                throw new Exception("Unable to convert standard timber grade");
        }

        /// <summary>
        /// Builds a new V3 support collection with one converted support per V2 support, in the
        /// original order.
        /// </summary>
        private static V3Models.Supports.SupportCollection ToV3(this V2Models.Supports.SupportCollection supports)
        {
            var result = new V3Models.Supports.SupportCollection();
            foreach (var support in supports)
            {
                result.Add(support.ToV3());
            }
            return result;
        }

        private static V3Models.Supports.Support ToV3(this V2Models.Supports.Support support)
        {
            // Copies comment and location, then converts each of the six degree-of-freedom
            // conditions separately. A spring on one axis and a fixed or released condition on
            // another are handled independently.
            return new V3Models.Supports.Support
            {
                Comment = support.Comment,
                Location = support.Location,
                WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV3(),
                StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV3(),
                StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV3(),
                WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV3(),
                ElongationSupport = support.ElongationSupport.ToV3(),
                TorsionSupport = support.TorsionSupport.ToV3(),
            };
        }

        private static V3Models.Supports.SupportCondition ToV3(this SupportCondition supportCondition)
        {
            // Spring conditions are checked first and keep their stiffness. Every other condition
            // becomes a plain V3 condition whose flag is true only when the V2 type is Fixed, so
            // any other V2 type becomes false.
            if (supportCondition is SpringSupportCondition springSupportCondition)
                return springSupportCondition.ToV3();
            else
                return new V3Models.Supports.SupportCondition(supportCondition.Type == V2Enums.SupportConditionType.Fixed);
        }

        /// <summary>
        /// Only the spring stiffness is passed to the V3 constructor.
        /// </summary>
        private static V3Models.Supports.SpringSupportCondition ToV3(this SpringSupportCondition springSupportCondition)
        {
            var result = new V3Models.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
            return result;
        }

        /// <summary>
        /// Converts the load cases in order. This collection is also the one searched by name when
        /// combinations are rebuilt.
        /// </summary>
        private static Library.V3.Models.Loads.LoadCaseCollection ToV3(this LoadCaseCollection loadCases)
        {
            var result = new Library.V3.Models.Loads.LoadCaseCollection();
            foreach (var loadCase in loadCases)
            {
                result.Add(loadCase.ToV3());
            }
            return result;
        }

        private static Library.V3.Models.Loads.LoadCase ToV3(this LoadCase loadCase)
        {
            // The V2 point loads are read twice. One pass copies the transverse loads and moments
            // into PointLoads, and the other keeps only non-zero axial components as
            // NormalPointLoads. For example, a V2 point load with NormalLoad 5 gives one PointLoad
            // and one NormalPointLoad at the same location, while NormalLoad 0 gives only the
            // PointLoad.
            var result = new Library.V3.Models.Loads.LoadCase
            {
                Name = loadCase.Name,
                IncludeSelfWeight = loadCase.IncludeSelfWeight,
                DistributedLoads = loadCase.DistributedLoads.ToV3(),
                PointLoads = loadCase.PointLoads.ToV3(),
                NormalPointLoads = loadCase.PointLoads.ToV3NormalLoads(),
                Duration = loadCase.Duration.ToV3(),
            };
            return result;
        }

        private static V3Enums.LoadDuration ToV3(this V2Enums.LoadDuration loadDuration)
        {
            // Maps the five load durations one to one. Any other value throws.
            return loadDuration switch
            {
                V2Enums.LoadDuration.Permanent => V3Enums.LoadDuration.Permanent,
                V2Enums.LoadDuration.LongTerms => V3Enums.LoadDuration.LongTerms,
                V2Enums.LoadDuration.MediumTerm => V3Enums.LoadDuration.MediumTerm,
                V2Enums.LoadDuration.ShortTerm => V3Enums.LoadDuration.ShortTerm,
                V2Enums.LoadDuration.Instantaneous => V3Enums.LoadDuration.Instantaneous,
                _ => throw new Exception("Unable to convert load duration"),
            };
        }

        /// <summary>
        /// Converts each V2 point load into a V3 point load without its normal component, keeping
        /// the order and the count.
        /// </summary>
        private static V3Models.PropertyChangedCollection<Library.V3.Models.Loads.PointLoad> ToV3(this V2Models.PropertyChangedCollection<PointLoad> pointLoads)
        {
            var result = new Library.V3.Models.PropertyChangedCollection<Library.V3.Models.Loads.PointLoad>();
            foreach (var pointLoad in pointLoads)
            {
                result.Add(pointLoad.ToV3());
            }
            return result;
        }

        private static Library.V3.Models.Loads.PointLoad ToV3(this PointLoad pointLoad)
        {
            // Copies comment, location, and the strong and weak axis force and moment values.
            // NormalLoad is deliberately not carried here, because it is moved into a separate
            // NormalPointLoad.
            var result = new Library.V3.Models.Loads.PointLoad
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                StrongAxisLoad = pointLoad.StrongAxisLoad,
                StrongAxisMoment = pointLoad.StrongAxisMoment,
                WeakAxisLoad = pointLoad.WeakAxisLoad,
                WeakAxisMoment = pointLoad.WeakAxisMoment
            };
            return result;
        }

        /// <summary>
        /// The filter uses exact inequality with zero. Only loads whose NormalLoad is exactly 0 are
        /// dropped, and any non-zero value, however small or negative, produces a normal point
        /// load. A case whose point loads all have zero normal load gets an empty collection.
        /// </summary>
        private static V3Models.PropertyChangedCollection<Library.V3.Models.Loads.NormalPointLoad> ToV3NormalLoads(this V2Models.PropertyChangedCollection<PointLoad> pointLoads)
        {
            var result = new V3Models.PropertyChangedCollection<Library.V3.Models.Loads.NormalPointLoad>();
            foreach (var pointLoad in pointLoads.Where(item => item.NormalLoad != 0))
            {
                result.Add(pointLoad.ToV3NormalLoad());
            }
            return result;
        }

        private static Library.V3.Models.Loads.NormalPointLoad ToV3NormalLoad(this PointLoad pointLoad)
        {
            // V2 point loads have no eccentricity, so both eccentricities are set to 0. The
            // comment is not carried onto the normal load.
            var result = new Library.V3.Models.Loads.NormalPointLoad
            {
                Location = pointLoad.Location,
                NormalLoad = pointLoad.NormalLoad,
                StrongAxisEccentricity = 0,
                WeakAxisEccentricity = 0
            };
            return result;
        }

        /// <summary>
        /// Converts each distributed load in order into a new V3 collection.
        /// </summary>
        private static V3Models.PropertyChangedCollection<Library.V3.Models.Loads.DistributedLoad> ToV3(this V2Models.PropertyChangedCollection<DistributedLoad> distributedLoads)
        {
            var result = new V3Models.PropertyChangedCollection<Library.V3.Models.Loads.DistributedLoad>();
            foreach (var distributedLoad in distributedLoads)
            {
                result.Add(distributedLoad.ToV3());
            }
            return result;
        }

        private static Library.V3.Models.Loads.DistributedLoad ToV3(this DistributedLoad distributedLoad)
        {
            // The distributed normal load is copied as is. The two transverse load values and the
            // location are each rebuilt from their Start and End pairs.
            var result = new Library.V3.Models.Loads.DistributedLoad
            {
                Comment = distributedLoad.Comment,
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
                DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV3(),
                DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV3(),
                Location = distributedLoad.Location.ToV3()
            };
            return result;
        }

        /// <summary>
        /// Copies the start and end magnitudes unchanged. No interpolation or checking takes place.
        /// </summary>
        private static Library.V3.Models.Loads.DistributedLoadValue ToV3(this V2Models.Loads.DistributedLoadValue distributedLoadValue)
        {
            var result = new Library.V3.Models.Loads.DistributedLoadValue
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
            return result;
        }

        /// <summary>
        /// Copies the start and end positions unchanged. The parameter name notwithstanding, this
        /// converts a location, not a load value.
        /// </summary>
        private static Library.V3.Models.Loads.DistributedLoadLocation ToV3(this V2Models.Loads.DistributedLoadLocation distributedLoadValue)
        {
            var result = new Library.V3.Models.Loads.DistributedLoadLocation
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
            return result;
        }

        /// <summary>
        /// Converts one group of combinations in order, passing the shared V3 load cases to each
        /// combination so its cases can be resolved. The SLS group has its own overload.
        /// </summary>
        private static V3Models.PropertyChangedCollection<Library.V3.Models.LoadCombinations.LoadCombination> ToV3(this V2Models.PropertyChangedCollection<LoadCombination> loadCombinations, IEnumerable<Library.V3.Models.Loads.LoadCase> loadCases)
        {
            var result = new V3Models.PropertyChangedCollection<Library.V3.Models.LoadCombinations.LoadCombination>();
            foreach (var loadCombination in loadCombinations)
            {
                result.Add(loadCombination.ToV3(loadCases));
            }
            return result;
        }

        private static Library.V3.Models.LoadCombinations.LoadCombination ToV3(this LoadCombination loadCombination, IEnumerable<Library.V3.Models.Loads.LoadCase> loadCases)
        {
            // Keeps the name and rebuilds the list of load cases and factors against the V3 load
            // cases.
            var result = new Library.V3.Models.LoadCombinations.LoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV3(loadCases)
            };
            return result;
        }

        /// <summary>
        /// Converts each case-and-factor pair in order. Resolving any pair can throw, and that
        /// aborts the whole model conversion.
        /// </summary>
        private static V3Models.PropertyChangedCollection<Library.V3.Models.LoadCombinations.LoadCaseAndFactor> ToV3(this V2Models.PropertyChangedCollection<LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<Library.V3.Models.Loads.LoadCase> loadCases)
        {
            var result = new V3Models.PropertyChangedCollection<Library.V3.Models.LoadCombinations.LoadCaseAndFactor>();
            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                result.Add(loadCaseAndFactor.ToV3(loadCases));
            }
            return result;
        }

        private static Library.V3.Models.LoadCombinations.LoadCaseAndFactor ToV3(this LoadCaseAndFactor loadCaseAndFactor, IEnumerable<Library.V3.Models.Loads.LoadCase> loadCases)
        {
            // The V3 load case is found by exact, case-sensitive string equality of names, not by
            // object identity. With duplicate names the first case in the converted order is used.
            // If no V3 case has the name, First throws InvalidOperationException.
            var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
            var result = new Library.V3.Models.LoadCombinations.LoadCaseAndFactor
            {
                Factor = loadCaseAndFactor.Factor,
                LoadCase = loadCase
            };
            return result;
        }

        /// <summary>
        /// Same as the general combination converter, but it calls the SLS overload so the
        /// deflection settings are kept.
        /// </summary>
        private static V3Models.PropertyChangedCollection<Library.V3.Models.LoadCombinations.SLSLoadCombination> ToV3(this V2Models.PropertyChangedCollection<SLSLoadCombination> loadCombinations, IEnumerable<Library.V3.Models.Loads.LoadCase> loadCases)
        {
            var result = new V3Models.PropertyChangedCollection<Library.V3.Models.LoadCombinations.SLSLoadCombination>();
            foreach (var loadCombination in loadCombinations)
            {
                result.Add(loadCombination.ToV3(loadCases));
            }
            return result;
        }

        private static Library.V3.Models.LoadCombinations.SLSLoadCombination ToV3(this SLSLoadCombination loadCombination, IEnumerable<Library.V3.Models.Loads.LoadCase> loadCases)
        {
            // Copies name, deflection check flag and deflection limit unchanged, and resolves load
            // cases by name exactly as the other combination groups do.
            var result = new Library.V3.Models.LoadCombinations.SLSLoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV3(loadCases),
                DeflectionCheck = loadCombination.DeflectionCheck,
                DeflectionLimit = loadCombination.DeflectionLimit
            };
            return result;
        }
    }
}
