/*
 * Converts a V5 column design model into a new V6 model through a family of private ToV6 extension
 * overloads, reached only through the internal DaldaVoModel entry point. The entry point converts
 * load cases first and passes that V6 collection to every combination converter. As a result, each
 * converted load case factor points at the same V6 LoadCase object held in the new model's
 * LoadCases, matched by name. Settings, column properties and supports are copied field by field,
 * with enums and closed sets of standard materials mapped case by case. Any value without a
 * mapping throws a plain Exception, so one unknown value aborts the whole conversion instead of
 * producing a partial model.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Loads;
using V5AggregateType = DaldaVo.DataModels.DeprecatedDataModels.V5.Enums.ConcreteAggregate;
using V5CementClass = DaldaVo.DataModels.DeprecatedDataModels.V5.Enums.CementClass;
using V6Enums = DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using V6AggregateType = DaldaVo.DataModels.DeprecatedDataModels.V6.Enums.ConcreteAggregate;
using V6CementClass = DaldaVo.DataModels.DeprecatedDataModels.V6.Enums.CementClass;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Extensions
{
    // Declared inside the namespace so V6 names this alias, not the sibling V6 namespace.
    using V6 = DaldaVo.DataModels.DeprecatedDataModels.V6.Models;
    /// <summary>
    /// Every overload is named ToV6, and the compiler picks one from the static type of the
    /// receiver. For that reason the polymorphic inputs (column properties, steel and timber
    /// grades, concrete strength class, reinforcement, support condition) need their own run-time
    /// dispatch with a switch or an is test.
    /// </summary>
    internal
        static class DaldaVoModelExtensions
    {
        /// <summary>
        /// The only entry point outside this class; it reads the V5 model and returns a newly built
        /// V6 model. A null model throws NullReferenceException at the first member access.
        /// </summary>
        internal static V6.DaldaVoModel ToV6(
            this DaldaVoModel model)
        {
            // Load cases must be converted before any combination. The three combination
            // collections look up each factor's load case by name in lcc, so the V6 combinations
            // reference the very LoadCase instances stored in LoadCases rather than separate
            // copies. Reordering this so combinations come first would leave nothing to look up.
            var lcc = model.LoadCases.ToV6();
            // ULS and fire combinations go through the same LoadCombination overload. SLS
            // combinations use their own overload because their element type carries extra check
            // and limit fields.
            return new V6.DaldaVoModel
            {
                DesignSettings = model.DesignSettings.ToV6(),
                DocumentationSettings = model.DocumentationSettings.ToV6(),
                BucklingSettings = model.BucklingSettings.ToV6(),
                FireSettings = model.FireSettings.ToV6(),
                ColumnProperties = model.ColumnProperties.ToV6(),
                Supports = model.Supports.ToV6(),
                LoadCases = lcc,
                ULSLoadCombinations = model.ULSLoadCombinations.ToV6(lcc),
                FireLoadCombinations = model.FireLoadCombinations.ToV6(lcc),
                SLSLoadCombinations = model.SLSLoadCombinations.ToV6(lcc),
            };
        }


        #region DesignSettings

        /// <summary>
        /// The design code goes into the V6 constructor, while the steel, timber and concrete
        /// partial factors, CotTheta and RelativeHumidity are copied unchanged through the
        /// initializer. ServiceClass is the only other remapped value. An unknown design code
        /// throws before the V6 object is built.
        /// </summary>
        private static V6.Settings.DesignSettings ToV6(this Models.Settings.DesignSettings designSettings)
        {
            return new V6.Settings.DesignSettings(designSettings.DesignCode.ToV6())
            {
                SteelGammaM0 = designSettings.SteelGammaM0,
                SteelGammaM1 = designSettings.SteelGammaM1,
                SteelGammaMFi = designSettings.SteelGammaMFi,
                TimberGammaMFi = designSettings.TimberGammaMFi,
                TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
                TimberGammaMSolid = designSettings.TimberGammaMSolid,
                ServiceClass = designSettings.ServiceClass.ToV6(),
                ConcreteGammaC = designSettings.ConcreteGammaC,
                ConcreteGammaCE = designSettings.ConcreteGammaCE,
                ConcreteGammaCEFi = designSettings.ConcreteGammaCEFi,
                ConcreteGammaCFi = designSettings.ConcreteGammaCFi,
                ConcreteGammaS = designSettings.ConcreteGammaS,
                ConcreteGammaSFi = designSettings.ConcreteGammaSFi,
                CotTheta = designSettings.CotTheta,
                RelativeHumidity = designSettings.RelativeHumidity,
            };
        }

        /// <summary>
        /// Maps each of the three known codes by equality. Any other value, including an undefined
        /// numeric enum value, throws. A new V5 design code needs its own branch here, or every
        /// model using it stops converting.
        /// </summary>
        private static V6Enums.DesignCode ToV6(this Enums.DesignCode designCode)
        {
            if (designCode == Enums.DesignCode.Eurocode) return V6Enums.DesignCode.Eurocode;
            else if (designCode == Enums.DesignCode.EurocodeDKNA) return V6Enums.DesignCode.EurocodeDKNA;
            else if (designCode == Enums.DesignCode.EurocodeSSNA) return V6Enums.DesignCode.EurocodeSSNA;
            else throw new Exception("Unable to convert design code");
        }

        /// <summary>
        /// The discard arm also catches numeric values that name no defined member, so casting
        /// garbage into the enum ends in this Exception rather than a wrong class.
        /// </summary>
        private static V6Enums.ServiceClass ToV6(this Enums.ServiceClass serviceClass) => serviceClass switch
        {
            Enums.ServiceClass.ServiceClass1 => V6Enums.ServiceClass.ServiceClass1,
            Enums.ServiceClass.ServiceClass2 => V6Enums.ServiceClass.ServiceClass2,
            Enums.ServiceClass.ServiceClass3 => V6Enums.ServiceClass.ServiceClass3,
            _ => throw new Exception("Unable to convert service class"),
        };

        #endregion


        #region DocumentationSettings

        /// <summary>
        /// Text, flag and header fields are assigned as they stand, and HeaderImage ends up holding
        /// whatever the V5 property holds. Only DataPoints is rebuilt element by element.
        /// </summary>
        private static V6.Settings.DocumentationSettings ToV6(this Models.Settings.DocumentationSettings documentationSettings)
        {
            return new V6.Settings.DocumentationSettings()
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
                DataPoints = documentationSettings.DataPoints.ToV6(),
            };
        }

        /// <summary>
        /// Builds a new V6 collection in source order. An empty source yields an empty collection,
        /// and a null element throws inside the per-element overload when its Location is read.
        /// </summary>
        private static V6.PropertyChangedCollection<V6.Settings.DataPoint> ToV6(
            this PropertyChangedCollection<Models.Settings.DataPoint> dataPoints)
        {
            // A separate V6 collection is built here; the source collection is only read, never
            // handed over to the V6 settings.
            V6.PropertyChangedCollection<V6.Settings.DataPoint> dataPoints6 = new();
            foreach (var dataPoint in dataPoints)
            {
                dataPoints6.Add(dataPoint.ToV6());
            }
            return dataPoints6;
        }

        /// <summary>
        /// Location is the only data carried across, and it is passed through the V6 constructor
        /// rather than set afterwards.
        /// </summary>
        private static V6.Settings.DataPoint ToV6(this Models.Settings.DataPoint dataPoint)
        {
            return new V6.Settings.DataPoint(dataPoint.Location);
        }

        #endregion


        #region BucklingSettings

        /// <summary>
        /// StrongAxisRestrained and TwistRestrained are copied as values. The weak axis uses the
        /// WeakAxisRestraint enum instead, so its restraint and both load attack points go through
        /// mappings that throw on unknown values.
        /// </summary>
        private static V6.Settings.BucklingSettings ToV6(this Models.Settings.BucklingSettings bucklingSettings)
        {
            return new V6.Settings.BucklingSettings()
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                TwistRestrained = bucklingSettings.TwistRestrained,
                StrongAxisLoadAttackPoint = bucklingSettings.StrongAxisLoadAttackPoint.ToV6(),
                WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV6(),
                WeakAxisLoadAttackPoint = bucklingSettings.WeakAxisLoadAttackPoint.ToV6()
            };
        }

        /// <summary>
        /// Four restraint states map by name. Any other value throws, which stops the whole model
        /// from converting.
        /// </summary>
        private static V6Enums.WeakAxisRestraint ToV6(this Enums.WeakAxisRestraint weakAxisRestraint) => weakAxisRestraint switch
        {
            Enums.WeakAxisRestraint.Free => V6Enums.WeakAxisRestraint.Free,
            Enums.WeakAxisRestraint.Restraint => V6Enums.WeakAxisRestraint.Restraint,
            Enums.WeakAxisRestraint.TopRestraint => V6Enums.WeakAxisRestraint.TopRestraint,
            Enums.WeakAxisRestraint.BottomRestraint => V6Enums.WeakAxisRestraint.BottomRestraint,
            _ => throw new Exception("Unable to convert weak axis restrant"),
        };

        /// <summary>
        /// Shared by the strong-axis and weak-axis attack points, so a new V5 attack point must be
        /// added here for both axes at once.
        /// </summary>
        private static V6Enums.LoadAttackPoint ToV6(this Enums.LoadAttackPoint loadAttackPoint) => loadAttackPoint switch
        {
            Enums.LoadAttackPoint.Top => V6Enums.LoadAttackPoint.Top,
            Enums.LoadAttackPoint.Middle => V6Enums.LoadAttackPoint.Middle,
            Enums.LoadAttackPoint.Bottom => V6Enums.LoadAttackPoint.Bottom,
            _ => throw new Exception("Unable to convert load attack point"),
        };

        #endregion


        #region FireSettings

        /// <summary>
        /// The exposure flags, FireTime and SteelFireTemperature are copied unchanged. Both time
        /// and temperature are copied whichever calculation method is selected, so the V6 object
        /// keeps the unused value as well.
        /// </summary>
        private static V6.Settings.FireSettings ToV6(this Models.Settings.FireSettings fireSettings)
        {
            return new V6.Settings.FireSettings()
            {
                BottomFireExposed = fireSettings.BottomFireExposed,
                FireTime = fireSettings.FireTime,
                LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                RightSideFireExposed = fireSettings.RightSideFireExposed,
                SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV6(),
                SteelFireTemperature = fireSettings.SteelFireTemperature,
                TopFireExposed = fireSettings.TopFireExposed,
            };
        }

        /// <summary>
        /// Two methods map by name, by fire time or by fire temperature. Anything else throws.
        /// </summary>
        private static V6Enums.SteelFireCalculationMethod ToV6(this Enums.SteelFireCalculationMethod steelFireCalculationMethod) =>
            steelFireCalculationMethod switch
            {
                Enums.SteelFireCalculationMethod.FireTime => V6Enums.SteelFireCalculationMethod.FireTime,
                Enums.SteelFireCalculationMethod.FireTemperature => V6Enums.SteelFireCalculationMethod.FireTemperature,
                _ => throw new Exception("Unable to convert steel fire calculation"),
            };

        #endregion


        #region ColumnProperties

        /// <summary>
        /// Dispatches on the run-time type, and the first matching arm wins. A null properties
        /// object matches no type pattern and reaches the discard arm, so it throws this Exception
        /// rather than NullReferenceException.
        /// </summary>
        private static V6.ColumnProperties.ColumnProperties ToV6(this Models.ColumnProperties.ColumnProperties columnProperties) => columnProperties switch
        {
            Models.ColumnProperties.SteelColumnProperties x => x.ToV6(),
            Models.ColumnProperties.TimberColumnProperties x => x.ToV6(),
            Models.ColumnProperties.ConcreteColumnProperties x => x.ToV6(),
            _ => throw new Exception("Unable to convert beam properties"),
        };

        /// <summary>
        /// SectionName is copied as text, and the steel grade goes through its own polymorphic
        /// overload.
        /// </summary>
        private static V6.ColumnProperties.SteelColumnProperties ToV6(
            this Models.ColumnProperties.SteelColumnProperties steelColumnProperties)
        {
            return new V6.ColumnProperties.SteelColumnProperties()
            {
                SectionName = steelColumnProperties.SectionName,
                SteelGrade = steelColumnProperties.SteelGrade.ToV6(),
            };
        }

        /// <summary>
        /// Custom grades carry their own numbers while standard grades are fixed instances looked
        /// up below, so each arm builds its result differently. A null grade falls to the discard
        /// arm and throws.
        /// </summary>
        private static V6.Materials.Steel.SteelGrade ToV6(this Models.Materials.Steel.SteelGrade steelGrade) => steelGrade switch
        {
            Models.Materials.Steel.CustomSteelGrade x => x.ToV6(),
            Models.Materials.Steel.StandardSteelGrade x => x.ToV6(),
            _ => throw new Exception("Unable to convert steel grade"),
        };

        /// <summary>
        /// Copies yield stress and Young's modulus into a new V6 custom grade; no value is checked
        /// or converted.
        /// </summary>
        private static V6.Materials.Steel.CustomSteelGrade ToV6(
            this Models.Materials.Steel.CustomSteelGrade customSteelGrade)
        {
            return new V6.Materials.Steel.CustomSteelGrade()
            {
                YieldStress = customSteelGrade.YieldStress,
                YoungsModulus = customSteelGrade.YoungsModulus,
            };
        }

        /// <summary>
        /// Compares the input with == against each of the six V5 standard instances and returns the
        /// V6 instance of the same name. Whether == compares references or values depends on the V5
        /// type. A standard grade that equals none of the six throws.
        /// </summary>
        private static V6.Materials.Steel.StandardSteelGrade ToV6(
            this Models.Materials.Steel.StandardSteelGrade standardSteelGrade)
        {
            if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S235) return V6.Materials.Steel.StandardSteelGrade.S235;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S275) return V6.Materials.Steel.StandardSteelGrade.S275;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S355) return V6.Materials.Steel.StandardSteelGrade.S355;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S420) return V6.Materials.Steel.StandardSteelGrade.S420;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S450) return V6.Materials.Steel.StandardSteelGrade.S450;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S460) return V6.Materials.Steel.StandardSteelGrade.S460;
            else throw new Exception("Unable to convert standard steel grade");
        }


        /// <summary>
        /// SectionName is copied as text, and the timber grade goes through its polymorphic
        /// overload.
        /// </summary>
        private static V6.ColumnProperties.TimberColumnProperties ToV6(
            this Models.ColumnProperties.TimberColumnProperties timberColumnProperties)
        {
            return new V6.ColumnProperties.TimberColumnProperties()
            {
                SectionName = timberColumnProperties.SectionName,
                TimberGrade = timberColumnProperties.TimberGrade.ToV6(),
            };
        }

        /// <summary>
        /// Same split as for steel: custom grades are copied field by field, standard ones are
        /// matched to fixed V6 instances, and null throws.
        /// </summary>
        private static V6.Materials.Timber.TimberGrade ToV6(this Models.Materials.Timber.TimberGrade timberGrade) => timberGrade switch
        {
            Models.Materials.Timber.CustomTimberGrade x => x.ToV6(),
            Models.Materials.Timber.StandardTimberGrade x => x.ToV6(),
            _ => throw new Exception("Unable to convert timber grade"),
        };

        /// <summary>
        /// Copies every density, strength and modulus value one to one into a new custom grade.
        /// Only Type is remapped, and an unknown type throws.
        /// </summary>
        private static V6.Materials.Timber.CustomTimberGrade ToV6(
            this Models.Materials.Timber.CustomTimberGrade customTimberGrade) => new()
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
                Type = customTimberGrade.Type.ToV6(),
                YoungsModulus = customTimberGrade.YoungsModulus
            };

        /// <summary>
        /// Only SolidTimber and Glulam exist in this mapping; any other value throws.
        /// </summary>
        private static V6Enums.TimberType ToV6(this Enums.TimberType timberType) => timberType switch
        {
            Enums.TimberType.SolidTimber => V6Enums.TimberType.SolidTimber,
            Enums.TimberType.Glulam => V6Enums.TimberType.Glulam,
            _ => throw new Exception("Unable to convert timber type"),
        };

        /// <summary>
        /// Ten standard grades are listed, four solid C classes and six glulam GL classes. They are
        /// compared with == as for steel, and any grade outside the list throws.
        /// </summary>
        private static V6.Materials.Timber.StandardTimberGrade ToV6(
            this Models.Materials.Timber.StandardTimberGrade standardTimberGrade)
        {
            if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C14) return V6.Materials.Timber.StandardTimberGrade.C14;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C18) return V6.Materials.Timber.StandardTimberGrade.C18;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C24) return V6.Materials.Timber.StandardTimberGrade.C24;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C30) return V6.Materials.Timber.StandardTimberGrade.C30;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL24c) return V6.Materials.Timber.StandardTimberGrade.GL24c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL24h) return V6.Materials.Timber.StandardTimberGrade.GL24h;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL28c) return V6.Materials.Timber.StandardTimberGrade.GL28c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL28h) return V6.Materials.Timber.StandardTimberGrade.GL28h;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL30c) return V6.Materials.Timber.StandardTimberGrade.GL30c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL30h) return V6.Materials.Timber.StandardTimberGrade.GL30h;
            else throw new Exception("Unable to convert standard timber grade");
        }


        /// <summary>
        /// The V5 concrete column is always converted into a RectangularConcreteColumnProperties,
        /// returned as the base type. Width, depth, cover, bar diameters and bar counts are copied
        /// as values. Strength class, longitudinal reinforcement and stirrups each go through their
        /// own overloads.
        /// </summary>
        private static V6.ColumnProperties.ConcreteColumnProperties ToV6(
            this Models.ColumnProperties.ConcreteColumnProperties concreteColumnProperties)
        {
            return new V6.ColumnProperties.RectangularConcreteColumnProperties()
            {
                Depth = concreteColumnProperties.Depth,
                CornerRebarDiameter = concreteColumnProperties.CornerRebarDiameter,
                SideRebarDiameter = concreteColumnProperties.SideRebarDiameter,
                TopAndBottomRebarDiameter = concreteColumnProperties.TopAndBottomRebarDiameter,
                ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV6(),
                Cover = concreteColumnProperties.Cover,
                LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV6(),
                NumberOfSideRebars = concreteColumnProperties.NumberOfSideRebars,
                NumberOfTopAndBottomRebars = concreteColumnProperties.NumberOfTopAndBottomRebars,
                Stirrups = concreteColumnProperties.Stirrups.ToV6(),
                Width = concreteColumnProperties.Width
            };
        }

        /// <summary>
        /// Dispatches custom and standard strength classes to separate overloads; a null class or
        /// any other subtype throws.
        /// </summary>
        private static V6.Materials.Concrete.ConcreteStrengthClass ToV6(
            this Models.Materials.Concrete.ConcreteStrengthClass concreteStrengthClass) => concreteStrengthClass switch
            {
                Models.Materials.Concrete.CustomConcreteStrengthClass x => x.ToV6(),
                Models.Materials.Concrete.StandardConcreteStrengthClass x => x.ToV6(),
                _ => throw new Exception("Unable to convert concrete strength class")
            };

        /// <summary>
        /// AggregateSize and CompressiveStrength are copied. Aggregate type and cement class are
        /// mapped through the V5 and V6 alias enums declared at the top of the file.
        /// </summary>
        private static V6.Materials.Concrete.CustomConcreteStrengthClass ToV6(
            this Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass) => new()
            {
                AggregateSize = customConcreteStrengthClass.AggregateSize,
                AggregateType = customConcreteStrengthClass.AggregateType.ToV6(),
                CementClass = customConcreteStrengthClass.CementClass.ToV6(),
                CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
            };

        /// <summary>
        /// Three cement classes (S, N, R) map by name; any other value throws.
        /// </summary>
        private static V6Enums.CementClass ToV6(this V5CementClass cementClass) => cementClass switch
        {
            V5CementClass.ClassS => V6CementClass.ClassS,
            V5CementClass.ClassN => V6CementClass.ClassN,
            V5CementClass.ClassR => V6CementClass.ClassR,
            _ => throw new Exception("Unable to convert cement class"),
        };

        /// <summary>
        /// Only siliceous and calcareous aggregates map; any other value throws.
        /// </summary>
        private static V6Enums.ConcreteAggregate ToV6(this V5AggregateType concreteAggregate) => concreteAggregate switch
        {
            V5AggregateType.Siliceous => V6AggregateType.Siliceous,
            V5AggregateType.Calcareous => V6AggregateType.Calcareous,
            _ => throw new Exception("Unable to convert concrete aggregate"),
        };


        /// <summary>
        /// Matches on the Name text rather than object identity, and rebuilds the V6 class from
        /// that name. The comparison is an exact, case-sensitive string match, so "c30" or "C30/37"
        /// throws.
        /// </summary>
        private static V6.Materials.Concrete.StandardConcreteStrengthClass ToV6(
            this Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass)
        {
            // Every branch that does not throw assigns this variable, which is why it can be used
            // after the chain.
            V6.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass6;

            // For example, a V5 class named "C35" reaches the sixth test and becomes new("C35").
            // Names that are not listed, such as "C65" or "C75", fall through to the throw.
            if (standardConcreteStrengthClass.Name == "C12") standardConcreteStrengthClass6 = new("C12");
            else if (standardConcreteStrengthClass.Name == "C16") standardConcreteStrengthClass6 = new("C16");
            else if (standardConcreteStrengthClass.Name == "C20") standardConcreteStrengthClass6 = new("C20");
            else if (standardConcreteStrengthClass.Name == "C25") standardConcreteStrengthClass6 = new("C25");
            else if (standardConcreteStrengthClass.Name == "C30") standardConcreteStrengthClass6 = new("C30");
            else if (standardConcreteStrengthClass.Name == "C35") standardConcreteStrengthClass6 = new("C35");
            else if (standardConcreteStrengthClass.Name == "C40") standardConcreteStrengthClass6 = new("C40");
            else if (standardConcreteStrengthClass.Name == "C45") standardConcreteStrengthClass6 = new("C45");
            else if (standardConcreteStrengthClass.Name == "C50") standardConcreteStrengthClass6 = new("C50");
            else if (standardConcreteStrengthClass.Name == "C55") standardConcreteStrengthClass6 = new("C55");
            else if (standardConcreteStrengthClass.Name == "C60") standardConcreteStrengthClass6 = new("C60");
            else if (standardConcreteStrengthClass.Name == "C70") standardConcreteStrengthClass6 = new("C70");
            else if (standardConcreteStrengthClass.Name == "C80") standardConcreteStrengthClass6 = new("C80");
            else if (standardConcreteStrengthClass.Name == "C90") standardConcreteStrengthClass6 = new("C90");
            else throw new Exception("Unable to convert standard concrete strength class");

            // Set after construction so the result always carries the V5 aggregate size, whatever
            // the V6 constructor assigned from the name. No other V5 property is copied onto the
            // standard class.
            standardConcreteStrengthClass6.AggregateSize = standardConcreteStrengthClass.AggregateSize;

            return standardConcreteStrengthClass6;
        }

        /// <summary>
        /// Custom and standard reinforcement take separate overloads; a null reinforcement falls to
        /// the discard arm and throws.
        /// </summary>
        private static V6.Materials.Concrete.Reinforcement ToV6(this Models.Materials.Concrete.Reinforcement reinforcement)
            => reinforcement switch
            {
                Models.Materials.Concrete.CustomReinforcement x => x.ToV6(),
                Models.Materials.Concrete.StandardReinforcement x => x.ToV6(),
                _ => throw new Exception("Unable to convert reinforcement"),
            };

        /// <summary>
        /// Yield strength and Young's modulus are copied; only the reinforcement type is remapped.
        /// </summary>
        private static V6.Materials.Concrete.CustomReinforcement ToV6(
            this Models.Materials.Concrete.CustomReinforcement customReinforcement) => new()
            {
                Type = customReinforcement.Type.ToV6(),
                YieldStrength = customReinforcement.YieldStrength,
                YoungsModulus = customReinforcement.YoungsModulus
            };

        /// <summary>
        /// Hot rolled, cold worked and quenched map by name; anything else throws.
        /// </summary>
        private static V6Enums.ReinforcementType ToV6(this Enums.ReinforcementType reinforcementType) =>
            reinforcementType switch
            {
                Enums.ReinforcementType.HotRolled => V6Enums.ReinforcementType.HotRolled,
                Enums.ReinforcementType.ColdWorked => V6Enums.ReinforcementType.ColdWorked,
                Enums.ReinforcementType.Quenched => V6Enums.ReinforcementType.Quenched,
                _ => throw new Exception("Unable to convert reinforcement type"),
            };

        /// <summary>
        /// Only the Y and K standard instances are recognised, compared with ==. Any other standard
        /// reinforcement throws.
        /// </summary>
        private static V6.Materials.Concrete.StandardReinforcement ToV6(
            this Models.Materials.Concrete.StandardReinforcement standardReinforcement)
        {
            if (standardReinforcement == Models.Materials.Concrete.StandardReinforcement.Y) return V6.Materials.Concrete.StandardReinforcement.Y;
            else if (standardReinforcement == Models.Materials.Concrete.StandardReinforcement.K) return V6.Materials.Concrete.StandardReinforcement.K;
            else throw new Exception("Unable to convert standard reinforcement");
        }

        /// <summary>
        /// Stirrups are optional. This is the only converter in the class that maps null to null
        /// instead of throwing. For non-null stirrups, Material goes through the overload for its
        /// own type, and diameter and spacing are copied.
        /// </summary>
        private static V6.Materials.Concrete.Stirrups? ToV6(this Models.Materials.Concrete.Stirrups? stirrups)
        {
            if (stirrups == null) return null;

            return new V6.Materials.Concrete.Stirrups()
            {
                Diameter = stirrups.Diameter,
                Material = stirrups.Material.ToV6(),
                Spacing = stirrups.Spacing
            };
        }
        #endregion


        #region Supports
        /// <summary>
        /// Rebuilds supports in source order; an empty collection gives an empty V6 collection.
        /// </summary>
        private static V6.Supports.SupportCollection ToV6(this Models.Supports.SupportCollection supports)
        {
            V6.Supports.SupportCollection supports6 = new();
            foreach (var support in supports)
            {
                supports6.Add(support.ToV6());
            }
            return supports6;
        }

        /// <summary>
        /// Comment and Location are copied. Each of the six degrees of freedom is converted on its
        /// own through the SupportCondition overload, so one unknown condition fails the whole
        /// support.
        /// </summary>
        private static V6.Supports.Support ToV6(this Models.Supports.Support support)
        {
            return new V6.Supports.Support()
            {
                Comment = support.Comment,
                Location = support.Location,

                WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV6(),
                StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV6(),
                StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV6(),
                WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV6(),
                ElongationSupport = support.ElongationSupport.ToV6(),
                TorsionSupport = support.TorsionSupport.ToV6()
            };
        }

        /// <summary>
        /// A spring condition keeps only its stiffness. Any other condition collapses to a boolean
        /// that is true only when Type is Fixed, so every condition that is neither fixed nor a
        /// spring becomes false in V6. A null condition fails the is test and then throws
        /// NullReferenceException when Type is read.
        /// </summary>
        private static V6.Supports.SupportCondition ToV6(this Models.Supports.SupportCondition supportCondition) =>
            supportCondition is Models.Supports.SpringSupportCondition x ? x.ToV6() : new V6.Supports.SupportCondition(supportCondition.Type == Enums.SupportConditionType.Fixed);

        /// <summary>
        /// The spring's Type is not consulted; only SpringStiffness reaches the V6 constructor.
        /// </summary>
        private static V6.Supports.SpringSupportCondition ToV6(this Models.Supports.SpringSupportCondition springSupportCondition) =>
            new(springSupportCondition.SpringStiffness);

        #endregion


        #region LoadCases

        /// <summary>
        /// Keeps source order. The objects added here are the ones the combination converters later
        /// search by name, so they must be the same instances placed in the model.
        /// </summary>
        private static V6.Loads.LoadCaseCollection ToV6(this LoadCaseCollection loadCases)
        {
            V6.Loads.LoadCaseCollection loadCases6 = new();
            foreach (var loadCase in loadCases)
            {
                loadCases6.Add(loadCase.ToV6());
            }
            return loadCases6;
        }

        /// <summary>
        /// Name must come through unchanged, because combinations find their load cases by it.
        /// Point, normal point and distributed loads are rebuilt list by list, while
        /// IncludeSelfWeight and Psi2 are copied as values.
        /// </summary>
        private static V6.Loads.LoadCase ToV6(this Models.Loads.LoadCase loadCase)
        {
            return new V6.Loads.LoadCase()
            {
                Name = loadCase.Name,
                IncludeSelfWeight = loadCase.IncludeSelfWeight,
                DistributedLoads = loadCase.DistributedLoads.ToV6(),
                PointLoads = loadCase.PointLoads.ToV6(),
                NormalPointLoads = loadCase.NormalPointLoads.ToV6(),
                Duration = loadCase.Duration.ToV6(),
                Psi2 = loadCase.Psi2
            };
        }

        /// <summary>
        /// Five duration classes map by name, from permanent to instantaneous; any other value
        /// throws.
        /// </summary>
        private static V6Enums.LoadDuration ToV6(this Enums.LoadDuration loadDuration) =>
            loadDuration switch
            {
                Enums.LoadDuration.Permanent => V6Enums.LoadDuration.Permanent,
                Enums.LoadDuration.LongTerms => V6Enums.LoadDuration.LongTerms,
                Enums.LoadDuration.MediumTerm => V6Enums.LoadDuration.MediumTerm,
                Enums.LoadDuration.ShortTerm => V6Enums.LoadDuration.ShortTerm,
                Enums.LoadDuration.Instantaneous => V6Enums.LoadDuration.Instantaneous,
                _ => throw new Exception("Unable to convert load duration"),
            };

        /// <summary>
        /// Rebuilds point loads in source order; an empty list stays empty.
        /// </summary>
        private static V6.PropertyChangedCollection<V6.Loads.PointLoad> ToV6(
            this PropertyChangedCollection<PointLoad> pointLoads)
        {
            V6.PropertyChangedCollection<V6.Loads.PointLoad> pointLoads6 = new();
            foreach (var pointLoad in pointLoads)
            {
                pointLoads6.Add(pointLoad.ToV6());
            }
            return pointLoads6;
        }

        /// <summary>
        /// Copies location, both axis loads, both axis moments and the comment without conversion.
        /// </summary>
        private static V6.Loads.PointLoad ToV6(
            this Models.Loads.PointLoad pointLoad) => new()
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                StrongAxisLoad = pointLoad.StrongAxisLoad,
                StrongAxisMoment = pointLoad.StrongAxisMoment,
                WeakAxisLoad = pointLoad.WeakAxisLoad,
                WeakAxisMoment = pointLoad.WeakAxisMoment
            };

        /// <summary>
        /// Same order-preserving rebuild for loads acting along the column axis.
        /// </summary>
        private static V6.PropertyChangedCollection<V6.Loads.NormalPointLoad> ToV6(
            this PropertyChangedCollection<NormalPointLoad> normalPointLoads)
        {
            V6.PropertyChangedCollection<V6.Loads.NormalPointLoad> normalPointLoads6 = new();
            foreach (var normalPointLoad in normalPointLoads)
            {
                normalPointLoads6.Add(normalPointLoad.ToV6());
            }
            return normalPointLoads6;
        }

        /// <summary>
        /// Copies the normal load, its two eccentricities, location and comment as values.
        /// </summary>
        private static V6.Loads.NormalPointLoad ToV6(
            this Models.Loads.NormalPointLoad normalPointLoad) => new()
            {
                Location = normalPointLoad.Location,
                NormalLoad = normalPointLoad.NormalLoad,
                StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
                WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
                Comment = normalPointLoad.Comment
            };

        /// <summary>
        /// Rebuilds distributed loads in source order.
        /// </summary>
        private static V6.PropertyChangedCollection<V6.Loads.DistributedLoad> ToV6(
            this PropertyChangedCollection<DistributedLoad> distributedLoads)
        {
            V6.PropertyChangedCollection<V6.Loads.DistributedLoad> distributedLoads6 = new();
            foreach (var distributedLoad in distributedLoads)
            {
                distributedLoads6.Add(distributedLoad.ToV6());
            }
            return distributedLoads6;
        }

        /// <summary>
        /// DistributedNormalLoad is assigned directly. The strong-axis load, weak-axis load and
        /// location are rebuilt through the value and location overloads below.
        /// </summary>
        private static V6.Loads.DistributedLoad ToV6(this Models.Loads.DistributedLoad distributedLoad) => new()
        {
            Comment = distributedLoad.Comment,
            DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
            DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV6(),
            DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV6(),
            Location = distributedLoad.Location.ToV6()
        };

        /// <summary>
        /// Copies the start and end values into a new V6 load value.
        /// </summary>
        private static V6.Loads.DistributedLoadValue ToV6(this Models.Loads.DistributedLoadValue distributedLoadValue) => new()
        {
            End = distributedLoadValue.End,
            Start = distributedLoadValue.Start
        };

        /// <summary>
        /// Copies the start and end positions into a new V6 location.
        /// </summary>
        private static V6.Loads.DistributedLoadLocation ToV6(this Models.Loads.DistributedLoadLocation distributedLoadValue) => new()
        {
            End = distributedLoadValue.End,
            Start = distributedLoadValue.Start
        };
        #endregion


        #region LoadCombinations
        /// <summary>
        /// Used for both ULS and fire combinations. loadCases must be the already converted V6 load
        /// cases, and it is passed down unchanged to every factor.
        /// </summary>
        private static V6.PropertyChangedCollection<V6.LoadCombinations.LoadCombination> ToV6(
            this PropertyChangedCollection<Models.LoadCombinations.LoadCombination> loadCombinations,
            IEnumerable<V6.Loads.LoadCase> loadCases)
        {
            V6.PropertyChangedCollection<V6.LoadCombinations.LoadCombination> loadCombinations6 = new();
            foreach (var loadCombination in loadCombinations)
            {
                loadCombinations6.Add(loadCombination.ToV6(loadCases));
            }
            return loadCombinations6;
        }

        /// <summary>
        /// Name and imperfection are copied, and each factor is bound again to a V6 load case.
        /// </summary>
        private static V6.LoadCombinations.LoadCombination ToV6(
            this Models.LoadCombinations.LoadCombination loadCombination,
            IEnumerable<V6.Loads.LoadCase> loadCases) => new()
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV6(loadCases),
                Imperfection = loadCombination.Imperfection.ToV6(),
            };

        /// <summary>
        /// The imperfection is none, strong axis or weak axis. This mapping is shared by the ULS,
        /// fire and SLS combinations, and any other value throws.
        /// </summary>
        private static V6Enums.ImperfectionType ToV6(this Enums.ImperfectionType imperfectionType) => imperfectionType switch
        {
            Enums.ImperfectionType.None => V6Enums.ImperfectionType.None,
            Enums.ImperfectionType.StrongAxis => V6Enums.ImperfectionType.StrongAxis,
            Enums.ImperfectionType.WeakAxis => V6Enums.ImperfectionType.WeakAxis,
            _ => throw new Exception("Unable to convert imperfection type"),
        };

        /// <summary>
        /// Rebuilds factors in source order, passing the same V6 load case list to each.
        /// </summary>
        private static V6.PropertyChangedCollection<V6.LoadCombinations.LoadCaseAndFactor> ToV6(
            this PropertyChangedCollection<Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors,
            IEnumerable<V6.Loads.LoadCase> loadCases)
        {
            V6.PropertyChangedCollection<V6.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors6 = new();
            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                loadCaseAndFactors6.Add(loadCaseAndFactor.ToV6(loadCases));
            }
            return loadCaseAndFactors6;
        }

        /// <summary>
        /// Resolves the V6 load case by name. For example, a factor of 1.35 on V5 load case "Dead"
        /// becomes a factor of 1.35 pointing at the V6 object named "Dead" from the converted list,
        /// the same object held in the model's LoadCases.
        /// </summary>
        private static V6.LoadCombinations.LoadCaseAndFactor ToV6(
            this Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor,
            IEnumerable<V6.Loads.LoadCase> loadCases)
        {
            // First throws InvalidOperationException when no converted load case has this exact,
            // case-sensitive name. If two load cases share a name, every factor binds to the
            // earlier one in list order.
            var lc = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
            return new V6.LoadCombinations.LoadCaseAndFactor()
            {
                Factor = loadCaseAndFactor.Factor,
                LoadCase = lc
            };
        }

        /// <summary>
        /// Needed as its own overload because SLSLoadCombination is a separate element type;
        /// otherwise it is the same order-preserving loop.
        /// </summary>
        private static V6.PropertyChangedCollection<V6.LoadCombinations.SLSLoadCombination> ToV6(
            this PropertyChangedCollection<Models.LoadCombinations.SLSLoadCombination> loadCombinations,
            IEnumerable<V6.Loads.LoadCase> loadCases)
        {
            var collection = new V6.PropertyChangedCollection<V6.LoadCombinations.SLSLoadCombination>();

            foreach (var lc in loadCombinations)
            {
                collection.Add(lc.ToV6(loadCases));
            }

            return collection;
        }

        /// <summary>
        /// The deflection, crack width and relative stress checks and limits are copied as values,
        /// along with Psi2. Factors are bound by name as in the ULS combinations, and Imperfection
        /// uses the shared enum mapping.
        /// </summary>
        private static V6.LoadCombinations.SLSLoadCombination ToV6(
            this Models.LoadCombinations.SLSLoadCombination loadCombination,
            IEnumerable<V6.Loads.LoadCase> loadCases) => new()
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV6(loadCases),
                DeflectionCheck = loadCombination.DeflectionCheck,
                DeflectionLimit = loadCombination.DeflectionLimit,
                FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
                CrackWidthCheck = loadCombination.CrackWidthCheck,
                CrackWidthLimit = loadCombination.CrackWidthLimit,
                Psi2 = loadCombination.Psi2,
                RelativeStressCheck = loadCombination.RelativeStressCheck,
                RelativeStressLimit = loadCombination.RelativeStressLimit,
                Imperfection = loadCombination.Imperfection.ToV6()
            };
        #endregion
    }
}
