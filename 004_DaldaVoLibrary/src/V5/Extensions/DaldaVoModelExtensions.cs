/*
 * Converts a V5 DaldaVoModel and everything it holds into a newly built V6 DaldaVoModel, through a
 * family of private ToV6 extension overloads that the compiler picks by each argument's declared
 * V5 type. The public entry point walks the model from the top down: settings, column properties,
 * supports and load cases are rebuilt field by field, and enum values are mapped member by member.
 * Where a V5 property is declared as an abstract or base type, such as column properties, material
 * grades, reinforcement or support conditions, the code picks the converter from the runtime
 * subtype. Load cases are converted once, and that same V6 collection is passed to every
 * load-combination converter, so combinations refer to the new load-case objects, which are found
 * by name. A value that a mapping does not recognise stops the whole conversion with an exception
 * instead of producing a partial or defaulted model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.Library.V6.Models;
using DaldaVo.Library.V5.Enums;
using DaldaVo.Library.V6.Enums;
using DaldaVo.Library.V5.Models;
using DaldaVo.Library.V5.Models.ColumnProperties;
using DaldaVo.Library.V5.Models.Loads;
using DaldaVo.Library.V5.Models.LoadCombinations;
using DaldaVo.Library.V5.Models.Materials.Concrete;
using DaldaVo.Library.V5.Models.Materials.Steel;
using DaldaVo.Library.V5.Models.Materials.Timber;
using DaldaVo.Library.V5.Models.Settings;
using DaldaVo.Library.V5.Models.Supports;
using DaldaVo.Library.V6.Models.Loads;
using DaldaVo.Library.V6.Models.Settings;
using DaldaVo.Library.V6.Models.ColumnProperties;
using DaldaVo.Library.V6.Models.LoadCombinations;
using DaldaVo.Library.V6.Models.Materials.Concrete;
using DaldaVo.Library.V6.Models.Materials.Steel;
using DaldaVo.Library.V6.Models.Materials.Timber;
using DaldaVo.Library.V6.Models.Supports;

namespace DaldaVo.Library.V5.Extensions
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is shared or cached between calls; each
    /// call to the entry point builds new V6 objects from scratch.
    /// </summary>
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// Entry point for upgrading a whole model. The V6 model is returned only after every
        /// property initializer has run, so an unmappable nested value throws out of this method
        /// and the caller gets no model at all. Every other overload in the class is private and is
        /// reached from here.
        /// </summary>
        internal static DaldaVo.Library.V6.Models.DaldaVoModel ToV6(this DaldaVo.Library.V5.Models.DaldaVoModel model)
        {
            // Load cases are converted before the object initializer because the three combination
            // collections below must resolve their load-case references against this exact V6
            // collection. If the initializer converted the load cases a second time, the
            // combinations would point at objects that are not the ones stored in LoadCases.
            var loadCases = ToV6(model.LoadCases);

            // ULS and fire combinations both go through the plain LoadCombination overload. SLS
            // combinations have their own overload that also carries the serviceability checks and
            // limits. Initializers run in the written order, so a failure in an earlier member
            // means the later members are never converted.
            var convertedModel = new DaldaVo.Library.V6.Models.DaldaVoModel
            {
                DesignSettings = ToV6(model.DesignSettings),
                DocumentationSettings = ToV6(model.DocumentationSettings),
                BucklingSettings = ToV6(model.BucklingSettings),
                FireSettings = ToV6(model.FireSettings),
                ColumnProperties = ToV6(model.ColumnProperties),
                Supports = ToV6(model.Supports),
                LoadCases = loadCases,
                ULSLoadCombinations = ToV6(model.ULSLoadCombinations, loadCases),
                FireLoadCombinations = ToV6(model.FireLoadCombinations, loadCases),
                SLSLoadCombinations = ToV6(model.SLSLoadCombinations, loadCases)
            };

            return convertedModel;
        }

        /// <summary>
        /// The design code is passed to the V6 constructor rather than assigned as a property. The
        /// partial safety factors for steel, timber and concrete, together with CotTheta and
        /// RelativeHumidity, are copied unchanged. Only the design code and the service class need
        /// an enum mapping.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Settings.DesignSettings ToV6(this DaldaVo.Library.V5.Models.Settings.DesignSettings designSettings)
        {
            return new DaldaVo.Library.V6.Models.Settings.DesignSettings(designSettings.DesignCode.ToV6())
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
                RelativeHumidity = designSettings.RelativeHumidity
            };
        }

        /// <summary>
        /// Maps the three listed design codes with a chain of comparisons. Any other V5 value, for
        /// example an integer cast to the enum type, reaches the throw instead of being passed
        /// through with a default.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.DesignCode ToV6(this DaldaVo.Library.V5.Enums.DesignCode designCode)
        {
            if (designCode == DaldaVo.Library.V5.Enums.DesignCode.Eurocode)
                return DaldaVo.Library.V6.Enums.DesignCode.Eurocode;

            if (designCode == DaldaVo.Library.V5.Enums.DesignCode.EurocodeDKNA)
                return DaldaVo.Library.V6.Enums.DesignCode.EurocodeDKNA;

            if (designCode == DaldaVo.Library.V5.Enums.DesignCode.EurocodeSSNA)
                return DaldaVo.Library.V6.Enums.DesignCode.EurocodeSSNA;

            throw new Exception("Unable to convert design code");
        }

        /// <summary>
        /// One-to-one mapping of the three service classes. The discard arm turns an undefined
        /// value into an exception, so an unmapped value halts the conversion instead of silently
        /// becoming some other class.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.ServiceClass ToV6(this DaldaVo.Library.V5.Enums.ServiceClass serviceClass)
        {
            return serviceClass switch
            {
                DaldaVo.Library.V5.Enums.ServiceClass.ServiceClass1 => DaldaVo.Library.V6.Enums.ServiceClass.ServiceClass1,
                DaldaVo.Library.V5.Enums.ServiceClass.ServiceClass2 => DaldaVo.Library.V6.Enums.ServiceClass.ServiceClass2,
                DaldaVo.Library.V5.Enums.ServiceClass.ServiceClass3 => DaldaVo.Library.V6.Enums.ServiceClass.ServiceClass3,
                _ => throw new Exception("Unable to convert service class"),
            };
        }

        /// <summary>
        /// Text, image and flag properties are assigned straight across. Only the data-point
        /// collection needs its own converter, because its element type differs between the two
        /// versions.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Settings.DocumentationSettings ToV6(this DaldaVo.Library.V5.Models.Settings.DocumentationSettings documentationSettings)
        {
            return new DaldaVo.Library.V6.Models.Settings.DocumentationSettings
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
                DataPoints = ToV6(documentationSettings.DataPoints)
            };
        }

        /// <summary>
        /// Builds a new V6 collection and adds the converted points in the order the V5 collection
        /// enumerates them. An empty input gives an empty collection, and a null input throws
        /// NullReferenceException at the foreach.
        /// </summary>
        private static DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Settings.DataPoint> ToV6(this DaldaVo.Library.V5.Models.PropertyChangedCollection<DaldaVo.Library.V5.Models.Settings.DataPoint> dataPoints)
        {
            var convertedDataPoints = new DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Settings.DataPoint>();

            foreach (var dp in dataPoints)
            {
                convertedDataPoints.Add(ToV6(dp));
            }

            return convertedDataPoints;
        }

        /// <summary>
        /// Only Location reaches the V6 data point, through its constructor; no other state on the
        /// V5 point is read.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Settings.DataPoint ToV6(this DaldaVo.Library.V5.Models.Settings.DataPoint dataPoint)
        {
            return new DaldaVo.Library.V6.Models.Settings.DataPoint(dataPoint.Location);
        }

        /// <summary>
        /// The strong-axis restraint flag and the twist restraint flag are copied unchanged. The
        /// weak-axis restraint is a V5 enum, and both load attack points are V5 enums too, so each
        /// of these three goes through its own converter.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Settings.BucklingSettings ToV6(this DaldaVo.Library.V5.Models.Settings.BucklingSettings bucklingSettings)
        {
            return new DaldaVo.Library.V6.Models.Settings.BucklingSettings
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                TwistRestrained = bucklingSettings.TwistRestrained,
                StrongAxisLoadAttackPoint = bucklingSettings.StrongAxisLoadAttackPoint.ToV6(),
                WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV6(),
                WeakAxisLoadAttackPoint = bucklingSettings.WeakAxisLoadAttackPoint.ToV6()
            };
        }

        /// <summary>
        /// Maps the four restraint members by name. A value outside them throws, so the weak-axis
        /// restraint cannot be carried over as some other restraint.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.WeakAxisRestraint ToV6(this DaldaVo.Library.V5.Enums.WeakAxisRestraint weakAxisRestraint)
        {
            return weakAxisRestraint switch
            {
                DaldaVo.Library.V5.Enums.WeakAxisRestraint.Free => DaldaVo.Library.V6.Enums.WeakAxisRestraint.Free,
                DaldaVo.Library.V5.Enums.WeakAxisRestraint.Restraint => DaldaVo.Library.V6.Enums.WeakAxisRestraint.Restraint,
                DaldaVo.Library.V5.Enums.WeakAxisRestraint.TopRestraint => DaldaVo.Library.V6.Enums.WeakAxisRestraint.TopRestraint,
                DaldaVo.Library.V5.Enums.WeakAxisRestraint.BottomRestraint => DaldaVo.Library.V6.Enums.WeakAxisRestraint.BottomRestraint,
                _ => throw new Exception("Unable to convert weak axis restrant"),
            };
        }

        /// <summary>
        /// Maps top, middle and bottom one to one, and any other value throws. The converter serves
        /// both the strong-axis and the weak-axis attack point.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.LoadAttackPoint ToV6(this DaldaVo.Library.V5.Enums.LoadAttackPoint loadAttackPoint)
        {
            return loadAttackPoint switch
            {
                DaldaVo.Library.V5.Enums.LoadAttackPoint.Top => DaldaVo.Library.V6.Enums.LoadAttackPoint.Top,
                DaldaVo.Library.V5.Enums.LoadAttackPoint.Middle => DaldaVo.Library.V6.Enums.LoadAttackPoint.Middle,
                DaldaVo.Library.V5.Enums.LoadAttackPoint.Bottom => DaldaVo.Library.V6.Enums.LoadAttackPoint.Bottom,
                _ => throw new Exception("Unable to convert load attack point"),
            };
        }

        /// <summary>
        /// The four side-exposure flags, the fire time and the steel temperature are copied
        /// directly. Only the steel calculation method is an enum that needs conversion.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Settings.FireSettings ToV6(this DaldaVo.Library.V5.Models.Settings.FireSettings fireSettings)
        {
            return new DaldaVo.Library.V6.Models.Settings.FireSettings
            {
                BottomFireExposed = fireSettings.BottomFireExposed,
                FireTime = fireSettings.FireTime,
                LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                RightSideFireExposed = fireSettings.RightSideFireExposed,
                SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV6(),
                SteelFireTemperature = fireSettings.SteelFireTemperature,
                TopFireExposed = fireSettings.TopFireExposed
            };
        }

        /// <summary>
        /// Two members, FireTime and FireTemperature, map across; any other value throws.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.SteelFireCalculationMethod ToV6(this DaldaVo.Library.V5.Enums.SteelFireCalculationMethod steelFireCalculationMethod)
        {
            return steelFireCalculationMethod switch
            {
                DaldaVo.Library.V5.Enums.SteelFireCalculationMethod.FireTime => DaldaVo.Library.V6.Enums.SteelFireCalculationMethod.FireTime,
                DaldaVo.Library.V5.Enums.SteelFireCalculationMethod.FireTemperature => DaldaVo.Library.V6.Enums.SteelFireCalculationMethod.FireTemperature,
                _ => throw new Exception("Unable to convert steel fire calculation"),
            };
        }

        /// <summary>
        /// The declared parameter type is the V5 base class, so the subtype is picked at run time
        /// with type patterns and forwarded to the matching overload. A null value matches no type
        /// pattern, so it falls to the discard arm and throws, as does any other subtype.
        /// </summary>
        private static DaldaVo.Library.V6.Models.ColumnProperties.ColumnProperties ToV6(this DaldaVo.Library.V5.Models.ColumnProperties.ColumnProperties columnProperties)
        {
            return columnProperties switch
            {
                DaldaVo.Library.V5.Models.ColumnProperties.SteelColumnProperties steelColumnProperties => steelColumnProperties.ToV6(),
                DaldaVo.Library.V5.Models.ColumnProperties.TimberColumnProperties timberColumnProperties => timberColumnProperties.ToV6(),
                DaldaVo.Library.V5.Models.ColumnProperties.ConcreteColumnProperties concreteColumnProperties => concreteColumnProperties.ToV6(),
                _ => throw new Exception("Unable to convert beam properties"),
            };
        }

        /// <summary>
        /// The section name is copied as-is, and the steel grade goes through the dispatcher that
        /// separates custom grades from standard ones.
        /// </summary>
        private static DaldaVo.Library.V6.Models.ColumnProperties.SteelColumnProperties ToV6(this DaldaVo.Library.V5.Models.ColumnProperties.SteelColumnProperties steelColumnProperties)
        {
            return new DaldaVo.Library.V6.Models.ColumnProperties.SteelColumnProperties
            {
                SectionName = steelColumnProperties.SectionName,
                SteelGrade = steelColumnProperties.SteelGrade.ToV6()
            };
        }

        /// <summary>
        /// Dispatches on the runtime grade type. Custom grades are rebuilt from their numeric
        /// values, while standard grades are matched against the predefined V6 grades. A null grade
        /// or an unknown subtype reaches the discard arm and throws.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Steel.SteelGrade ToV6(this DaldaVo.Library.V5.Models.Materials.Steel.SteelGrade steelGrade)
        {
            return steelGrade switch
            {
                DaldaVo.Library.V5.Models.Materials.Steel.CustomSteelGrade custom => custom.ToV6(),
                DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade standard => standard.ToV6(),
                _ => throw new Exception("Unable to convert steel grade"),
            };
        }

        /// <summary>
        /// Only YieldStress and YoungsModulus are transferred to the new V6 custom grade.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Steel.CustomSteelGrade ToV6(this DaldaVo.Library.V5.Models.Materials.Steel.CustomSteelGrade customSteelGrade)
        {
            return new DaldaVo.Library.V6.Models.Materials.Steel.CustomSteelGrade
            {
                YieldStress = customSteelGrade.YieldStress,
                YoungsModulus = customSteelGrade.YoungsModulus,
            };
        }

        /// <summary>
        /// Compares the input with each predefined V5 grade using == and returns the V6 grade of
        /// the same name; for example, V5 S355 gives V6 S355. Because the result is one of the
        /// predefined V6 grades, every column converted with the same standard grade receives the
        /// same V6 grade instance. A grade equal to none of the six listed ones throws.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Steel.StandardSteelGrade ToV6(this DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade standardSteelGrade)
        {
            if (standardSteelGrade == DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade.S235)
                return DaldaVo.Library.V6.Models.Materials.Steel.StandardSteelGrade.S235;

            if (standardSteelGrade == DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade.S275)
                return DaldaVo.Library.V6.Models.Materials.Steel.StandardSteelGrade.S275;

            if (standardSteelGrade == DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade.S355)
                return DaldaVo.Library.V6.Models.Materials.Steel.StandardSteelGrade.S355;

            if (standardSteelGrade == DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade.S420)
                return DaldaVo.Library.V6.Models.Materials.Steel.StandardSteelGrade.S420;

            if (standardSteelGrade == DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade.S450)
                return DaldaVo.Library.V6.Models.Materials.Steel.StandardSteelGrade.S450;

            if (standardSteelGrade == DaldaVo.Library.V5.Models.Materials.Steel.StandardSteelGrade.S460)
                return DaldaVo.Library.V6.Models.Materials.Steel.StandardSteelGrade.S460;

            throw new Exception("Unable to convert standard steel grade");
        }

        /// <summary>
        /// The section name is copied unchanged, and the timber grade is dispatched on custom
        /// versus standard.
        /// </summary>
        private static DaldaVo.Library.V6.Models.ColumnProperties.TimberColumnProperties ToV6(this DaldaVo.Library.V5.Models.ColumnProperties.TimberColumnProperties timberColumnProperties)
        {
            return new DaldaVo.Library.V6.Models.ColumnProperties.TimberColumnProperties
            {
                SectionName = timberColumnProperties.SectionName,
                TimberGrade = timberColumnProperties.TimberGrade.ToV6()
            };
        }

        /// <summary>
        /// Same dispatch shape as for steel: custom grades are rebuilt field by field, standard
        /// grades are mapped to the predefined V6 grades, and anything else, null included, throws.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Timber.TimberGrade ToV6(this DaldaVo.Library.V5.Models.Materials.Timber.TimberGrade timberGrade)
        {
            return timberGrade switch
            {
                DaldaVo.Library.V5.Models.Materials.Timber.CustomTimberGrade custom => custom.ToV6(),
                DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade standard => standard.ToV6(),
                _ => throw new Exception("Unable to convert timber grade"),
            };
        }

        /// <summary>
        /// Copies every density, strength and stiffness value one to one. Type is the only member
        /// that is converted, from the V5 timber-type enum to the V6 one.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Timber.CustomTimberGrade ToV6(this DaldaVo.Library.V5.Models.Materials.Timber.CustomTimberGrade customTimberGrade)
        {
            return new DaldaVo.Library.V6.Models.Materials.Timber.CustomTimberGrade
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
        }

        /// <summary>
        /// Solid timber and glulam map across, and any other value throws.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.TimberType ToV6(this DaldaVo.Library.V5.Enums.TimberType timberType)
        {
            return timberType switch
            {
                DaldaVo.Library.V5.Enums.TimberType.SolidTimber => DaldaVo.Library.V6.Enums.TimberType.SolidTimber,
                DaldaVo.Library.V5.Enums.TimberType.Glulam => DaldaVo.Library.V6.Enums.TimberType.Glulam,
                _ => throw new Exception("Unable to convert timber type"),
            };
        }

        /// <summary>
        /// Compares the input with each predefined V5 grade, the C classes first and then the GL
        /// classes, and returns the V6 grade of the same name; for example, V5 GL24h gives V6
        /// GL24h. A grade equal to none of the ten listed ones throws.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade ToV6(this DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade standardTimberGrade)
        {
            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.C14)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.C14;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.C18)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.C18;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.C24)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.C24;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.C30)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.C30;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.GL24c)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.GL24c;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.GL24h)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.GL24h;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.GL28c)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.GL28c;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.GL28h)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.GL28h;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.GL30c)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.GL30c;

            if (standardTimberGrade == DaldaVo.Library.V5.Models.Materials.Timber.StandardTimberGrade.GL30h)
                return DaldaVo.Library.V6.Models.Materials.Timber.StandardTimberGrade.GL30h;

            throw new Exception("Unable to convert standard timber grade");
        }

        /// <summary>
        /// Every V5 concrete column becomes a V6 RectangularConcreteColumnProperties, returned
        /// through the base-typed signature. Width, depth, cover, and the rebar counts and
        /// diameters are copied directly. Strength class, longitudinal reinforcement and stirrups
        /// go through their own converters.
        /// </summary>
        private static DaldaVo.Library.V6.Models.ColumnProperties.ConcreteColumnProperties ToV6(this DaldaVo.Library.V5.Models.ColumnProperties.ConcreteColumnProperties concreteColumnProperties)
        {
            // Stirrups may be null here, because its converter returns null for a null input; the
            // other two converted members throw on null instead.
            return new DaldaVo.Library.V6.Models.ColumnProperties.RectangularConcreteColumnProperties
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
        /// Dispatches on the runtime strength-class type. A custom class is rebuilt from its
        /// values, and a standard class is looked up by name; a null value or any other subtype
        /// throws.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Concrete.ConcreteStrengthClass ToV6(this DaldaVo.Library.V5.Models.Materials.Concrete.ConcreteStrengthClass concreteStrengthClass)
        {
            return concreteStrengthClass switch
            {
                DaldaVo.Library.V5.Models.Materials.Concrete.CustomConcreteStrengthClass custom => custom.ToV6(),
                DaldaVo.Library.V5.Models.Materials.Concrete.StandardConcreteStrengthClass standard => standard.ToV6(),
                _ => throw new Exception("Unable to convert concrete strength class"),
            };
        }

        /// <summary>
        /// Aggregate size and compressive strength are copied directly, while the aggregate type
        /// and the cement class are V5 enums mapped through their own converters.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Concrete.CustomConcreteStrengthClass ToV6(this DaldaVo.Library.V5.Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass)
        {
            return new DaldaVo.Library.V6.Models.Materials.Concrete.CustomConcreteStrengthClass
            {
                AggregateSize = customConcreteStrengthClass.AggregateSize,
                AggregateType = customConcreteStrengthClass.AggregateType.ToV6(),
                CementClass = customConcreteStrengthClass.CementClass.ToV6(),
                CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
            };
        }

        /// <summary>
        /// The three cement classes S, N and R map one to one, and any other value throws.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.CementClass ToV6(this DaldaVo.Library.V5.Enums.CementClass cementClass)
        {
            return cementClass switch
            {
                DaldaVo.Library.V5.Enums.CementClass.ClassS => DaldaVo.Library.V6.Enums.CementClass.ClassS,
                DaldaVo.Library.V5.Enums.CementClass.ClassN => DaldaVo.Library.V6.Enums.CementClass.ClassN,
                DaldaVo.Library.V5.Enums.CementClass.ClassR => DaldaVo.Library.V6.Enums.CementClass.ClassR,
                _ => throw new Exception("Unable to convert cement class"),
            };
        }

        /// <summary>
        /// Siliceous and calcareous map across, and any other value throws.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.ConcreteAggregate ToV6(this DaldaVo.Library.V5.Enums.ConcreteAggregate concreteAggregate)
        {
            return concreteAggregate switch
            {
                DaldaVo.Library.V5.Enums.ConcreteAggregate.Siliceous => DaldaVo.Library.V6.Enums.ConcreteAggregate.Siliceous,
                DaldaVo.Library.V5.Enums.ConcreteAggregate.Calcareous => DaldaVo.Library.V6.Enums.ConcreteAggregate.Calcareous,
                _ => throw new Exception("Unable to convert concrete aggregate"),
            };
        }

        /// <summary>
        /// Looks up the V5 class by its Name string and constructs a new V6 class from the same
        /// name, rather than returning a shared predefined instance. The string switch is an exact,
        /// case-sensitive match, so any name that is not listed throws before anything is built.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass ToV6(this DaldaVo.Library.V5.Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass)
        {
            DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass converted
                = standardConcreteStrengthClass.Name switch
                {
                    "C12" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C12"),
                    "C16" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C16"),
                    "C20" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C20"),
                    "C25" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C25"),
                    "C30" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C30"),
                    "C35" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C35"),
                    "C40" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C40"),
                    "C45" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C45"),
                    "C50" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C50"),
                    "C55" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C55"),
                    "C60" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C60"),
                    "C70" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C70"),
                    "C80" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C80"),
                    "C90" => new DaldaVo.Library.V6.Models.Materials.Concrete.StandardConcreteStrengthClass("C90"),
                    _ => throw new Exception("Unable to convert standard concrete strength class")
                };
            // The constructor takes only the name, so the aggregate size is set afterwards. For
            // example, a V5 class named C30 becomes a new V6 C30 that carries the V5 aggregate
            // size. No other V5 property is read by this converter.
            converted.AggregateSize = standardConcreteStrengthClass.AggregateSize;

            return converted;
        }

        /// <summary>
        /// Dispatches on the runtime reinforcement type. It is used both for the column's
        /// longitudinal reinforcement and for the stirrup material. A null value or an unknown
        /// subtype reaches the discard arm and throws.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Concrete.Reinforcement ToV6(this DaldaVo.Library.V5.Models.Materials.Concrete.Reinforcement reinforcement)
        {
            return reinforcement switch
            {
                DaldaVo.Library.V5.Models.Materials.Concrete.CustomReinforcement custom => custom.ToV6(),
                DaldaVo.Library.V5.Models.Materials.Concrete.StandardReinforcement standard => standard.ToV6(),
                _ => throw new Exception("Unable to convert reinforcement"),
            };
        }

        /// <summary>
        /// YieldStrength and YoungsModulus are copied, and the reinforcement type enum is mapped
        /// through its converter.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Concrete.CustomReinforcement ToV6(this DaldaVo.Library.V5.Models.Materials.Concrete.CustomReinforcement customReinforcement)
        {
            return new DaldaVo.Library.V6.Models.Materials.Concrete.CustomReinforcement
            {
                Type = customReinforcement.Type.ToV6(),
                YieldStrength = customReinforcement.YieldStrength,
                YoungsModulus = customReinforcement.YoungsModulus
            };
        }

        /// <summary>
        /// Hot-rolled, cold-worked and quenched map across, and any other value throws.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.ReinforcementType ToV6(this DaldaVo.Library.V5.Enums.ReinforcementType reinforcementType)
        {
            return reinforcementType switch
            {
                DaldaVo.Library.V5.Enums.ReinforcementType.HotRolled => DaldaVo.Library.V6.Enums.ReinforcementType.HotRolled,
                DaldaVo.Library.V5.Enums.ReinforcementType.ColdWorked => DaldaVo.Library.V6.Enums.ReinforcementType.ColdWorked,
                DaldaVo.Library.V5.Enums.ReinforcementType.Quenched => DaldaVo.Library.V6.Enums.ReinforcementType.Quenched,
                _ => throw new Exception("Unable to convert reinforcement type"),
            };
        }

        /// <summary>
        /// Compares the input with the two predefined V5 reinforcements, Y and K, using ==, and
        /// returns the V6 counterpart. Anything else throws.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Concrete.StandardReinforcement ToV6(this DaldaVo.Library.V5.Models.Materials.Concrete.StandardReinforcement standardReinforcement)
        {
            if (standardReinforcement == DaldaVo.Library.V5.Models.Materials.Concrete.StandardReinforcement.Y)
                return DaldaVo.Library.V6.Models.Materials.Concrete.StandardReinforcement.Y;

            if (standardReinforcement == DaldaVo.Library.V5.Models.Materials.Concrete.StandardReinforcement.K)
                return DaldaVo.Library.V6.Models.Materials.Concrete.StandardReinforcement.K;

            throw new Exception("Unable to convert standard reinforcement");
        }

        /// <summary>
        /// The only converter here that accepts null: a column without stirrups converts to null
        /// instead of throwing. Otherwise the diameter and spacing are copied, and the material
        /// goes through the reinforcement dispatcher.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Materials.Concrete.Stirrups ToV6(this DaldaVo.Library.V5.Models.Materials.Concrete.Stirrups stirrups)
        {
            if (stirrups == null)
                return null;

            return new DaldaVo.Library.V6.Models.Materials.Concrete.Stirrups
            {
                Diameter = stirrups.Diameter,
                Material = stirrups.Material.ToV6(),
                Spacing = stirrups.Spacing
            };
        }

        /// <summary>
        /// Builds a new support collection in the source enumeration order. An empty input gives an
        /// empty collection.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Supports.SupportCollection ToV6(this DaldaVo.Library.V5.Models.Supports.SupportCollection supports)
        {
            var convertedSupports = new DaldaVo.Library.V6.Models.Supports.SupportCollection();

            foreach (var support in supports)
            {
                convertedSupports.Add(ToV6(support));
            }

            return convertedSupports;
        }

        /// <summary>
        /// Comment and Location are copied directly. Each of the six support-condition properties,
        /// deflection and rotation about both axes plus elongation and torsion, is converted
        /// separately through the support-condition converter.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Supports.Support ToV6(this DaldaVo.Library.V5.Models.Supports.Support support)
        {
            return new DaldaVo.Library.V6.Models.Supports.Support
            {
                Comment = support.Comment,
                Location = support.Location,
                WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV6(),
                StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV6(),
                StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV6(),
                WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV6(),
                ElongationSupport = support.ElongationSupport.ToV6(),
                TorsionSupport = support.TorsionSupport.ToV6(),
            };
        }

        /// <summary>
        /// Spring conditions keep their stiffness through a dedicated overload. Every other
        /// condition collapses to the V6 base class built with a single flag, which is true when
        /// the V5 Type is Fixed and false for any other type. The spring arm must stay ahead of the
        /// discard arm, because the discard matches everything. A null condition reaches the
        /// discard arm and throws NullReferenceException when Type is read.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Supports.SupportCondition ToV6(this DaldaVo.Library.V5.Models.Supports.SupportCondition supportCondition)
        {
            return supportCondition switch
            {
                DaldaVo.Library.V5.Models.Supports.SpringSupportCondition springCondition => springCondition.ToV6(),
                _ => new DaldaVo.Library.V6.Models.Supports.SupportCondition(supportCondition.Type == DaldaVo.Library.V5.Enums.SupportConditionType.Fixed),
            };
        }

        /// <summary>
        /// Only the spring stiffness is passed on, through the constructor.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Supports.SpringSupportCondition ToV6(this DaldaVo.Library.V5.Models.Supports.SpringSupportCondition springSupportCondition)
        {
            return new DaldaVo.Library.V6.Models.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
        }

        /// <summary>
        /// Keeps the V5 order of the load cases. The result is the lookup source for every
        /// load-combination conversion, so it must be fully built before any combination is
        /// converted.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Loads.LoadCaseCollection ToV6(this DaldaVo.Library.V5.Models.Loads.LoadCaseCollection loadCases)
        {
            DaldaVo.Library.V6.Models.Loads.LoadCaseCollection convertedLoadCases = new DaldaVo.Library.V6.Models.Loads.LoadCaseCollection();

            foreach (var loadCase in loadCases)
            {
                convertedLoadCases.Add(ToV6(loadCase));
            }

            return convertedLoadCases;
        }

        /// <summary>
        /// Each of the three load lists goes into a fresh V6 collection through its own converter.
        /// The name, the self-weight flag and Psi2 are copied directly, and the duration is mapped
        /// to the V6 enum.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Loads.LoadCase ToV6(this DaldaVo.Library.V5.Models.Loads.LoadCase loadCase)
        {
            return new DaldaVo.Library.V6.Models.Loads.LoadCase
            {
                Name = loadCase.Name,
                IncludeSelfWeight = loadCase.IncludeSelfWeight,
                DistributedLoads = ToV6(loadCase.DistributedLoads),
                PointLoads = ToV6(loadCase.PointLoads),
                NormalPointLoads = ToV6(loadCase.NormalPointLoads),
                Duration = ToV6(loadCase.Duration),
                Psi2 = loadCase.Psi2
            };
        }

        /// <summary>
        /// Maps the five duration members by name, LongTerms included; any other value throws.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.LoadDuration ToV6(this DaldaVo.Library.V5.Enums.LoadDuration loadDuration)
        {
            return loadDuration switch
            {
                DaldaVo.Library.V5.Enums.LoadDuration.Permanent => DaldaVo.Library.V6.Enums.LoadDuration.Permanent,
                DaldaVo.Library.V5.Enums.LoadDuration.LongTerms => DaldaVo.Library.V6.Enums.LoadDuration.LongTerms,
                DaldaVo.Library.V5.Enums.LoadDuration.MediumTerm => DaldaVo.Library.V6.Enums.LoadDuration.MediumTerm,
                DaldaVo.Library.V5.Enums.LoadDuration.ShortTerm => DaldaVo.Library.V6.Enums.LoadDuration.ShortTerm,
                DaldaVo.Library.V5.Enums.LoadDuration.Instantaneous => DaldaVo.Library.V6.Enums.LoadDuration.Instantaneous,
                _ => throw new Exception("Unable to convert load duration"),
            };
        }

        /// <summary>
        /// Converts each point load in enumeration order into a new V6 collection.
        /// </summary>
        private static DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Loads.PointLoad> ToV6(this DaldaVo.Library.V5.Models.PropertyChangedCollection<DaldaVo.Library.V5.Models.Loads.PointLoad> pointLoads)
        {
            var convertedPointLoads = new DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Loads.PointLoad>();

            foreach (var pointLoad in pointLoads)
            {
                convertedPointLoads.Add(ToV6(pointLoad));
            }

            return convertedPointLoads;
        }

        /// <summary>
        /// Copies the comment, the location, and the loads and moments about both axes unchanged;
        /// no value is rescaled.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Loads.PointLoad ToV6(this DaldaVo.Library.V5.Models.Loads.PointLoad pointLoad)
        {
            return new Library.V6.Models.Loads.PointLoad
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
        /// Converts each normal point load in enumeration order into a new V6 collection.
        /// </summary>
        private static DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Loads.NormalPointLoad> ToV6(this DaldaVo.Library.V5.Models.PropertyChangedCollection<DaldaVo.Library.V5.Models.Loads.NormalPointLoad> normalPointLoads)
        {
            var convertedNormalPointLoads = new DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Loads.NormalPointLoad>();

            foreach (var pointLoad in normalPointLoads)
            {
                convertedNormalPointLoads.Add(ToV6(pointLoad));
            }

            return convertedNormalPointLoads;
        }

        /// <summary>
        /// The normal load and both eccentricities are copied unchanged, together with the location
        /// and the comment.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Loads.NormalPointLoad ToV6(this DaldaVo.Library.V5.Models.Loads.NormalPointLoad normalPointLoad)
        {
            return new Library.V6.Models.Loads.NormalPointLoad
            {
                Location = normalPointLoad.Location,
                NormalLoad = normalPointLoad.NormalLoad,
                StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
                WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
                Comment = normalPointLoad.Comment
            };
        }

        /// <summary>
        /// Converts each distributed load in enumeration order into a new V6 collection.
        /// </summary>
        private static DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Loads.DistributedLoad> ToV6(this DaldaVo.Library.V5.Models.PropertyChangedCollection<DaldaVo.Library.V5.Models.Loads.DistributedLoad> distributedLoads)
        {
            var convertedDistributedLoads = new DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.Loads.DistributedLoad>();

            foreach (var distributedLoad in distributedLoads)
            {
                convertedDistributedLoads.Add(ToV6(distributedLoad));
            }

            return convertedDistributedLoads;
        }

        /// <summary>
        /// DistributedNormalLoad is assigned directly, while the strong-axis value, the weak-axis
        /// value and the location are each rebuilt as new V6 objects through their own converters.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Loads.DistributedLoad ToV6(this DaldaVo.Library.V5.Models.Loads.DistributedLoad distributedLoad)
        {
            return new Library.V6.Models.Loads.DistributedLoad
            {
                Comment = distributedLoad.Comment,
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
                DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV6(),
                DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV6(),
                Location = distributedLoad.Location.ToV6()
            };
        }

        /// <summary>
        /// Copies the Start and End magnitudes into a new V6 value object.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Loads.DistributedLoadValue ToV6(this DaldaVo.Library.V5.Models.Loads.DistributedLoadValue distributedLoadValue)
        {
            return new DaldaVo.Library.V6.Models.Loads.DistributedLoadValue
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
        }

        /// <summary>
        /// Copies the Start and End positions of the load's location into a new V6 location object.
        /// </summary>
        private static DaldaVo.Library.V6.Models.Loads.DistributedLoadLocation ToV6(this DaldaVo.Library.V5.Models.Loads.DistributedLoadLocation distributedLoadValue)
        {
            return new DaldaVo.Library.V6.Models.Loads.DistributedLoadLocation
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
        }

        /// <summary>
        /// Serves both the ULS and the fire combinations. Each combination is converted in order
        /// and receives the same load-case sequence for resolving its references.
        /// </summary>
        private static DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.LoadCombinations.LoadCombination> ToV6(this DaldaVo.Library.V5.Models.PropertyChangedCollection<DaldaVo.Library.V5.Models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<DaldaVo.Library.V6.Models.Loads.LoadCase> loadCases)
        {
            var convertedLoadCombinations = new DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                convertedLoadCombinations.Add(ToV6(loadCombination, loadCases));
            }

            return convertedLoadCombinations;
        }

        /// <summary>
        /// Factors are resolved against the already converted load cases instead of converting the
        /// V5 load case again. Several combinations that use the same load case therefore all refer
        /// to one V6 object.
        /// </summary>
        private static DaldaVo.Library.V6.Models.LoadCombinations.LoadCombination ToV6(this DaldaVo.Library.V5.Models.LoadCombinations.LoadCombination loadCombination, IEnumerable<DaldaVo.Library.V6.Models.Loads.LoadCase> loadCases)
        {
            return new DaldaVo.Library.V6.Models.LoadCombinations.LoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = ToV6(loadCombination.LoadCasesAndFactors, loadCases),
                Imperfection = ToV6(loadCombination.Imperfection)
            };
        }

        /// <summary>
        /// A classic switch statement with the same effect as the switch expressions above: None,
        /// StrongAxis and WeakAxis map across, and the default case throws.
        /// </summary>
        private static DaldaVo.Library.V6.Enums.ImperfectionType ToV6(this DaldaVo.Library.V5.Enums.ImperfectionType imperfectionType)
        {
            switch (imperfectionType)
            {
                case DaldaVo.Library.V5.Enums.ImperfectionType.None:
                    return DaldaVo.Library.V6.Enums.ImperfectionType.None;
                case DaldaVo.Library.V5.Enums.ImperfectionType.StrongAxis:
                    return DaldaVo.Library.V6.Enums.ImperfectionType.StrongAxis;
                case DaldaVo.Library.V5.Enums.ImperfectionType.WeakAxis:
                    return DaldaVo.Library.V6.Enums.ImperfectionType.WeakAxis;
                default:
                    throw new Exception("Unable to convert imperfection type");
            }
        }

        /// <summary>
        /// Converts each load-case/factor pair in order, passing along the converted load cases
        /// that each pair is resolved against.
        /// </summary>
        private static DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.LoadCombinations.LoadCaseAndFactor> ToV6(this DaldaVo.Library.V5.Models.PropertyChangedCollection<DaldaVo.Library.V5.Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<DaldaVo.Library.V6.Models.Loads.LoadCase> loadCases)
        {
            var convertedLoadCaseAndFactors = new DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.LoadCombinations.LoadCaseAndFactor>();

            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                convertedLoadCaseAndFactors.Add(ToV6(loadCaseAndFactor, loadCases));
            }

            return convertedLoadCaseAndFactors;
        }

        /// <summary>
        /// Carries the factor over unchanged and replaces the V5 load case with the V6 one that has
        /// the same name.
        /// </summary>
        private static DaldaVo.Library.V6.Models.LoadCombinations.LoadCaseAndFactor ToV6(this DaldaVo.Library.V5.Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<DaldaVo.Library.V6.Models.Loads.LoadCase> loadCases)
        {
            // Matches by Name with First, so with two load cases of equal name the earlier one
            // wins. A name with no match throws InvalidOperationException, which aborts the whole
            // model conversion. A pair whose LoadCase is null throws NullReferenceException when
            // its Name is read. Example: a factor of 1.35 on the V5 case named Dead yields a V6
            // pair with factor 1.35 that refers to the V6 case named Dead. The search scans the
            // sequence again for every pair.
            var correctLoadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
            return new DaldaVo.Library.V6.Models.LoadCombinations.LoadCaseAndFactor
            {
                Factor = loadCaseAndFactor.Factor,
                LoadCase = correctLoadCase
            };
        }

        /// <summary>
        /// Same loop as the general combination list, but typed for SLS combinations so that their
        /// extra properties reach the SLS overload.
        /// </summary>
        private static DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.LoadCombinations.SLSLoadCombination> ToV6(this DaldaVo.Library.V5.Models.PropertyChangedCollection<DaldaVo.Library.V5.Models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<DaldaVo.Library.V6.Models.Loads.LoadCase> loadCases)
        {
            var convertedLoadCombinations = new DaldaVo.Library.V6.Models.PropertyChangedCollection<DaldaVo.Library.V6.Models.LoadCombinations.SLSLoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                convertedLoadCombinations.Add(ToV6(loadCombination, loadCases));
            }

            return convertedLoadCombinations;
        }

        /// <summary>
        /// Copies the deflection, crack-width and relative-stress checks and limits, the final
        /// deflection check and Psi2. The factors are resolved through the same name lookup as for
        /// ULS and fire combinations, and the imperfection enum is mapped.
        /// </summary>
        private static DaldaVo.Library.V6.Models.LoadCombinations.SLSLoadCombination ToV6(this DaldaVo.Library.V5.Models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<DaldaVo.Library.V6.Models.Loads.LoadCase> loadCases)
        {
            return new DaldaVo.Library.V6.Models.LoadCombinations.SLSLoadCombination
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = ToV6(loadCombination.LoadCasesAndFactors, loadCases),
                DeflectionCheck = loadCombination.DeflectionCheck,
                DeflectionLimit = loadCombination.DeflectionLimit,
                FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
                CrackWidthCheck = loadCombination.CrackWidthCheck,
                CrackWidthLimit = loadCombination.CrackWidthLimit,
                Psi2 = loadCombination.Psi2,
                RelativeStressCheck = loadCombination.RelativeStressCheck,
                RelativeStressLimit = loadCombination.RelativeStressLimit,
                Imperfection = ToV6(loadCombination.Imperfection)
            };
        }
    }
}
