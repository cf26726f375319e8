/*
 * Converts a V6 column-design model into a newly built V7 model by walking its object graph with a
 * family of static ToV7 extension overloads, each picked by the static type of its argument. The
 * single internal entry point converts load cases first. It hands the resulting V7 collection to
 * every load-combination overload, which rebinds each factor to a V7 load case by name instead of
 * converting the referenced case again. Polymorphic members such as column properties, grades,
 * strength classes, reinforcement and support conditions dispatch on runtime type. Each enum or
 * named-member mapping throws a plain Exception for any value it has no arm for, and no state is
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
using V6 = DaldaVo.DataModels.DeprecatedDataModels.V6;
using V7 = DaldaVo.DataModels.DeprecatedDataModels.V7;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Extensions
{
    /// <summary>
    /// Holds no fields, and each overload builds new V7 objects from its argument and returns them.
    /// Calls are independent, except that load combinations need the already converted load cases.
    /// </summary>
    static class DaldaVoModelExtensions
    {
        /// <summary>
        /// Entry point for the upgrade. The model and its settings, column properties, supports and
        /// collections must be non-null, since nested overloads dereference them without checks or
        /// send null to a throwing discard arm. Any failure propagates out before the initializer
        /// completes, so no partial V7 model is ever returned.
        /// </summary>
        internal static V7.Models.DaldaVoModel ToV7(this V6.Models.DaldaVoModel model)
        {
            // Order to look out for: LoadCases
            var loadCases = ToV7(model.LoadCases);

            // The same loadCases object is stored in the new model and passed to all three
            // combination conversions. As a result, every LoadCaseAndFactor in the result points
            // at an object that is inside this model's LoadCases.
            return new V7.Models.DaldaVoModel
            {
                DesignSettings = ToV7(model.DesignSettings),
                DocumentationSettings = ToV7(model.DocumentationSettings),
                BucklingSettings = ToV7(model.BucklingSettings),
                FireSettings = ToV7(model.FireSettings),
                ColumnProperties = ToV7(model.ColumnProperties),
                Supports = ToV7(model.Supports),
                LoadCases = loadCases,
                ULSLoadCombinations = ToV7(model.ULSLoadCombinations, loadCases),
                FireLoadCombinations = ToV7(model.FireLoadCombinations, loadCases),
                SLSLoadCombinations = ToV7(model.SLSLoadCombinations, loadCases),
            };
        }

        /// <summary>
        /// Copies every partial safety factor, CotTheta, RelativeHumidity and the service class one
        /// to one. The design code goes through the constructor rather than the initializer because
        /// the V7 type takes it as a constructor argument.
        /// </summary>
        static V7.Models.Settings.DesignSettings ToV7(this V6.Models.Settings.DesignSettings designSettings)
        {
            // ExposedToPrecipitationAndSolarRadiation has no V6 source and is set to true here, so
            // every upgraded model starts with that option switched on.
            return new V7.Models.Settings.DesignSettings(ToV7(designSettings.DesignCode))
            {
                SteelGammaM0 = designSettings.SteelGammaM0,
                SteelGammaM1 = designSettings.SteelGammaM1,
                SteelGammaMFi = designSettings.SteelGammaMFi,
                TimberGammaMFi = designSettings.TimberGammaMFi,
                TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
                TimberGammaMSolid = designSettings.TimberGammaMSolid,
                ServiceClass = ToV7(designSettings.ServiceClass),
                ConcreteGammaC = designSettings.ConcreteGammaC,
                ConcreteGammaCE = designSettings.ConcreteGammaCE,
                ConcreteGammaCEFi = designSettings.ConcreteGammaCEFi,
                ConcreteGammaCFi = designSettings.ConcreteGammaCFi,
                ConcreteGammaS = designSettings.ConcreteGammaS,
                ConcreteGammaSFi = designSettings.ConcreteGammaSFi,
                CotTheta = designSettings.CotTheta,
                RelativeHumidity = designSettings.RelativeHumidity,
                ExposedToPrecipitationAndSolarRadiation = true,
            };
        }

        /// <summary>
        /// Tests the input for equality against the three recognised codes in order, and the first
        /// match returns the V7 member of the same name. Any other value, for example an integer
        /// cast outside the named members, falls through to the throw and aborts the conversion.
        /// </summary>
        static V7.Enums.DesignCode ToV7(this V6.Enums.DesignCode designCode)
        {
            if (designCode == V6.Enums.DesignCode.Eurocode) return V7.Enums.DesignCode.Eurocode;
            if (designCode == V6.Enums.DesignCode.EurocodeDKNA) return V7.Enums.DesignCode.EurocodeDKNA;
            if (designCode == V6.Enums.DesignCode.EurocodeSSNA) return V7.Enums.DesignCode.EurocodeSSNA;

            throw new Exception("Unable to convert design code");
        }

        /// <summary>
        /// Maps each service class to the V7 member of the same name. The discard arm turns any
        /// unlisted value into an Exception instead of a silent default, so one unknown value fails
        /// the whole upgrade.
        /// </summary>
        static V7.Enums.ServiceClass ToV7(this V6.Enums.ServiceClass serviceClass)
        {
            return serviceClass switch
            {
                V6.Enums.ServiceClass.ServiceClass1 => V7.Enums.ServiceClass.ServiceClass1,
                V6.Enums.ServiceClass.ServiceClass2 => V7.Enums.ServiceClass.ServiceClass2,
                V6.Enums.ServiceClass.ServiceClass3 => V7.Enums.ServiceClass.ServiceClass3,

                _ => throw new Exception("Unable to convert service class")
            };
        }

        /// <summary>
        /// Copies the title, description, the nine header texts, the header image and both display
        /// flags by direct assignment. The data point list is rebuilt, so the V7 settings hold a
        /// collection created here.
        /// </summary>
        static V7.Models.Settings.DocumentationSettings ToV7(this V6.Models.Settings.DocumentationSettings documentationSettings)
        {
            return new V7.Models.Settings.DocumentationSettings()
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

                DataPoints = ToV7(documentationSettings.DataPoints),
            };
        }

        /// <summary>
        /// Creates a new V7 collection and appends converted items in enumeration order, so
        /// positions are kept. An empty input yields an empty collection, and a null input throws
        /// when foreach starts.
        /// </summary>
        private static V7.Models.PropertyChangedCollection<V7.Models.Settings.DataPoint> ToV7(this V6.Models.PropertyChangedCollection<V6.Models.Settings.DataPoint> dataPoints)
        {
            var nDataPoints = new V7.Models.PropertyChangedCollection<V7.Models.Settings.DataPoint>();

            foreach (var item in dataPoints)
            {
                nDataPoints.Add(ToV7(item));
            }

            return nDataPoints;
        }

        /// <summary>
        /// Only Location is read from the V6 point. It is passed to the V7 constructor, and nothing
        /// else is carried over.
        /// </summary>
        private static V7.Models.Settings.DataPoint ToV7(this V6.Models.Settings.DataPoint dataPoint)
        {
            return new V7.Models.Settings.DataPoint(dataPoint.Location);
        }

        /// <summary>
        /// StrongAxisRestrained and TwistRestrained are copied as they are. The weak-axis restraint
        /// and both load attack points need enum mapping through the overloads below.
        /// </summary>
        static V7.Models.Settings.BucklingSettings ToV7(this V6.Models.Settings.BucklingSettings bucklingSettings)
        {
            return new V7.Models.Settings.BucklingSettings()
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                TwistRestrained = bucklingSettings.TwistRestrained,
                StrongAxisLoadAttackPoint = ToV7(bucklingSettings.StrongAxisLoadAttackPoint),
                WeakAxisRestrained = ToV7(bucklingSettings.WeakAxisRestrained),
                WeakAxisLoadAttackPoint = ToV7(bucklingSettings.WeakAxisLoadAttackPoint),
            };
        }

        /// <summary>
        /// Four restraint states map to members of the same name, and any other value throws.
        /// </summary>
        static V7.Enums.WeakAxisRestraint ToV7(this V6.Enums.WeakAxisRestraint weakAxisRestraint)
        {
            return weakAxisRestraint switch
            {
                V6.Enums.WeakAxisRestraint.Free => V7.Enums.WeakAxisRestraint.Free,
                V6.Enums.WeakAxisRestraint.Restraint => V7.Enums.WeakAxisRestraint.Restraint,
                V6.Enums.WeakAxisRestraint.TopRestraint => V7.Enums.WeakAxisRestraint.TopRestraint,
                V6.Enums.WeakAxisRestraint.BottomRestraint => V7.Enums.WeakAxisRestraint.BottomRestraint,
                _ => throw new Exception("Unable to convert weak axis restrant")
            };
        }

        /// <summary>
        /// Top, middle and bottom map across by name, and any other value throws.
        /// </summary>
        static V7.Enums.LoadAttackPoint ToV7(this V6.Enums.LoadAttackPoint loadAttackPoint)
        {
            return loadAttackPoint switch
            {
                V6.Enums.LoadAttackPoint.Top => V7.Enums.LoadAttackPoint.Top,
                V6.Enums.LoadAttackPoint.Middle => V7.Enums.LoadAttackPoint.Middle,
                V6.Enums.LoadAttackPoint.Bottom => V7.Enums.LoadAttackPoint.Bottom,
                _ => throw new Exception("Unable to convert load attack point")
            };
        }

        /// <summary>
        /// The four side exposure flags, fire time and steel temperature are copied unchanged. Only
        /// the calculation method needs mapping.
        /// </summary>
        static V7.Models.Settings.FireSettings ToV7(this V6.Models.Settings.FireSettings fireSettings)
        {
            return new V7.Models.Settings.FireSettings()
            {
                BottomFireExposed = fireSettings.BottomFireExposed,
                FireTime = fireSettings.FireTime,
                LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                RightSideFireExposed = fireSettings.RightSideFireExposed,
                SteelFireCalculationMethod = ToV7(fireSettings.SteelFireCalculationMethod),
                SteelFireTemperature = fireSettings.SteelFireTemperature,
                TopFireExposed = fireSettings.TopFireExposed,
            };
        }

        /// <summary>
        /// Recognises only the time-based and temperature-based methods, and anything else throws.
        /// </summary>
        static V7.Enums.SteelFireCalculationMethod ToV7(this V6.Enums.SteelFireCalculationMethod steelFireCalculationMethod)
        {
            return steelFireCalculationMethod switch
            {
                V6.Enums.SteelFireCalculationMethod.FireTime => V7.Enums.SteelFireCalculationMethod.FireTime,
                V6.Enums.SteelFireCalculationMethod.FireTemperature => V7.Enums.SteelFireCalculationMethod.FireTemperature,
                _ => throw new Exception("Unable to convert steel fire calculation")
            };
        }

        /// <summary>
        /// Dispatches on runtime type. Arms are tried top to bottom, and the first type pattern
        /// that fits wins. A null argument matches no type pattern and lands on the discard arm, so
        /// it throws this Exception rather than a NullReferenceException.
        /// </summary>
        static V7.Models.ColumnProperties.ColumnProperties ToV7(this V6.Models.ColumnProperties.ColumnProperties columnProperties)
        {
            return columnProperties switch
            {
                V6.Models.ColumnProperties.SteelColumnProperties steelColumnProperties => ToV7(steelColumnProperties),
                V6.Models.ColumnProperties.TimberColumnProperties timberColumnProperties => ToV7(timberColumnProperties),
                V6.Models.ColumnProperties.RectangularConcreteColumnProperties rectangularConcreteColumnProperties => ToV7(rectangularConcreteColumnProperties),
                V6.Models.ColumnProperties.RoundConcreteColumnProperties roundConcreteColumnProperties => ToV7(roundConcreteColumnProperties),
                V6.Models.ColumnProperties.ConcreteWallProperties concreteWallProperties => ToV7(concreteWallProperties),

                _ => throw new Exception("Unable to convert beam properties")
            };
        }

        /// <summary>
        /// Sets only the section name and the grade. The grade can be custom or standard and is
        /// resolved by the runtime-type dispatcher below.
        /// </summary>
        static V7.Models.ColumnProperties.SteelColumnProperties ToV7(this V6.Models.ColumnProperties.SteelColumnProperties steelColumnProperties)
        {
            return new V7.Models.ColumnProperties.SteelColumnProperties()
            {
                SectionName = steelColumnProperties.SectionName,
                SteelGrade = ToV7(steelColumnProperties.SteelGrade),
            };
        }

        /// <summary>
        /// Custom grades are tested before standard ones, and null or any other subtype throws.
        /// </summary>
        static V7.Models.Materials.Steel.SteelGrade ToV7(this V6.Models.Materials.Steel.SteelGrade steelGrade)
        {
            return steelGrade switch
            {
                V6.Models.Materials.Steel.CustomSteelGrade customSteelGrade => ToV7(customSteelGrade),
                V6.Models.Materials.Steel.StandardSteelGrade standardSteelGrade => ToV7(standardSteelGrade),
                _ => throw new Exception("Unable to convert steel grade")
            };
        }


        /// <summary>
        /// Rebuilds a custom grade from its yield stress and Young's modulus, the only two values
        /// read from the V6 object.
        /// </summary>
        static V7.Models.Materials.Steel.CustomSteelGrade ToV7(this V6.Models.Materials.Steel.CustomSteelGrade customSteelGrade)
        {
            return new V7.Models.Materials.Steel.CustomSteelGrade()
            {
                YieldStress = customSteelGrade.YieldStress,
                YoungsModulus = customSteelGrade.YoungsModulus,
            };
        }

        /// <summary>
        /// Compares the input with == against each V6 grade member in turn and returns the V7
        /// member of the same name. For example, an S355 input fails the S235 and S275 tests and
        /// returns at the third. A grade equal to none of the six reaches the throw.
        /// </summary>
        static V7.Models.Materials.Steel.StandardSteelGrade ToV7(this V6.Models.Materials.Steel.StandardSteelGrade standardSteelGrade)
        {
            if (standardSteelGrade == V6.Models.Materials.Steel.StandardSteelGrade.S235) return V7.Models.Materials.Steel.StandardSteelGrade.S235;
            if (standardSteelGrade == V6.Models.Materials.Steel.StandardSteelGrade.S275) return V7.Models.Materials.Steel.StandardSteelGrade.S275;
            if (standardSteelGrade == V6.Models.Materials.Steel.StandardSteelGrade.S355) return V7.Models.Materials.Steel.StandardSteelGrade.S355;
            if (standardSteelGrade == V6.Models.Materials.Steel.StandardSteelGrade.S420) return V7.Models.Materials.Steel.StandardSteelGrade.S420;
            if (standardSteelGrade == V6.Models.Materials.Steel.StandardSteelGrade.S450) return V7.Models.Materials.Steel.StandardSteelGrade.S450;
            if (standardSteelGrade == V6.Models.Materials.Steel.StandardSteelGrade.S460) return V7.Models.Materials.Steel.StandardSteelGrade.S460;

            throw new Exception("Unable to convert standard steel grade");
        }

        /// <summary>
        /// Mirrors the steel case: the section name is copied and the grade is resolved by runtime
        /// type.
        /// </summary>
        static V7.Models.ColumnProperties.TimberColumnProperties ToV7(this V6.Models.ColumnProperties.TimberColumnProperties timberColumnProperties)
        {
            return new V7.Models.ColumnProperties.TimberColumnProperties()
            {
                SectionName = timberColumnProperties.SectionName,
                TimberGrade = ToV7(timberColumnProperties.TimberGrade),
            };
        }

        /// <summary>
        /// Custom grades are tested before standard ones, and null or any other subtype throws.
        /// </summary>
        static V7.Models.Materials.Timber.TimberGrade ToV7(this V6.Models.Materials.Timber.TimberGrade timberGrade)
        {
            return timberGrade switch
            {
                V6.Models.Materials.Timber.CustomTimberGrade customTimberGrade => ToV7(customTimberGrade),
                V6.Models.Materials.Timber.StandardTimberGrade standardTimberGrade => ToV7(standardTimberGrade),
                _ => throw new Exception("Unable to convert timber grade"),
            };
        }

        /// <summary>
        /// Copies every strength, stiffness and density value one to one. The timber type is the
        /// only member that needs mapping.
        /// </summary>
        static V7.Models.Materials.Timber.CustomTimberGrade ToV7(this V6.Models.Materials.Timber.CustomTimberGrade customTimberGrade)
        {
            return new V7.Models.Materials.Timber.CustomTimberGrade()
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
                Type = ToV7(customTimberGrade.Type),
                YoungsModulus = customTimberGrade.YoungsModulus,
            };
        }

        /// <summary>
        /// Only the two listed types are recognised, and anything else throws.
        /// </summary>
        static V7.Enums.TimberType ToV7(this V6.Enums.TimberType timberType)
        {
            return timberType switch
            {
                V6.Enums.TimberType.SolidTimber => V7.Enums.TimberType.SolidTimber,
                V6.Enums.TimberType.Glulam => V7.Enums.TimberType.Glulam,
                _ => throw new Exception("Unable to convert timber type")
            };
        }

        /// <summary>
        /// Runs equality tests against ten V6 grades, the C classes first and then the GL grades.
        /// The first match returns the V7 member of the same name. For example, GL28h fails the
        /// first seven tests and returns at the eighth. An unmatched grade reaches the throw.
        /// </summary>
        static V7.Models.Materials.Timber.StandardTimberGrade ToV7(this V6.Models.Materials.Timber.StandardTimberGrade standardTimberGrade)
        {
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.C14) return V7.Models.Materials.Timber.StandardTimberGrade.C14;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.C18) return V7.Models.Materials.Timber.StandardTimberGrade.C18;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.C24) return V7.Models.Materials.Timber.StandardTimberGrade.C24;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.C30) return V7.Models.Materials.Timber.StandardTimberGrade.C30;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.GL24c) return V7.Models.Materials.Timber.StandardTimberGrade.GL24c;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.GL24h) return V7.Models.Materials.Timber.StandardTimberGrade.GL24h;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.GL28c) return V7.Models.Materials.Timber.StandardTimberGrade.GL28c;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.GL28h) return V7.Models.Materials.Timber.StandardTimberGrade.GL28h;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.GL30c) return V7.Models.Materials.Timber.StandardTimberGrade.GL30c;
            if (standardTimberGrade == V6.Models.Materials.Timber.StandardTimberGrade.GL30h) return V7.Models.Materials.Timber.StandardTimberGrade.GL30h;

            throw new Exception("Unable to convert standard timber grade");
        }

        /// <summary>
        /// Copies width, depth, cover, the three bar diameters and both bar counts directly. The
        /// strength class, longitudinal reinforcement and stirrups go through their own overloads,
        /// and stirrups may be null.
        /// </summary>
        static V7.Models.ColumnProperties.RectangularConcreteColumnProperties ToV7(this V6.Models.ColumnProperties.RectangularConcreteColumnProperties concreteColumnProperties)
        {
            return new V7.Models.ColumnProperties.RectangularConcreteColumnProperties()
            {
                Depth = concreteColumnProperties.Depth,
                CornerRebarDiameter = concreteColumnProperties.CornerRebarDiameter,
                SideRebarDiameter = concreteColumnProperties.SideRebarDiameter,
                TopAndBottomRebarDiameter = concreteColumnProperties.TopAndBottomRebarDiameter,
                ConcreteStrengthClass = ToV7(concreteColumnProperties.ConcreteStrengthClass),
                Cover = concreteColumnProperties.Cover,
                LongitudinalReinforcement = ToV7(concreteColumnProperties.LongitudinalReinforcement),
                NumberOfSideRebars = concreteColumnProperties.NumberOfSideRebars,
                NumberOfTopAndBottomRebars = concreteColumnProperties.NumberOfTopAndBottomRebars,
                Stirrups = ToV7(concreteColumnProperties.Stirrups),
                Width = concreteColumnProperties.Width,
            };
        }

        /// <summary>
        /// Copies diameter, bar diameter and bar count directly. The concrete class, reinforcement
        /// and stirrups use the same overloads as the rectangular case.
        /// </summary>
        static V7.Models.ColumnProperties.RoundConcreteColumnProperties ToV7(this V6.Models.ColumnProperties.RoundConcreteColumnProperties concreteColumnProperties)
        {
            return new V7.Models.ColumnProperties.RoundConcreteColumnProperties()
            {
                Diameter = concreteColumnProperties.Diameter,
                RebarDiameter = concreteColumnProperties.RebarDiameter,
                NumberRebars = concreteColumnProperties.NumberRebars,
                ConcreteStrengthClass = ToV7(concreteColumnProperties.ConcreteStrengthClass),
                Cover = concreteColumnProperties.Cover,
                LongitudinalReinforcement = ToV7(concreteColumnProperties.LongitudinalReinforcement),
                Stirrups = ToV7(concreteColumnProperties.Stirrups),
            };
        }

        /// <summary>
        /// Walls carry two rebar nets. The primary net is dereferenced without a check and must be
        /// set, while a null secondary net stays null through the conditional in the initializer.
        /// </summary>
        static V7.Models.ColumnProperties.ConcreteWallProperties ToV7(this V6.Models.ColumnProperties.ConcreteWallProperties concreteColumnProperties)
        {
            return new V7.Models.ColumnProperties.ConcreteWallProperties()
            {
                PrimaryRebarNet = ToV7(concreteColumnProperties.PrimaryRebarNet),
                SecondaryRebarNet = concreteColumnProperties.SecondaryRebarNet == null ? null : ToV7(concreteColumnProperties.SecondaryRebarNet),
                Thickness = concreteColumnProperties.Thickness,
                ConcreteStrengthClass = ToV7(concreteColumnProperties.ConcreteStrengthClass),
                Cover = concreteColumnProperties.Cover,
                LongitudinalReinforcement = ToV7(concreteColumnProperties.LongitudinalReinforcement),
                Stirrups = ToV7(concreteColumnProperties.Stirrups),
            };
        }

        /// <summary>
        /// Copies the auto-spacing flag, diameter, edge distance and spacing unchanged.
        /// </summary>
        static V7.Models.Materials.Concrete.RebarNet ToV7(this V6.Models.Materials.Concrete.RebarNet rebarNet)
        {
            return new V7.Models.Materials.Concrete.RebarNet
            {
                AutoSpacing = rebarNet.AutoSpacing,
                Diameter = rebarNet.Diameter,
                DistanceFromEdge = rebarNet.DistanceFromEdge,
                Spacing = rebarNet.Spacing,
            };
        }

        /// <summary>
        /// Custom classes are tested before standard ones, and null or any other subtype throws.
        /// </summary>
        static V7.Models.Materials.Concrete.ConcreteStrengthClass ToV7(this V6.Models.Materials.Concrete.ConcreteStrengthClass concreteStrengthClass)
        {
            return concreteStrengthClass switch
            {
                V6.Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass => ToV7(customConcreteStrengthClass),
                V6.Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass => ToV7(standardConcreteStrengthClass),

                _ => throw new Exception("Unable to convert concrete strength class"),
            };
        }

        /// <summary>
        /// Keeps the aggregate size and compressive strength, and maps the aggregate type and
        /// cement class through the enum overloads below.
        /// </summary>
        static V7.Models.Materials.Concrete.CustomConcreteStrengthClass ToV7(this V6.Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass)
        {
            return new V7.Models.Materials.Concrete.CustomConcreteStrengthClass()
            {
                AggregateSize = customConcreteStrengthClass.AggregateSize,
                AggregateType = ToV7(customConcreteStrengthClass.AggregateType),
                CementClass = ToV7(customConcreteStrengthClass.CementClass),
                CompressiveStrength = customConcreteStrengthClass.CompressiveStrength,
            };
        }

        /// <summary>
        /// Classes S, N and R map by name, and any other value throws.
        /// </summary>
        static V7.Enums.CementClass ToV7(this V6.Enums.CementClass cementClass)
        {
            return cementClass switch
            {
                V6.Enums.CementClass.ClassS => V7.Enums.CementClass.ClassS,
                V6.Enums.CementClass.ClassN => V7.Enums.CementClass.ClassN,
                V6.Enums.CementClass.ClassR => V7.Enums.CementClass.ClassR,
                _ => throw new Exception("Unable to convert cement class")
            };
        }

        /// <summary>
        /// Only the two listed aggregate kinds are recognised, and anything else throws.
        /// </summary>
        static V7.Enums.ConcreteAggregate ToV7(this V6.Enums.ConcreteAggregate concreteAggregate)
        {
            return concreteAggregate switch
            {
                V6.Enums.ConcreteAggregate.Siliceous => V7.Enums.ConcreteAggregate.Siliceous,
                V6.Enums.ConcreteAggregate.Calcareous => V7.Enums.ConcreteAggregate.Calcareous,
                _ => throw new Exception("Unable to convert concrete aggregate")
            };
        }

        /// <summary>
        /// Picks the V7 class from the V6 Name string alone, matched exactly and case-sensitively
        /// against fourteen names. For example, a V6 class named "C30" yields a new V7 object
        /// constructed with "C30". A null or unlisted name hits the discard arm and throws.
        /// </summary>
        static V7.Models.Materials.Concrete.StandardConcreteStrengthClass ToV7(this V6.Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass)
        {
            var c = standardConcreteStrengthClass.Name switch
            {
                "C12" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C12"),
                "C16" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C16"),
                "C20" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C20"),
                "C25" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C25"),
                "C30" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C30"),
                "C35" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C35"),
                "C40" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C40"),
                "C45" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C45"),
                "C50" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C50"),
                "C55" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C55"),
                "C60" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C60"),
                "C70" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C70"),
                "C80" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C80"),
                "C90" => new V7.Models.Materials.Concrete.StandardConcreteStrengthClass("C90"),

                _ => throw new Exception("Unable to convert standard concrete strength class"),
            };

            // Assigned after construction because the V7 constructor receives only the name.
            // Without this line the V6 aggregate size would be lost, and no other V6 value is
            // carried over.
            c.AggregateSize = standardConcreteStrengthClass.AggregateSize;

            return c;
        }

        /// <summary>
        /// Custom reinforcement is tested before standard, and null or any other subtype throws.
        /// </summary>
        static V7.Models.Materials.Concrete.Reinforcement ToV7(this V6.Models.Materials.Concrete.Reinforcement reinforcement)
        {
            return reinforcement switch
            {
                V6.Models.Materials.Concrete.CustomReinforcement customReinforcement => ToV7(customReinforcement),
                V6.Models.Materials.Concrete.StandardReinforcement standardReinforcement => ToV7(standardReinforcement),

                _ => throw new Exception("Unable to convert reinforcement"),
            };
        }

        /// <summary>
        /// Copies yield strength and Young's modulus, and maps the production type through the enum
        /// overload below.
        /// </summary>
        static V7.Models.Materials.Concrete.CustomReinforcement ToV7(this V6.Models.Materials.Concrete.CustomReinforcement customReinforcement)
        {
            return new V7.Models.Materials.Concrete.CustomReinforcement()
            {
                Type = ToV7(customReinforcement.Type),
                YieldStrength = customReinforcement.YieldStrength,
                YoungsModulus = customReinforcement.YoungsModulus,
            };
        }

        /// <summary>
        /// Three production types map by name, and any other value throws.
        /// </summary>
        static V7.Enums.ReinforcementType ToV7(this V6.Enums.ReinforcementType reinforcementType)
        {
            return reinforcementType switch
            {
                V6.Enums.ReinforcementType.HotRolled => V7.Enums.ReinforcementType.HotRolled,
                V6.Enums.ReinforcementType.ColdWorked => V7.Enums.ReinforcementType.ColdWorked,
                V6.Enums.ReinforcementType.Quenched => V7.Enums.ReinforcementType.Quenched,
                _ => throw new Exception("Unable to convert reinforcement type")
            };
        }

        /// <summary>
        /// Recognises the two standard reinforcements, Y and K, by equality with the V6 members,
        /// returning the V7 member of the same name. Any other instance throws.
        /// </summary>
        static V7.Models.Materials.Concrete.StandardReinforcement ToV7(this V6.Models.Materials.Concrete.StandardReinforcement standardReinforcement)
        {
            if (standardReinforcement == V6.Models.Materials.Concrete.StandardReinforcement.Y) return V7.Models.Materials.Concrete.StandardReinforcement.Y;
            if (standardReinforcement == V6.Models.Materials.Concrete.StandardReinforcement.K) return V7.Models.Materials.Concrete.StandardReinforcement.K;

            throw new Exception("Unable to convert standard reinforcement");
        }

        /// <summary>
        /// Stirrups are optional: a null input returns null at once. Otherwise diameter and spacing
        /// are copied, and the material goes through the reinforcement dispatcher, which throws for
        /// a null material.
        /// </summary>
        static V7.Models.Materials.Concrete.Stirrups? ToV7(this V6.Models.Materials.Concrete.Stirrups? stirrups)
        {
            if (stirrups == null) return null;

            return new V7.Models.Materials.Concrete.Stirrups()
            {
                Diameter = stirrups.Diameter,
                Material = ToV7(stirrups.Material),
                Spacing = stirrups.Spacing,
            };
        }












        /// <summary>
        /// Rebuilds the collection support by support in enumeration order, so an empty collection
        /// gives an empty result.
        /// </summary>
        static V7.Models.Supports.SupportCollection ToV7(this V6.Models.Supports.SupportCollection supports)
        {
            var nSupports = new V7.Models.Supports.SupportCollection();

            foreach (var item in supports)
            {
                nSupports.Add(ToV7(item));
            }

            return nSupports;
        }

        /// <summary>
        /// Copies comment and location, and converts each of the six conditions separately. Any one
        /// of them can therefore come out as a plain condition or a spring condition.
        /// </summary>
        static V7.Models.Supports.Support ToV7(this V6.Models.Supports.Support support)
        {
            return new V7.Models.Supports.Support()
            {
                Comment = support.Comment,
                Location = support.Location,

                WeakAxisRotationSupport = ToV7(support.WeakAxisRotationSupport),
                StrongAxisDeflectionSupport = ToV7(support.StrongAxisDeflectionSupport),
                StrongAxisRotationSupport = ToV7(support.StrongAxisRotationSupport),
                WeakAxisDeflectionSupport = ToV7(support.WeakAxisDeflectionSupport),
                ElongationSupport = ToV7(support.ElongationSupport),
                TorsionSupport = ToV7(support.TorsionSupport),
            };
        }

        /// <summary>
        /// Spring conditions are tested first so their stiffness survives. Any other condition
        /// becomes a plain V7 condition whose constructor flag is true only when the V6 Type is
        /// Fixed, and every other Type gives false. A null argument fails the pattern and then
        /// throws when Type is read.
        /// </summary>
        static V7.Models.Supports.SupportCondition ToV7(this V6.Models.Supports.SupportCondition supportCondition)
        {
            if (supportCondition is V6.Models.Supports.SpringSupportCondition springSupportCondition)
                return ToV7(springSupportCondition);

            return new V7.Models.Supports.SupportCondition(supportCondition.Type == V6.Enums.SupportConditionType.Fixed);
        }

        /// <summary>
        /// Passes only the spring stiffness on, through the V7 constructor.
        /// </summary>
        static V7.Models.Supports.SpringSupportCondition ToV7(this V6.Models.Supports.SpringSupportCondition springSupportCondition)
        {
            return new V7.Models.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
        }





        /// <summary>
        /// Keeps the V6 order of load cases. This result is the list that combination factors are
        /// later matched against by name.
        /// </summary>
        static V7.Models.Loads.LoadCaseCollection ToV7(this V6.Models.Loads.LoadCaseCollection loadCases)
        {
            var nLoadCases = new V7.Models.Loads.LoadCaseCollection();

            foreach (var lc in loadCases)
            {
                nLoadCases.Add(ToV7(lc));
            }

            return nLoadCases;
        }

        /// <summary>
        /// Copies name, self-weight flag and Psi2, maps the duration, and rebuilds the three load
        /// lists into new V7 collections. The Name set here is the key that combination factors use
        /// to find this case.
        /// </summary>
        static V7.Models.Loads.LoadCase ToV7(this V6.Models.Loads.LoadCase loadCase)
        {
            return new V7.Models.Loads.LoadCase()
            {
                Name = loadCase.Name,
                IncludeSelfWeight = loadCase.IncludeSelfWeight,
                DistributedLoads = ToV7(loadCase.DistributedLoads),
                PointLoads = ToV7(loadCase.PointLoads),
                NormalPointLoads = ToV7(loadCase.NormalPointLoads),
                Duration = ToV7(loadCase.Duration),
                Psi2 = loadCase.Psi2,
            };
        }

        /// <summary>
        /// Five durations map to members of the same name, and any other value throws.
        /// </summary>
        static V7.Enums.LoadDuration ToV7(this V6.Enums.LoadDuration loadDuration)
        {
            return loadDuration switch
            {
                V6.Enums.LoadDuration.Permanent => V7.Enums.LoadDuration.Permanent,
                V6.Enums.LoadDuration.LongTerms => V7.Enums.LoadDuration.LongTerms,
                V6.Enums.LoadDuration.MediumTerm => V7.Enums.LoadDuration.MediumTerm,
                V6.Enums.LoadDuration.ShortTerm => V7.Enums.LoadDuration.ShortTerm,
                V6.Enums.LoadDuration.Instantaneous => V7.Enums.LoadDuration.Instantaneous,
                _ => throw new Exception("Unable to convert load duration")
            };
        }

        /// <summary>
        /// Converts point loads one by one in enumeration order into a new collection.
        /// </summary>
        static V7.Models.PropertyChangedCollection<V7.Models.Loads.PointLoad> ToV7(this V6.Models.PropertyChangedCollection<V6.Models.Loads.PointLoad> pointLoads)
        {
            var nPointLoads = new V7.Models.PropertyChangedCollection<V7.Models.Loads.PointLoad>();

            foreach (var item in pointLoads)
            {
                nPointLoads.Add(ToV7(item));
            }

            return nPointLoads;
        }

        /// <summary>
        /// Copies the forces and moments about both axes unchanged, together with location and
        /// comment.
        /// </summary>
        static V7.Models.Loads.PointLoad ToV7(this V6.Models.Loads.PointLoad pointLoad)
        {
            return new V7.Models.Loads.PointLoad()
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                StrongAxisLoad = pointLoad.StrongAxisLoad,
                StrongAxisMoment = pointLoad.StrongAxisMoment,
                WeakAxisLoad = pointLoad.WeakAxisLoad,
                WeakAxisMoment = pointLoad.WeakAxisMoment,
            };
        }

        /// <summary>
        /// Converts normal point loads one by one in enumeration order into a new collection.
        /// </summary>
        static V7.Models.PropertyChangedCollection<V7.Models.Loads.NormalPointLoad> ToV7(this V6.Models.PropertyChangedCollection<V6.Models.Loads.NormalPointLoad> normalPointLoads)
        {
            var nNormalPointLoad = new V7.Models.PropertyChangedCollection<V7.Models.Loads.NormalPointLoad>();

            foreach (var item in normalPointLoads)
            {
                nNormalPointLoad.Add(ToV7(item));
            }

            return nNormalPointLoad;
        }

        /// <summary>
        /// Copies the normal load, both eccentricities, location and comment unchanged.
        /// </summary>
        static V7.Models.Loads.NormalPointLoad ToV7(this V6.Models.Loads.NormalPointLoad normalPointLoad)
        {
            return new V7.Models.Loads.NormalPointLoad()
            {
                Location = normalPointLoad.Location,
                NormalLoad = normalPointLoad.NormalLoad,
                StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
                WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
                Comment = normalPointLoad.Comment,
            };
        }

        /// <summary>
        /// Converts distributed loads one by one in enumeration order into a new collection.
        /// </summary>
        static V7.Models.PropertyChangedCollection<V7.Models.Loads.DistributedLoad> ToV7(this V6.Models.PropertyChangedCollection<V6.Models.Loads.DistributedLoad> distributedLoads)
        {
            var nDistributedLoads = new V7.Models.PropertyChangedCollection<V7.Models.Loads.DistributedLoad>();

            foreach (var dl in distributedLoads)
            {
                nDistributedLoads.Add(ToV7(dl));
            }

            return nDistributedLoads;
        }

        /// <summary>
        /// The normal component is assigned as it is. The strong-axis and weak-axis components and
        /// the location each hold a start and an end and are rebuilt through the two small
        /// overloads below.
        /// </summary>
        static V7.Models.Loads.DistributedLoad ToV7(this V6.Models.Loads.DistributedLoad distributedLoad)
        {
            return new V7.Models.Loads.DistributedLoad()
            {
                Comment = distributedLoad.Comment,
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
                DistributedStrongAxisLoad = ToV7(distributedLoad.DistributedStrongAxisLoad),
                DistributedWeakAxisLoad = ToV7(distributedLoad.DistributedWeakAxisLoad),
                Location = ToV7(distributedLoad.Location),
            };
        }

        /// <summary>
        /// Copies the start and end load values into a new V7 object.
        /// </summary>
        static V7.Models.Loads.DistributedLoadValue ToV7(this V6.Models.Loads.DistributedLoadValue distributedLoadValue)
        {
            return new V7.Models.Loads.DistributedLoadValue()
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start,
            };
        }

        /// <summary>
        /// Copies the start and end positions into a new V7 location object.
        /// </summary>
        static V7.Models.Loads.DistributedLoadLocation ToV7(this V6.Models.Loads.DistributedLoadLocation distributedLoadValue)
        {
            return new V7.Models.Loads.DistributedLoadLocation()
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start,
            };
        }





        /// <summary>
        /// Converts every combination against the same V7 load case list. Combinations that name
        /// the same case therefore end up referencing one shared V7 object.
        /// </summary>
        static V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.LoadCombination> ToV7(this V6.Models.PropertyChangedCollection<V6.Models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<V7.Models.Loads.LoadCase> loadCases)
        {
            var lcs = new V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.LoadCombination>();

            foreach (var lc in loadCombinations)
            {
                lcs.Add(ToV7(lc, loadCases));
            }

            return lcs;
        }

        /// <summary>
        /// Carries over the name and imperfection setting, and rebinds each factor to a V7 load
        /// case.
        /// </summary>
        static V7.Models.LoadCombinations.LoadCombination ToV7(this V6.Models.LoadCombinations.LoadCombination loadCombination, IEnumerable<V7.Models.Loads.LoadCase> loadCases)
        {
            return new V7.Models.LoadCombinations.LoadCombination()
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = ToV7(loadCombination.LoadCasesAndFactors, loadCases),
                Imperfection = ToV7(loadCombination.Imperfection),
            };
        }

        /// <summary>
        /// None, strong-axis and weak-axis imperfections map by name, and any other value throws.
        /// </summary>
        static V7.Enums.ImperfectionType ToV7(this V6.Enums.ImperfectionType imperfectionType)
        {
            return imperfectionType switch
            {
                V6.Enums.ImperfectionType.None => V7.Enums.ImperfectionType.None,
                V6.Enums.ImperfectionType.StrongAxis => V7.Enums.ImperfectionType.StrongAxis,
                V6.Enums.ImperfectionType.WeakAxis => V7.Enums.ImperfectionType.WeakAxis,
                _ => throw new Exception("Unable to convert imperfection type")
            };
        }


        /// <summary>
        /// Keeps factor order and resolves each entry on its own. A combination with n factors runs
        /// n linear searches of the load case list.
        /// </summary>
        static V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.LoadCaseAndFactor> ToV7(this V6.Models.PropertyChangedCollection<V6.Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<V7.Models.Loads.LoadCase> loadCases)
        {
            var sLoadCaseAndFactors = new V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.LoadCaseAndFactor>();

            foreach (var lcf in loadCaseAndFactors)
            {
                sLoadCaseAndFactors.Add(ToV7(lcf, loadCases));
            }

            return sLoadCaseAndFactors;
        }

        static V7.Models.LoadCombinations.LoadCaseAndFactor ToV7(this V6.Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<V7.Models.Loads.LoadCase> loadCases)
        {
            // Finds the V7 case whose Name equals the referenced V6 case's name, using ordinal
            // string equality. If two cases share a name, the first in list order wins. If none
            // matches, First throws InvalidOperationException and the upgrade fails. For example,
            // a factor of 1.35 on a V6 case named "G" becomes 1.35 on the V7 case "G" created
            // earlier.
            var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
            return new V7.Models.LoadCombinations.LoadCaseAndFactor()
            {
                Factor = loadCaseAndFactor.Factor,
                LoadCase = loadCase,
            };
        }

        /// <summary>
        /// Converts SLS combinations one by one, passing the same load case list to each.
        /// </summary>
        static V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.SLSLoadCombination> ToV7(this V6.Models.PropertyChangedCollection<V6.Models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<V7.Models.Loads.LoadCase> loadCases)
        {
            var lcs = new V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.SLSLoadCombination>();

            foreach (var lc in loadCombinations)
            {
                lcs.Add(ToV7(lc, loadCases));
            }

            return lcs;
        }

        /// <summary>
        /// Besides name, factors and imperfection, SLS combinations carry on/off switches and
        /// limits for deflection, crack width and relative stress, a final-deflection switch and
        /// their own Psi2. All of these are copied unchanged.
        /// </summary>
        static V7.Models.LoadCombinations.SLSLoadCombination ToV7(this V6.Models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<V7.Models.Loads.LoadCase> loadCases)
        {
            return new V7.Models.LoadCombinations.SLSLoadCombination()
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = ToV7(loadCombination.LoadCasesAndFactors, loadCases),
                DeflectionCheck = loadCombination.DeflectionCheck,
                DeflectionLimit = loadCombination.DeflectionLimit,
                FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
                CrackWidthCheck = loadCombination.CrackWidthCheck,
                CrackWidthLimit = loadCombination.CrackWidthLimit,
                Psi2 = loadCombination.Psi2,
                RelativeStressCheck = loadCombination.RelativeStressCheck,
                RelativeStressLimit = loadCombination.RelativeStressLimit,
                Imperfection = ToV7(loadCombination.Imperfection),
            };
        }
    }
}
