/*
 * Converts a whole V4 DaldaVoModel into a newly built V5 model by walking its object graph with a
 * family of private ToV5 extension overloads, one per V4 type, each creating the matching V5
 * object and copying or converting its members. Only the internal model-level ToV5 can be called
 * from outside the class. At each step, C# overload resolution on the receiver's static type picks
 * the right private overload. Load cases are converted first, and the resulting V5 collection is
 * passed into the load combination converters, which relink each factor to a V5 load case by name.
 * Any enum value, subtype or standard grade without an explicit mapping throws a plain
 * System.Exception, so one unmapped value aborts the whole conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Library.V4.Extensions
{
    /// <summary>
    /// Holds no state. The shown conversions only read from the V4 objects and build fresh V5
    /// objects, so the same V4 model can be converted again and yields an independent V5 graph each
    /// time.
    /// </summary>
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// Entry point. Returns a new V5 model whose sub-objects are converted in the initializer's
        /// listed order. The load cases are converted beforehand into a local, so the same V5
        /// instances end up both in LoadCases and inside every combination's factors.
        /// </summary>
        internal static V5.Models.DaldaVoModel ToV5(this Models.DaldaVoModel model)
        {
            // This must run before the combinations are converted, because each combination
            // converter looks up its load cases by name in this collection. Converting the load
            // cases again for each combination would create V5 load case objects that are not the
            // ones stored in the model's LoadCases.
            var loadCases = model.LoadCases.ToV5();

            // Initializer assignments run top to bottom. A throw from any converter, for example
            // an unmapped steel grade inside ColumnProperties, propagates before v5 is returned,
            // so the caller never receives a partially built model.
            var v5 = new V5.Models.DaldaVoModel
            {
                DesignSettings = model.DesignSettings.ToV5(),
                DocumentationSettings = model.DocumentationSettings.ToV5(),
                BucklingSettings = model.BucklingSettings.ToV5(),
                FireSettings = model.FireSettings.ToV5(),
                ColumnProperties = model.ColumnProperties.ToV5(),
                Supports = model.Supports.ToV5(),
                LoadCases = loadCases,
                ULSLoadCombinations = model.ULSLoadCombinations.ToV5(loadCases),
                FireLoadCombinations = model.FireLoadCombinations.ToV5(loadCases),
                SLSLoadCombinations = model.SLSLoadCombinations.ToV5(loadCases)
            };

            return v5;
        }

        #region DesignSettings

        /// <summary>
        /// The design code goes through the V5 constructor, and every other member is assigned in
        /// the initializer. ServiceClass is the only member needing enum mapping. Partial factors
        /// such as SteelGammaM0 or ConcreteGammaC keep their numeric values, so a V4 value of 1.5
        /// stays 1.5.
        /// </summary>
        private static V5.Models.Settings.DesignSettings ToV5(this Models.Settings.DesignSettings designSettings)
        {
            var v5 = new V5.Models.Settings.DesignSettings(designSettings.DesignCode.ToV5())
            {
                SteelGammaM0 = designSettings.SteelGammaM0,
                SteelGammaM1 = designSettings.SteelGammaM1,
                SteelGammaMFi = designSettings.SteelGammaMFi,
                TimberGammaMFi = designSettings.TimberGammaMFi,
                TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
                TimberGammaMSolid = designSettings.TimberGammaMSolid,
                ServiceClass = designSettings.ServiceClass.ToV5(),
                ConcreteGammaC = designSettings.ConcreteGammaC,
                ConcreteGammaCE = designSettings.ConcreteGammaCE,
                ConcreteGammaCEFi = designSettings.ConcreteGammaCEFi,
                ConcreteGammaCFi = designSettings.ConcreteGammaCFi,
                ConcreteGammaS = designSettings.ConcreteGammaS,
                ConcreteGammaSFi = designSettings.ConcreteGammaSFi,
                CotTheta = designSettings.CotTheta,
                RelativeHumidity = designSettings.RelativeHumidity
            };

            return v5;
        }

        /// <summary>
        /// Uses an if-chain rather than a switch expression, with the same effect. Any value other
        /// than the two listed codes, including an out-of-range cast such as (DesignCode)99, falls
        /// through to the throw.
        /// </summary>
        private static V5.Enums.DesignCode ToV5(this Enums.DesignCode designCode)
        {
            if (designCode == Enums.DesignCode.Eurocode) return V5.Enums.DesignCode.Eurocode;
            else if (designCode == Enums.DesignCode.EurocodeDKNA) return V5.Enums.DesignCode.EurocodeDKNA;

            throw new Exception("Unable to convert design");
        }

        /// <summary>
        /// Each of the three service classes maps to the V5 member of the same name. The discard
        /// arm catches any other underlying value and throws.
        /// </summary>
        private static V5.Enums.ServiceClass ToV5(this Enums.ServiceClass serviceClass) => serviceClass switch
        {
            Enums.ServiceClass.ServiceClass1 => V5.Enums.ServiceClass.ServiceClass1,
            Enums.ServiceClass.ServiceClass2 => V5.Enums.ServiceClass.ServiceClass2,
            Enums.ServiceClass.ServiceClass3 => V5.Enums.ServiceClass.ServiceClass3,
            _ => throw new Exception("Unable to convert service class"),
        };

        #endregion

        #region DocumentationSettings

        /// <summary>
        /// Copies the document title, description, the detail and reaction display flags and all
        /// nine header slots one-to-one. DataPoints is the only member rebuilt through a nested
        /// conversion.
        /// </summary>
        private static V5.Models.Settings.DocumentationSettings ToV5(this Models.Settings.DocumentationSettings documentationSettings)
        {
            var v5 = new V5.Models.Settings.DocumentationSettings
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
                DataPoints = documentationSettings.DataPoints.ToV5(),
            };

            return v5;
        }

        /// <summary>
        /// Builds a new V5 collection in the same order as the source, converting each element
        /// independently. An empty source yields an empty collection.
        /// </summary>
        private static V5.Models.PropertyChangedCollection<V5.Models.Settings.DataPoint> ToV5(this Models.PropertyChangedCollection<Models.Settings.DataPoint> dataPoints)
        {
            var collection = new V5.Models.PropertyChangedCollection<V5.Models.Settings.DataPoint>();
            foreach (var dataPoint in dataPoints)
            {
                collection.Add(dataPoint.ToV5());
            }
            return collection;
        }

        /// <summary>
        /// Only Location is carried across, passed to the V5 constructor. Nothing else on the V4
        /// data point is read.
        /// </summary>
        private static V5.Models.Settings.DataPoint ToV5(this Models.Settings.DataPoint dataPoint)
        {
            var v5 = new V5.Models.Settings.DataPoint(dataPoint.Location);
            return v5;
        }

        #endregion

        #region BucklingSettings

        /// <summary>
        /// StrongAxisRestrained and TwistRestrained are assigned directly. The weak-axis restraint
        /// and both load attack points are enums that go through their own mappings.
        /// </summary>
        private static V5.Models.Settings.BucklingSettings ToV5(this Models.Settings.BucklingSettings bucklingSettings)
        {
            var v5 = new V5.Models.Settings.BucklingSettings
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                TwistRestrained = bucklingSettings.TwistRestrained,
                StrongAxisLoadAttackPoint = bucklingSettings.StrongAxisLoadAttackPoint.ToV5(),
                WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV5(),
                WeakAxisLoadAttackPoint = bucklingSettings.WeakAxisLoadAttackPoint.ToV5()
            };

            return v5;
        }

        /// <summary>
        /// Maps the four restraint options by name: Free, Restraint, TopRestraint and
        /// BottomRestraint. Any other value throws.
        /// </summary>
        private static V5.Enums.WeakAxisRestraint ToV5(this Enums.WeakAxisRestraint weakAxisRestraint) => weakAxisRestraint switch
        {
            Enums.WeakAxisRestraint.Free => V5.Enums.WeakAxisRestraint.Free,
            Enums.WeakAxisRestraint.Restraint => V5.Enums.WeakAxisRestraint.Restraint,
            Enums.WeakAxisRestraint.TopRestraint => V5.Enums.WeakAxisRestraint.TopRestraint,
            Enums.WeakAxisRestraint.BottomRestraint => V5.Enums.WeakAxisRestraint.BottomRestraint,
            _ => throw new Exception("Unable to convert weak axis restrant"),
        };

        /// <summary>
        /// Shared by the strong-axis and weak-axis attack points. Top, Middle and Bottom map by
        /// name, and anything else throws.
        /// </summary>
        private static V5.Enums.LoadAttackPoint ToV5(this Enums.LoadAttackPoint loadAttackPoint) => loadAttackPoint switch
        {
            Enums.LoadAttackPoint.Top => V5.Enums.LoadAttackPoint.Top,
            Enums.LoadAttackPoint.Middle => V5.Enums.LoadAttackPoint.Middle,
            Enums.LoadAttackPoint.Bottom => V5.Enums.LoadAttackPoint.Bottom,
            _ => throw new Exception("Unable to convert load attack point"),
        };

        #endregion

        #region FireSettings

        /// <summary>
        /// The four exposure flags, FireTime and SteelFireTemperature are copied unconditionally.
        /// Both the time and the temperature therefore travel regardless of which
        /// SteelFireCalculationMethod is selected, so the unselected one is kept in the V5 settings
        /// as well.
        /// </summary>
        private static V5.Models.Settings.FireSettings ToV5(this Models.Settings.FireSettings fireSettings)
        {
            var v5 = new V5.Models.Settings.FireSettings
            {
                BottomFireExposed = fireSettings.BottomFireExposed,
                FireTime = fireSettings.FireTime,
                LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                RightSideFireExposed = fireSettings.RightSideFireExposed,
                SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV5(),
                SteelFireTemperature = fireSettings.SteelFireTemperature,
                TopFireExposed = fireSettings.TopFireExposed,
            };

            return v5;
        }

        /// <summary>
        /// Two-way mapping between the time-based and temperature-based methods. Any other value
        /// throws.
        /// </summary>
        private static V5.Enums.SteelFireCalculationMethod ToV5(this Enums.SteelFireCalculationMethod steelFireCalculationMethod) => steelFireCalculationMethod switch
        {
            Enums.SteelFireCalculationMethod.FireTime => V5.Enums.SteelFireCalculationMethod.FireTime,
            Enums.SteelFireCalculationMethod.FireTemperature => V5.Enums.SteelFireCalculationMethod.FireTemperature,
            _ => throw new Exception("Unable to convert steel fire calculation"),
        };

        #endregion

        #region ColumnProperties

        /// <summary>
        /// Dispatches on the runtime subtype to the steel, timber or concrete converter. Type
        /// patterns never match null, so a null ColumnProperties falls to the discard arm and
        /// throws, as does any subtype not listed here.
        /// </summary>
        private static V5.Models.ColumnProperties.ColumnProperties ToV5(this Models.ColumnProperties.ColumnProperties columnProperties)
            => columnProperties switch
            {
                Models.ColumnProperties.SteelColumnProperties v4 => v4.ToV5(),
                Models.ColumnProperties.TimberColumnProperties v4 => v4.ToV5(),
                Models.ColumnProperties.ConcreteColumnProperties v4 => v4.ToV5(),
                _ => throw new Exception("Unable to convert beam properties"),
            };

        #region Steel

        /// <summary>
        /// The section name is copied as text. The steel grade goes through the custom/standard
        /// dispatch below.
        /// </summary>
        private static V5.Models.ColumnProperties.SteelColumnProperties ToV5(this Models.ColumnProperties.SteelColumnProperties steelColumnProperties)
        {
            var v5 = new V5.Models.ColumnProperties.SteelColumnProperties
            {
                SectionName = steelColumnProperties.SectionName,
                SteelGrade = steelColumnProperties.SteelGrade.ToV5()
            };

            return v5;
        }

        /// <summary>
        /// Picks the converter by runtime subtype. A null grade or any other subtype reaches the
        /// discard arm and throws.
        /// </summary>
        private static V5.Models.Materials.Steel.SteelGrade ToV5(this Models.Materials.Steel.SteelGrade steelGrade) => steelGrade switch
        {
            Models.Materials.Steel.CustomSteelGrade v4 => v4.ToV5(),
            Models.Materials.Steel.StandardSteelGrade v4 => v4.ToV5(),
            _ => throw new Exception("Unable to convert steel grade"),
        };

        /// <summary>
        /// A custom grade carries only yield stress and Young's modulus. Both are copied
        /// numerically without unit conversion, so a yield stress of 355 stays 355.
        /// </summary>
        private static V5.Models.Materials.Steel.CustomSteelGrade ToV5(this Models.Materials.Steel.CustomSteelGrade customSteelGrade)
        {
            var v5 = new V5.Models.Materials.Steel.CustomSteelGrade
            {
                YieldStress = customSteelGrade.YieldStress,
                YoungsModulus = customSteelGrade.YoungsModulus,
            };

            return v5;
        }

        /// <summary>
        /// Compares the input against each of the six predefined V4 grades in turn and returns the
        /// predefined V5 member of the same name, so the result is one of the V5 shared members
        /// rather than a new object. A StandardSteelGrade that compares unequal to all six reaches
        /// the throw.
        /// </summary>
        private static V5.Models.Materials.Steel.StandardSteelGrade ToV5(this Models.Materials.Steel.StandardSteelGrade standardSteelGrade)
        {
            if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S235) return V5.Models.Materials.Steel.StandardSteelGrade.S235;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S275) return V5.Models.Materials.Steel.StandardSteelGrade.S275;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S355) return V5.Models.Materials.Steel.StandardSteelGrade.S355;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S420) return V5.Models.Materials.Steel.StandardSteelGrade.S420;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S450) return V5.Models.Materials.Steel.StandardSteelGrade.S450;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S460) return V5.Models.Materials.Steel.StandardSteelGrade.S460;

            throw new Exception("Unable to convert standard steel grade");
        }

        #endregion

        #region Timber

        /// <summary>
        /// Mirrors the steel case. The section name is copied, and the grade is dispatched on
        /// custom versus standard.
        /// </summary>
        private static V5.Models.ColumnProperties.TimberColumnProperties ToV5(this Models.ColumnProperties.TimberColumnProperties timberColumnProperties)
        {
            var v5 = new V5.Models.ColumnProperties.TimberColumnProperties
            {
                SectionName = timberColumnProperties.SectionName,
                TimberGrade = timberColumnProperties.TimberGrade.ToV5()
            };

            return v5;
        }

        /// <summary>
        /// Picks the converter by runtime subtype. A null grade or any other subtype throws.
        /// </summary>
        private static V5.Models.Materials.Timber.TimberGrade ToV5(this Models.Materials.Timber.TimberGrade timberGrade) => timberGrade switch
        {
            Models.Materials.Timber.CustomTimberGrade v4 => v4.ToV5(),
            Models.Materials.Timber.StandardTimberGrade v4 => v4.ToV5(),
            _ => throw new Exception("Unable to convert timber grade"),
        };

        /// <summary>
        /// Copies the characteristic and mean strength, stiffness and density values unchanged.
        /// Type is the only member needing enum mapping.
        /// </summary>
        private static V5.Models.Materials.Timber.CustomTimberGrade ToV5(this Models.Materials.Timber.CustomTimberGrade customTimberGrade)
        {
            var v5 = new V5.Models.Materials.Timber.CustomTimberGrade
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
                Type = customTimberGrade.Type.ToV5(),
                YoungsModulus = customTimberGrade.YoungsModulus,
            };

            return v5;
        }

        /// <summary>
        /// Solid timber and glulam map by name, and any other value throws.
        /// </summary>
        private static V5.Enums.TimberType ToV5(this Enums.TimberType timberType) => timberType switch
        {
            Enums.TimberType.SolidTimber => V5.Enums.TimberType.SolidTimber,
            Enums.TimberType.Glulam => V5.Enums.TimberType.Glulam,
            _ => throw new Exception("Unable to convert timber type"),
        };

        /// <summary>
        /// Checks the ten predefined grades, four solid classes C14 to C30 and six glulam GL
        /// grades, and returns the V5 member of the same name. An input equal to none of them
        /// throws.
        /// </summary>
        private static V5.Models.Materials.Timber.StandardTimberGrade ToV5(this Models.Materials.Timber.StandardTimberGrade standardTimberGrade)
        {
            if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C14) return V5.Models.Materials.Timber.StandardTimberGrade.C14;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C18) return V5.Models.Materials.Timber.StandardTimberGrade.C18;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C24) return V5.Models.Materials.Timber.StandardTimberGrade.C24;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C30) return V5.Models.Materials.Timber.StandardTimberGrade.C30;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL24c) return V5.Models.Materials.Timber.StandardTimberGrade.GL24c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL24h) return V5.Models.Materials.Timber.StandardTimberGrade.GL24h;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL28c) return V5.Models.Materials.Timber.StandardTimberGrade.GL28c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL28h) return V5.Models.Materials.Timber.StandardTimberGrade.GL28h;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL30c) return V5.Models.Materials.Timber.StandardTimberGrade.GL30c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL30h) return V5.Models.Materials.Timber.StandardTimberGrade.GL30h;

            throw new Exception("Unable to convert standard timber grade");
        }

        #endregion

        #region Concrete

        /// <summary>
        /// Width, depth, cover, rebar diameters and rebar counts are copied as numbers. The
        /// strength class, longitudinal reinforcement and stirrups each go through their own
        /// converter. Stirrups may be null and then stays null.
        /// </summary>
        private static V5.Models.ColumnProperties.ConcreteColumnProperties ToV5(this Models.ColumnProperties.ConcreteColumnProperties concreteColumnProperties)
        {
            var v5 = new V5.Models.ColumnProperties.ConcreteColumnProperties
            {
                Depth = concreteColumnProperties.Depth,
                CornerRebarDiameter = concreteColumnProperties.CornerRebarDiameter,
                SideRebarDiameter = concreteColumnProperties.SideRebarDiameter,
                TopAndBottomRebarDiameter = concreteColumnProperties.TopAndBottomRebarDiameter,
                ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV5(),
                Cover = concreteColumnProperties.Cover,
                LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV5(),
                NumberOfSideRebars = concreteColumnProperties.NumberOfSideRebars,
                NumberOfTopAndBottomRebars = concreteColumnProperties.NumberOfTopAndBottomRebars,
                Stirrups = concreteColumnProperties.Stirrups.ToV5(),
                Width = concreteColumnProperties.Width,
            };

            return v5;
        }

        /// <summary>
        /// Picks the converter by runtime subtype. A null strength class or any other subtype
        /// throws.
        /// </summary>
        private static V5.Models.Materials.Concrete.ConcreteStrengthClass ToV5(this Models.Materials.Concrete.ConcreteStrengthClass concreteStrengthClass) => concreteStrengthClass switch
        {
            Models.Materials.Concrete.CustomConcreteStrengthClass v4 => v4.ToV5(),
            Models.Materials.Concrete.StandardConcreteStrengthClass v4 => v4.ToV5(),
            _ => throw new Exception("Unable to convert concrete strength class"),
        };

        /// <summary>
        /// For a custom class, aggregate size and compressive strength are copied, and aggregate
        /// type and cement class are mapped through their enum converters.
        /// </summary>
        private static V5.Models.Materials.Concrete.CustomConcreteStrengthClass ToV5(this Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass)
        {
            var v5 = new V5.Models.Materials.Concrete.CustomConcreteStrengthClass
            {
                AggregateSize = customConcreteStrengthClass.AggregateSize,
                AggregateType = customConcreteStrengthClass.AggregateType.ToV5(),
                CementClass = customConcreteStrengthClass.CementClass.ToV5(),
                CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
            };

            return v5;
        }

        /// <summary>
        /// The three cement classes S, N and R map by name. Any other value throws.
        /// </summary>
        private static V5.Enums.CementClass ToV5(this Enums.CementClass cementClass) => cementClass switch
        {
            Enums.CementClass.ClassS => V5.Enums.CementClass.ClassS,
            Enums.CementClass.ClassN => V5.Enums.CementClass.ClassN,
            Enums.CementClass.ClassR => V5.Enums.CementClass.ClassR,
            _ => throw new Exception("Unable to convert cement class"),
        };

        /// <summary>
        /// Siliceous and calcareous aggregates map by name. Any other value throws.
        /// </summary>
        private static V5.Enums.ConcreteAggregate ToV5(this Enums.ConcreteAggregate concreteAggregate) => concreteAggregate switch
        {
            Enums.ConcreteAggregate.Siliceous => V5.Enums.ConcreteAggregate.Siliceous,
            Enums.ConcreteAggregate.Calcareous => V5.Enums.ConcreteAggregate.Calcareous,
            _ => throw new Exception("Unable to convert concrete aggregate"),
        };

        /// <summary>
        /// Unlike steel and timber grades, standard concrete classes are matched by their Name
        /// string, and a fresh V5 instance is constructed from that name. Matching uses
        /// case-sensitive ordinal string equality, so "C30" maps, but "c30" or a name not in the
        /// list, such as "C100", throws.
        /// </summary>
        private static V5.Models.Materials.Concrete.StandardConcreteStrengthClass ToV5(this Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass)
        {
            // Every non-throwing branch below assigns this variable, which lets the compiler
            // accept its use after the chain.
            V5.Models.Materials.Concrete.StandardConcreteStrengthClass strengthClass;

            if (standardConcreteStrengthClass.Name == "C12") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C12");
            else if (standardConcreteStrengthClass.Name == "C16") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C16");
            else if (standardConcreteStrengthClass.Name == "C20") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C20");
            else if (standardConcreteStrengthClass.Name == "C25") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C25");
            else if (standardConcreteStrengthClass.Name == "C30") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C30");
            else if (standardConcreteStrengthClass.Name == "C35") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C35");
            else if (standardConcreteStrengthClass.Name == "C40") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C40");
            else if (standardConcreteStrengthClass.Name == "C45") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C45");
            else if (standardConcreteStrengthClass.Name == "C50") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C50");
            else if (standardConcreteStrengthClass.Name == "C55") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C55");
            else if (standardConcreteStrengthClass.Name == "C60") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C60");
            else if (standardConcreteStrengthClass.Name == "C70") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C70");
            else if (standardConcreteStrengthClass.Name == "C80") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C80");
            else if (standardConcreteStrengthClass.Name == "C90") strengthClass = new V5.Models.Materials.Concrete.StandardConcreteStrengthClass("C90");
            else throw new Exception("Unable to convert standard concrete strength class");

            // The constructor receives only the name, so the aggregate size has to be copied
            // afterwards. For example, a V4 "C30" with AggregateSize 16 becomes a new V5 "C30"
            // whose AggregateSize is then set to 16.
            strengthClass.AggregateSize = standardConcreteStrengthClass.AggregateSize;

            return strengthClass;
        }

        /// <summary>
        /// Used for both the longitudinal reinforcement and the stirrup material. Picks the
        /// converter by runtime subtype, and a null or other subtype throws.
        /// </summary>
        private static V5.Models.Materials.Concrete.Reinforcement ToV5(this Models.Materials.Concrete.Reinforcement reinforcement) => reinforcement switch
        {
            Models.Materials.Concrete.CustomReinforcement v4 => v4.ToV5(),
            Models.Materials.Concrete.StandardReinforcement v4 => v4.ToV5(),
            _ => throw new Exception("Unable to convert reinforcement"),
        };

        /// <summary>
        /// For custom reinforcement, yield strength and Young's modulus are copied unchanged, and
        /// the reinforcement type is mapped.
        /// </summary>
        private static V5.Models.Materials.Concrete.CustomReinforcement ToV5(this Models.Materials.Concrete.CustomReinforcement customReinforcement)
        {
            var v5 = new V5.Models.Materials.Concrete.CustomReinforcement
            {
                Type = customReinforcement.Type.ToV5(),
                YieldStrength = customReinforcement.YieldStrength,
                YoungsModulus = customReinforcement.YoungsModulus,
            };

            return v5;
        }

        /// <summary>
        /// Hot-rolled, cold-worked and quenched map by name. Any other value throws.
        /// </summary>
        private static V5.Enums.ReinforcementType ToV5(this Enums.ReinforcementType reinforcementType) => reinforcementType switch
        {
            Enums.ReinforcementType.HotRolled => V5.Enums.ReinforcementType.HotRolled,
            Enums.ReinforcementType.ColdWorked => V5.Enums.ReinforcementType.ColdWorked,
            Enums.ReinforcementType.Quenched => V5.Enums.ReinforcementType.Quenched,
            _ => throw new Exception("Unable to convert reinforcement type"),
        };

        /// <summary>
        /// The two predefined reinforcements, Y and K, map to the V5 members of the same names. Any
        /// other instance reaches the throw.
        /// </summary>
        private static V5.Models.Materials.Concrete.StandardReinforcement ToV5(this Models.Materials.Concrete.StandardReinforcement standardReinforcement)
        {
            if (standardReinforcement == Models.Materials.Concrete.StandardReinforcement.Y) return V5.Models.Materials.Concrete.StandardReinforcement.Y;
            else if (standardReinforcement == Models.Materials.Concrete.StandardReinforcement.K) return V5.Models.Materials.Concrete.StandardReinforcement.K;

            throw new Exception("Unable to convert standard reinforcement");
        }

        /// <summary>
        /// Nullable in both signatures, so a column without stirrups converts to null instead of
        /// failing.
        /// </summary>
        private static V5.Models.Materials.Concrete.Stirrups? ToV5(this Models.Materials.Concrete.Stirrups? stirrups)
        {
            if (stirrups == null) return null;

            // Diameter and spacing are copied. Material reuses the reinforcement dispatch, so a
            // stirrup whose Material is null throws there.
            var v5 = new V5.Models.Materials.Concrete.Stirrups
            {
                Diameter = stirrups.Diameter,
                Material = stirrups.Material.ToV5(),
                Spacing = stirrups.Spacing
            };

            return v5;
        }

        #endregion

        #endregion

        #region Supports

        /// <summary>
        /// Builds a new V5 support collection in source order, converting each support
        /// independently. No supports gives an empty collection.
        /// </summary>
        private static V5.Models.Supports.SupportCollection ToV5(this Models.Supports.SupportCollection supports)
        {
            var collection = new V5.Models.Supports.SupportCollection();
            foreach (var support in supports)
            {
                collection.Add(support.ToV5());
            }
            return collection;
        }

        /// <summary>
        /// Comment and Location are copied. Each of the six conditions (rotation and deflection
        /// about both axes, elongation and torsion) is converted separately by the same
        /// SupportCondition converter.
        /// </summary>
        private static V5.Models.Supports.Support ToV5(this Models.Supports.Support support)
        {
            var v5 = new V5.Models.Supports.Support
            {
                Comment = support.Comment,
                Location = support.Location,
                WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV5(),
                StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV5(),
                StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV5(),
                WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV5(),
                ElongationSupport = support.ElongationSupport.ToV5(),
                TorsionSupport = support.TorsionSupport.ToV5(),
            };

            return v5;
        }

        /// <summary>
        /// The spring subtype is tested first because it carries a stiffness that the plain path
        /// would drop. Any other condition is reduced to the single flag below.
        /// </summary>
        private static V5.Models.Supports.SupportCondition ToV5(this Models.Supports.SupportCondition supportCondition)
        {
            if (supportCondition is Models.Supports.SpringSupportCondition v4) return v4.ToV5();

            // The flag is true only when Type is SupportConditionType.Fixed, and every other type
            // value becomes false. A null condition fails the spring test and then throws a
            // NullReferenceException when Type is read here.
            var v5 = new V5.Models.Supports.SupportCondition(supportCondition.Type == Enums.SupportConditionType.Fixed);
            return v5;
        }

        private static V5.Models.Supports.SpringSupportCondition ToV5(this Models.Supports.SpringSupportCondition springSupportCondition)
        {
            // Only the spring stiffness is passed to the V5 constructor. The V4 Type value is not
            // read for springs.
            var v5 = new V5.Models.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
            return v5;
        }

        #endregion

        #region LoadCases

        /// <summary>
        /// Builds the V5 load case collection in source order. These exact instances are later
        /// passed to the combination converters, which link their factors to them.
        /// </summary>
        private static V5.Models.Loads.LoadCaseCollection ToV5(this Models.Loads.LoadCaseCollection loadCases)
        {
            var collection = new V5.Models.Loads.LoadCaseCollection();
            foreach (var loadCase in loadCases)
            {
                collection.Add(loadCase.ToV5());
            }
            return collection;
        }

        /// <summary>
        /// Copies the name, the self-weight flag and Psi2, maps the duration, and rebuilds the
        /// three load lists. Name matters beyond display, because combinations find their V5 load
        /// case by it.
        /// </summary>
        private static V5.Models.Loads.LoadCase ToV5(this Models.Loads.LoadCase loadCase)
        {
            var loadCase5 = new V5.Models.Loads.LoadCase
            {
                Name = loadCase.Name,
                IncludeSelfWeight = loadCase.IncludeSelfWeight,
                DistributedLoads = loadCase.DistributedLoads.ToV5(),
                PointLoads = loadCase.PointLoads.ToV5(),
                NormalPointLoads = loadCase.NormalPointLoads.ToV5(),
                Duration = loadCase.Duration.ToV5(),
                Psi2 = loadCase.Psi2
            };
            return loadCase5;
        }

        /// <summary>
        /// The five load durations map by name, including LongTerms as spelled in both enums. Any
        /// other value throws.
        /// </summary>
        private static V5.Enums.LoadDuration ToV5(this Enums.LoadDuration loadDuration) => loadDuration switch
        {
            Enums.LoadDuration.Permanent => V5.Enums.LoadDuration.Permanent,
            Enums.LoadDuration.LongTerms => V5.Enums.LoadDuration.LongTerms,
            Enums.LoadDuration.MediumTerm => V5.Enums.LoadDuration.MediumTerm,
            Enums.LoadDuration.ShortTerm => V5.Enums.LoadDuration.ShortTerm,
            Enums.LoadDuration.Instantaneous => V5.Enums.LoadDuration.Instantaneous,
            _ => throw new Exception("Unable to convert load duration"),
        };


        /// <summary>
        /// Builds a new V5 point load collection in source order. An empty source gives an empty
        /// collection.
        /// </summary>
        private static V5.Models.PropertyChangedCollection<V5.Models.Loads.PointLoad> ToV5(this Models.PropertyChangedCollection<Models.Loads.PointLoad> pointLoads)
        {
            var collection = new V5.Models.PropertyChangedCollection<V5.Models.Loads.PointLoad>();

            foreach (var pointLoad in pointLoads)
            {
                collection.Add(pointLoad.ToV5());
            }

            return collection;
        }

        /// <summary>
        /// Comment, location, and the load and moment about each axis are copied unchanged.
        /// </summary>
        private static V5.Models.Loads.PointLoad ToV5(this Models.Loads.PointLoad pointLoad)
        {
            var v5 = new V5.Models.Loads.PointLoad
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                StrongAxisLoad = pointLoad.StrongAxisLoad,
                StrongAxisMoment = pointLoad.StrongAxisMoment,
                WeakAxisLoad = pointLoad.WeakAxisLoad,
                WeakAxisMoment = pointLoad.WeakAxisMoment,
            };
            return v5;
        }

        /// <summary>
        /// Builds a new V5 normal point load collection in source order, converting each element
        /// independently.
        /// </summary>
        private static V5.Models.PropertyChangedCollection<V5.Models.Loads.NormalPointLoad> ToV5(this Models.PropertyChangedCollection<Models.Loads.NormalPointLoad> normalPointLoads)
        {
            var collection = new V5.Models.PropertyChangedCollection<V5.Models.Loads.NormalPointLoad>();

            foreach (var normalPointLoad in normalPointLoads)
            {
                collection.Add(normalPointLoad.ToV5());
            }

            return collection;
        }

        /// <summary>
        /// Location, normal load, both eccentricities and the comment are copied unchanged.
        /// </summary>
        private static V5.Models.Loads.NormalPointLoad ToV5(this Models.Loads.NormalPointLoad normalPointLoad)
        {
            var v5 = new V5.Models.Loads.NormalPointLoad
            {
                Location = normalPointLoad.Location,
                NormalLoad = normalPointLoad.NormalLoad,
                StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
                WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
                Comment = normalPointLoad.Comment
            };
            return v5;
        }

        /// <summary>
        /// Builds a new V5 distributed load collection in source order, converting each element
        /// independently.
        /// </summary>
        private static V5.Models.PropertyChangedCollection<V5.Models.Loads.DistributedLoad> ToV5(this Models.PropertyChangedCollection<Models.Loads.DistributedLoad> distributedLoads)
        {
            var collection = new V5.Models.PropertyChangedCollection<V5.Models.Loads.DistributedLoad>();

            foreach (var distributedLoad in distributedLoads)
            {
                collection.Add(distributedLoad.ToV5());
            }

            return collection;
        }

        /// <summary>
        /// DistributedNormalLoad is assigned directly. The strong-axis and weak-axis loads are
        /// start/end pairs rebuilt as V5 DistributedLoadValue objects, and Location is rebuilt as a
        /// V5 DistributedLoadLocation.
        /// </summary>
        private static V5.Models.Loads.DistributedLoad ToV5(this Models.Loads.DistributedLoad distributedLoad)
        {
            var v5 = new V5.Models.Loads.DistributedLoad
            {
                Comment = distributedLoad.Comment,
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
                DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV5(),
                DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV5(),
                Location = distributedLoad.Location.ToV5()
            };
            return v5;
        }

        /// <summary>
        /// Start and End are copied unchanged. A load ramping from 2 at Start to 5 at End gives a
        /// V5 value that also holds 2 and 5.
        /// </summary>
        private static V5.Models.Loads.DistributedLoadValue ToV5(this Models.Loads.DistributedLoadValue distributedLoadValue)
        {
            var v5 = new V5.Models.Loads.DistributedLoadValue
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
            return v5;
        }

        /// <summary>
        /// Same shape as the value conversion, but applied to the load's extent. Start and End are
        /// copied unchanged into a new V5 location.
        /// </summary>
        private static V5.Models.Loads.DistributedLoadLocation ToV5(this Models.Loads.DistributedLoadLocation distributedLoadValue)
        {
            var v5 = new V5.Models.Loads.DistributedLoadLocation
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
            return v5;
        }

        #endregion

        #region LoadCombintions

        #region ULS

        /// <summary>
        /// Converts each combination in source order, handing every one the same V5 load case
        /// collection so that all of them link to shared instances.
        /// </summary>
        private static V5.Models.PropertyChangedCollection<V5.Models.LoadCombinations.LoadCombination> ToV5(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<V5.Models.Loads.LoadCase> loadCases)
        {
            var collection = new V5.Models.PropertyChangedCollection<V5.Models.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                collection.Add(loadCombination.ToV5(loadCases));
            }

            return collection;
        }

        /// <summary>
        /// The name is copied. The factor list is rebuilt against the supplied V5 load cases
        /// instead of reusing the V4 load case references.
        /// </summary>
        private static V5.Models.LoadCombinations.LoadCombination ToV5(this Models.LoadCombinations.LoadCombination loadCombination, IEnumerable<V5.Models.Loads.LoadCase> loadCases)
        {
            var loadCombination5 = new V5.Models.LoadCombinations.LoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV5(loadCases)
            };
            return loadCombination5;
        }

        /// <summary>
        /// Rebuilds each load case and factor pair in source order using the same load case
        /// collection.
        /// </summary>
        private static V5.Models.PropertyChangedCollection<V5.Models.LoadCombinations.LoadCaseAndFactor> ToV5(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<V5.Models.Loads.LoadCase> loadCases)
        {
            var collection = new V5.Models.PropertyChangedCollection<V5.Models.LoadCombinations.LoadCaseAndFactor>();

            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                collection.Add(loadCaseAndFactor.ToV5(loadCases));
            }

            return collection;
        }

        /// <summary>
        /// Relinks by name. The first V5 load case whose Name equals the name of the referenced V4
        /// case is used. Enumerable.First throws an InvalidOperationException when no case matches,
        /// and with duplicate names the earliest in collection order wins. For example, a V4 entry
        /// with factor 1.35 on case "Dead" becomes factor 1.35 pointing at the V5 "Dead" object
        /// held in the model's LoadCases.
        /// </summary>
        private static V5.Models.LoadCombinations.LoadCaseAndFactor ToV5(this Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<V5.Models.Loads.LoadCase> loadCases)
        {
            var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);

            var loadCaseAndFactor5 = new V5.Models.LoadCombinations.LoadCaseAndFactor
            {
                Factor = loadCaseAndFactor.Factor,
                LoadCase = loadCase
            };
            return loadCaseAndFactor5;
        }

        #endregion

        #region SLS

        /// <summary>
        /// Converts each serviceability combination in source order against the shared V5 load case
        /// collection.
        /// </summary>
        private static V5.Models.PropertyChangedCollection<V5.Models.LoadCombinations.SLSLoadCombination> ToV5(this Models.PropertyChangedCollection<Models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<V5.Models.Loads.LoadCase> loadCases)
        {
            var collection = new V5.Models.PropertyChangedCollection<V5.Models.LoadCombinations.SLSLoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                collection.Add(loadCombination.ToV5(loadCases));
            }

            return collection;
        }

        /// <summary>
        /// The name and factors are handled as in the plain combination converter. The deflection,
        /// crack width and relative stress check switches, their limits, the final deflection flag
        /// and Psi2 are copied unchanged.
        /// </summary>
        private static V5.Models.LoadCombinations.SLSLoadCombination ToV5(this Models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<V5.Models.Loads.LoadCase> loadCases)
        {
            var loadCombination5 = new V5.Models.LoadCombinations.SLSLoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV5(loadCases),
                DeflectionCheck = loadCombination.DeflectionCheck,
                DeflectionLimit = loadCombination.DeflectionLimit,
                FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
                CrackWidthCheck = loadCombination.CrackWidthCheck,
                CrackWidthLimit = loadCombination.CrackWidthLimit,
                Psi2 = loadCombination.Psi2,
                RelativeStressCheck = loadCombination.RelativeStressCheck,
                RelativeStressLimit = loadCombination.RelativeStressLimit
            };

            return loadCombination5;
        }

        #endregion

        #endregion
    }
}
