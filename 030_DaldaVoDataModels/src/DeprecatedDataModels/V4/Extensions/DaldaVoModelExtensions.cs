/*
 * Converts a version 4 DaldaVoModel and everything it holds into the matching version 5 model by
 * building new V5 objects and copying values across. The internal ToV5 on the model is the entry
 * point. It hands each part to a private ToV5 overload, chosen by the part's V4 static type.
 * Polymorphic parts such as column properties, material grades and support conditions are then
 * dispatched again on their runtime subtype. Load cases are converted once, and that one
 * collection is passed down through every load-combination converter, which rebinds each factor to
 * the new load case with the same name. Any enum value, subtype or standard grade without a
 * mapping stops the conversion with an Exception whose message names the part.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Timber;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Supports;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Extensions
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using ColumnProperties = DaldaVo.DataModels.DeprecatedDataModels.V5.Models.ColumnProperties.ColumnProperties;
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Loads.LoadCase;
    /// <summary>
    /// Every converter shares the name ToV5, so overload resolution on the receiver's V4 type picks
    /// the right one. All of them are private except the model overload, which is the only way in
    /// from outside this class.
    /// </summary>
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// Converts the whole V4 model. Settings, column properties and supports do not depend on
        /// each other, so their order in the initializer does not matter. Only the three
        /// load-combination lists need the converted load cases.
        /// </summary>
        internal static DaldaVoModel ToV5(this Models.DaldaVoModel model)
        {
            // Converted into a local first so that the LoadCases property and all three
            // combination lists share one set of V5 LoadCase instances. Calling
            // model.LoadCases.ToV5() again inside each combination call would produce combinations
            // pointing at copies that are not stored in the model.
            var loadCases = model.LoadCases.ToV5();
            return new DaldaVoModel()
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
        }

        /// <summary>
        /// The design code is converted first because the V5 DesignSettings takes it as a
        /// constructor argument. The partial factors, cot theta and relative humidity are copied
        /// unchanged, and the service class goes through its own enum mapping.
        /// </summary>
        private static DesignSettings ToV5(
            this Models.Settings.DesignSettings designSettings)
        {
            return new DesignSettings(designSettings.DesignCode.ToV5())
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
        }

        /// <summary>
        /// Maps the two supported design codes by explicit comparison. Any other V4 value,
        /// including an integer cast to the enum that matches no member, throws a plain Exception.
        /// </summary>
        private static DesignCode ToV5(this Enums.DesignCode designCode)
        {
            if (designCode == Enums.DesignCode.Eurocode)
                return DesignCode.Eurocode;
            else if (designCode == Enums.DesignCode.EurocodeDKNA)
                return DesignCode.EurocodeDKNA;
            else throw new Exception("Unable to convert design");
        }

        private static ServiceClass ToV5(this Enums.ServiceClass serviceClass)
        {
            // The discard arm turns any unlisted value into an Exception. A service class added to
            // the V4 enum without a case here makes conversion throw for it.
            return serviceClass switch
            {
                Enums.ServiceClass.ServiceClass1 => ServiceClass.ServiceClass1,
                Enums.ServiceClass.ServiceClass2 => ServiceClass.ServiceClass2,
                Enums.ServiceClass.ServiceClass3 => ServiceClass.ServiceClass3,
                _ => throw new Exception("Unable to convert service class"),
            };
        }

        private static DocumentationSettings ToV5(
            this Models.Settings.DocumentationSettings documentationSettings)
        {
            // Copies the title, description, the nine header text slots, the header image and the
            // two display flags as they are. The data points are the only part rebuilt, through
            // the collection overload below.
            return new DocumentationSettings()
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
        }

        private static PropertyChangedCollection<DataPoint> ToV5(
            this Models.PropertyChangedCollection<Models.Settings.DataPoint> dataPoints)
        {
            // A fresh V5 collection is filled by adding each converted point in enumeration order,
            // so count and order are kept. An empty input yields an empty collection.
            var result = new PropertyChangedCollection<DataPoint>();

            foreach (var dataPoint in dataPoints)
            {
                result.Add(dataPoint.ToV5());
            }

            return result;
        }

        private static DataPoint ToV5(
            this Models.Settings.DataPoint dataPoint)
        {
            // Only Location is carried over. A new V5 DataPoint is constructed from it, so no
            // other state on the V4 point is read.
            return new DataPoint(dataPoint.Location);
        }

        private static BucklingSettings ToV5(
            this Models.Settings.BucklingSettings bucklingSettings)
        {
            // The strong-axis and twist flags are copied directly. WeakAxisRestrained is not a
            // flag copy: it goes through the four-state WeakAxisRestraint mapping, as the two load
            // attack points go through theirs.
            return new BucklingSettings()
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained, 
                TwistRestrained = bucklingSettings.TwistRestrained, 
                StrongAxisLoadAttackPoint = bucklingSettings.StrongAxisLoadAttackPoint.ToV5(),
                WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV5(), 
                WeakAxisLoadAttackPoint = bucklingSettings.WeakAxisLoadAttackPoint.ToV5()
            };
        }

        private static WeakAxisRestraint ToV5(
            this Enums.WeakAxisRestraint weakAxisRestraint)
        {
            // The four restraint states (free, full, top only, bottom only) map one to one by
            // name; anything else throws.
            return weakAxisRestraint switch
            {
                Enums.WeakAxisRestraint.Free => WeakAxisRestraint.Free,
                Enums.WeakAxisRestraint.Restraint => WeakAxisRestraint.Restraint,
                Enums.WeakAxisRestraint.TopRestraint => WeakAxisRestraint.TopRestraint,
                Enums.WeakAxisRestraint.BottomRestraint => WeakAxisRestraint.BottomRestraint,
                _ => throw new Exception("Unable to convert weak axis restrant"),
            };
        }

        private static LoadAttackPoint ToV5(this Enums.LoadAttackPoint loadAttackPoint)
        {
            // Top, Middle and Bottom map one to one; any other value throws.
            return loadAttackPoint switch
            {
                Enums.LoadAttackPoint.Top => LoadAttackPoint.Top,
                Enums.LoadAttackPoint.Middle => LoadAttackPoint.Middle,
                Enums.LoadAttackPoint.Bottom => LoadAttackPoint.Bottom,
                _ => throw new Exception("Unable to convert load attack point"),
            };
        }

        private static FireSettings ToV5(
            this Models.Settings.FireSettings fireSettings)
        {
            // The four side exposure flags, the fire time and the steel temperature are copied;
            // only the calculation method needs an enum mapping. Both the time and the temperature
            // are kept whichever method is selected.
            return new FireSettings()
            {
                BottomFireExposed = fireSettings.BottomFireExposed, 
                FireTime = fireSettings.FireTime, 
                LeftSideFireExposed = fireSettings.LeftSideFireExposed, 
                RightSideFireExposed = fireSettings.RightSideFireExposed, 
                SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV5(), 
                SteelFireTemperature = fireSettings.SteelFireTemperature, 
                TopFireExposed = fireSettings.TopFireExposed,
            };
        }

        private static SteelFireCalculationMethod ToV5(
            this Enums.SteelFireCalculationMethod steelFireCalculationMethod)
        {
            // Two-way mapping between calculating from the fire time and calculating from a given
            // temperature; other values throw.
            return steelFireCalculationMethod switch
            {
                Enums.SteelFireCalculationMethod.FireTime => SteelFireCalculationMethod.FireTime,
                Enums.SteelFireCalculationMethod.FireTemperature => SteelFireCalculationMethod.FireTemperature,
                _ => throw new Exception("Unable to convert steel fire calculation"),
            };
        }

        private static ColumnProperties ToV5(
            this Models.ColumnProperties.ColumnProperties columnProperties)
        {
            // Dispatches on the runtime subtype: steel, timber or concrete. A null value matches
            // none of the type patterns, so it reaches the discard arm and throws this Exception
            // rather than a NullReferenceException, as does any other subclass.
            return columnProperties switch
            {
                Models.ColumnProperties.SteelColumnProperties steelColumnProperties => steelColumnProperties.ToV5(),
                Models.ColumnProperties.TimberColumnProperties timberColumnProperties => timberColumnProperties.ToV5(),
                Models.ColumnProperties.ConcreteColumnProperties concreteColumnProperties => concreteColumnProperties.ToV5(),
                _ => throw new Exception("Unable to convert beam properties"),
            };
        }

        private static SteelColumnProperties ToV5(
            this Models.ColumnProperties.SteelColumnProperties steelColumnProperties)
        {
            // The section name is copied as text; the grade may be custom or standard and is
            // dispatched below.
            return new SteelColumnProperties()
            {
                SectionName = steelColumnProperties.SectionName, 
                SteelGrade = steelColumnProperties.SteelGrade.ToV5()
            };
        }

        private static SteelGrade ToV5(
            this Models.Materials.Steel.SteelGrade steelGrade)
        {
            // Custom grades are tested before standard ones; null or any other subtype throws.
            return steelGrade switch
            {
                Models.Materials.Steel.CustomSteelGrade customSteelGrade => customSteelGrade.ToV5(),
                Models.Materials.Steel.StandardSteelGrade standardSteelGrade => standardSteelGrade.ToV5(),
                _ => throw new Exception("Unable to convert steel grade"),
            };
        }

        private static CustomSteelGrade ToV5(
            this Models.Materials.Steel.CustomSteelGrade customSteelGrade)
        {
            // A custom steel grade is defined by yield stress and Young's modulus alone, and both
            // are copied unchanged.
            return new CustomSteelGrade()
            {
                YieldStress = customSteelGrade.YieldStress, 
                YoungsModulus = customSteelGrade.YoungsModulus
            };
        }

        private static StandardSteelGrade ToV5(
            this Models.Materials.Steel.StandardSteelGrade standardSteelGrade)
        {
            // Compares the input with == against each predefined V4 grade in turn and returns the
            // V5 counterpart of the first match; a V4 S355, for example, returns
            // StandardSteelGrade.S355. An instance equal to none of the six throws.
            if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S235)
                return StandardSteelGrade.S235;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S275)
                return StandardSteelGrade.S275;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S355)
                return StandardSteelGrade.S355;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S420)
                return StandardSteelGrade.S420;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S450)
                return StandardSteelGrade.S450;
            else if (standardSteelGrade == Models.Materials.Steel.StandardSteelGrade.S460)
                return StandardSteelGrade.S460;
            else throw new Exception("Unable to convert standard steel grade");
        }

        private static TimberColumnProperties ToV5(
            this Models.ColumnProperties.TimberColumnProperties timberColumnProperties)
        {
            // Same shape as the steel conversion: section name copied, grade dispatched on its
            // subtype.
            return new TimberColumnProperties()
            {
                SectionName = timberColumnProperties.SectionName, 
                TimberGrade = timberColumnProperties.TimberGrade.ToV5(),
            };
        }

        private static TimberGrade ToV5(
            this Models.Materials.Timber.TimberGrade timberGrade)
        {
            // Custom timber grades keep their full property set and standard ones map to
            // predefined V5 instances; null or other subtypes throw.
            return timberGrade switch
            {
                Models.Materials.Timber.CustomTimberGrade customTimberGrade => customTimberGrade.ToV5(),
                Models.Materials.Timber.StandardTimberGrade standardTimberGrade => standardTimberGrade.ToV5(),
                _ => throw new Exception("Unable to convert timber grade"),
            };
        }

        private static CustomTimberGrade ToV5(
            this Models.Materials.Timber.CustomTimberGrade customTimberGrade)
        {
            // Every strength, stiffness and density value is copied without change; the timber
            // type is the only field that goes through a mapping.
            return new CustomTimberGrade()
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
                YoungsModulus = customTimberGrade.YoungsModulus
            };
        }

        private static TimberType ToV5(
            this Enums.TimberType timberType)
        {
            // SolidTimber and Glulam are the only two types; anything else throws.
            return timberType switch
            {
                Enums.TimberType.SolidTimber => TimberType.SolidTimber,
                Enums.TimberType.Glulam => TimberType.Glulam,
                _ => throw new Exception("Unable to convert timber type"),
            };
        }

        private static StandardTimberGrade ToV5(
            this Models.Materials.Timber.StandardTimberGrade standardTimberGrade)
        {
            // Walks the ten predefined grades, four C grades and six GL grades, and returns the V5
            // instance for the first one equal to the input. If nothing matches, it throws.
            if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C14)
                return StandardTimberGrade.C14;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C18)
                return StandardTimberGrade.C18;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C24)
                return StandardTimberGrade.C24;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.C30)
                return StandardTimberGrade.C30;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL24c)
                return StandardTimberGrade.GL24c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL24h)
                return StandardTimberGrade.GL24h;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL28c)
                return StandardTimberGrade.GL28c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL28h)
                return StandardTimberGrade.GL28h;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL30c)
                return StandardTimberGrade.GL30c;
            else if (standardTimberGrade == Models.Materials.Timber.StandardTimberGrade.GL30h)
                return StandardTimberGrade.GL30h;
            else throw new Exception("Unable to convert standard timber grade");
        }

        private static ConcreteColumnProperties ToV5(
            this Models.ColumnProperties.ConcreteColumnProperties concreteColumnProperties)
        {
            // Width, depth, cover, bar diameters and bar counts are copied as they are. The
            // strength class, the longitudinal reinforcement and the stirrups each go through
            // their own converter.
            return new ConcreteColumnProperties()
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
        }

        private static ConcreteStrengthClass ToV5(
            this Models.Materials.Concrete.ConcreteStrengthClass concreteStrengthClass)
        {
            // Dispatches on custom versus standard strength class; null or an unknown subtype
            // throws.
            return concreteStrengthClass switch
            {
                Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass => customConcreteStrengthClass.ToV5(),
                Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass => standardConcreteStrengthClass.ToV5(),
                _ => throw new Exception("Unable to convert concrete strength class")
            };
        }

        private static CustomConcreteStrengthClass ToV5(
            this Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass)
        {
            // Aggregate size and compressive strength are copied unchanged; aggregate type and
            // cement class go through enum mappings.
            return new CustomConcreteStrengthClass()
            { 
                AggregateSize = customConcreteStrengthClass.AggregateSize, 
                AggregateType = customConcreteStrengthClass.AggregateType.ToV5(), 
                CementClass = customConcreteStrengthClass.CementClass.ToV5(), 
                CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
            };
        }

        private static CementClass ToV5(
            this Enums.CementClass cementClass)
        {
            // Cement classes S, N and R map by name; others throw.
            return cementClass switch
            {
                Enums.CementClass.ClassS => CementClass.ClassS,
                Enums.CementClass.ClassN => CementClass.ClassN,
                Enums.CementClass.ClassR => CementClass.ClassR,
                _ => throw new Exception("Unable to convert cement class"),
            };
        }

        private static ConcreteAggregate ToV5(
            this Enums.ConcreteAggregate concreteAggregate)
        {
            // Siliceous and calcareous are the two mapped aggregate kinds; others throw.
            return concreteAggregate switch
            {
                Enums.ConcreteAggregate.Siliceous => ConcreteAggregate.Siliceous,
                Enums.ConcreteAggregate.Calcareous => ConcreteAggregate.Calcareous,
                _ => throw new Exception("Unable to convert concrete aggregate"),
            };
        }

        private static StandardConcreteStrengthClass ToV5(
            this Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass)
        {
            // Unlike the steel and timber grades, standard concrete classes are matched on their
            // Name string, and a new V5 instance is constructed from the same name.
            StandardConcreteStrengthClass result;

            // Fourteen names from C12 to C90 are accepted. The string == comparison is ordinal and
            // case-sensitive, so "c30" throws, and so does a name outside the list such as "C65".
            if (standardConcreteStrengthClass.Name == "C12")
                result = new StandardConcreteStrengthClass("C12");
            else if (standardConcreteStrengthClass.Name == "C16")
                result = new StandardConcreteStrengthClass("C16");
            else if (standardConcreteStrengthClass.Name == "C20")
                result = new StandardConcreteStrengthClass("C20");
            else if (standardConcreteStrengthClass.Name == "C25")
                result = new StandardConcreteStrengthClass("C25");
            else if (standardConcreteStrengthClass.Name == "C30")
                result = new StandardConcreteStrengthClass("C30");
            else if (standardConcreteStrengthClass.Name == "C35")
                result = new StandardConcreteStrengthClass("C35");
            else if (standardConcreteStrengthClass.Name == "C40")
                result = new StandardConcreteStrengthClass("C40");
            else if (standardConcreteStrengthClass.Name == "C45")
                result = new StandardConcreteStrengthClass("C45");
            else if (standardConcreteStrengthClass.Name == "C50")
                result = new StandardConcreteStrengthClass("C50");
            else if (standardConcreteStrengthClass.Name == "C55")
                result = new StandardConcreteStrengthClass("C55");
            else if (standardConcreteStrengthClass.Name == "C60")
                result = new StandardConcreteStrengthClass("C60");
            else if (standardConcreteStrengthClass.Name == "C70")
                result = new StandardConcreteStrengthClass("C70");
            else if (standardConcreteStrengthClass.Name == "C80")
                result = new StandardConcreteStrengthClass("C80");
            else if (standardConcreteStrengthClass.Name == "C90")
                result = new StandardConcreteStrengthClass("C90");
            else throw new Exception("Unable to convert standard concrete strength class");

            // Aggregate size is the one value read from the V4 instance after the name. A standard
            // class therefore keeps the size that was set on it, while everything else on the
            // result is left as the V5 constructor set it for that name.
            result.AggregateSize = standardConcreteStrengthClass.AggregateSize;

            return result;
        }

        private static Reinforcement ToV5(
            this Models.Materials.Concrete.Reinforcement reinforcement)
        {
            // Handles longitudinal bars and stirrup material alike, custom before standard; null
            // or another subtype throws.
            return reinforcement switch
            {
                Models.Materials.Concrete.CustomReinforcement customReinforecment => customReinforecment.ToV5(),
                Models.Materials.Concrete.StandardReinforcement standardReinforecment => standardReinforecment.ToV5(),
                _ => throw new Exception("Unable to convert reinforcement"),
            };
        }

        private static CustomReinforcement ToV5(
            this Models.Materials.Concrete.CustomReinforcement customReinforcement)
        {
            // A custom reinforcement carries its production type plus yield strength and Young's
            // modulus.
            return new CustomReinforcement()
            {
                Type = customReinforcement.Type.ToV5(), 
                YieldStrength = customReinforcement.YieldStrength, 
                YoungsModulus = customReinforcement.YoungsModulus
            };
        }

        private static ReinforcementType ToV5(
            this Enums.ReinforcementType reinforcementType)
        {
            // Hot-rolled, cold-worked and quenched map by name; others throw.
            return reinforcementType switch
            {
                Enums.ReinforcementType.HotRolled => ReinforcementType.HotRolled,
                Enums.ReinforcementType.ColdWorked => ReinforcementType.ColdWorked,
                Enums.ReinforcementType.Quenched => ReinforcementType.Quenched,
                _ => throw new Exception("Unable to convert reinforcement type"),
            };
        }

        private static StandardReinforcement ToV5(
            this Models.Materials.Concrete.StandardReinforcement standardReinforcement)
        {
            // Only the two predefined instances Y and K are recognized, compared with ==; any
            // other StandardReinforcement throws.
            if (standardReinforcement == Models.Materials.Concrete.StandardReinforcement.Y)
                return StandardReinforcement.Y;
            else if (standardReinforcement == Models.Materials.Concrete.StandardReinforcement.K)
                return StandardReinforcement.K;
            else throw new Exception("Unable to convert standard reinforcement");
        }

        private static Stirrups ToV5(
            this Models.Materials.Concrete.Stirrups stirrups)
        {
            // Stirrups are optional. A null input gives a null result, checked before any member
            // is read.
            if (stirrups is null) return null;

            // Diameter and spacing are copied unchanged. The material goes through the
            // reinforcement dispatcher, so a null material throws even though null stirrups do
            // not.
            return new Stirrups()
            {
                Diameter = stirrups.Diameter, 
                Material = stirrups.Material.ToV5(), 
                Spacing = stirrups.Spacing,
            };
        }

        private static SupportCollection ToV5(
            this Models.Supports.SupportCollection supports)
        {
            // Converts each support in enumeration order into a new SupportCollection; empty input
            // gives an empty collection.
            var result = new SupportCollection();

            foreach (var support in supports)
            {
                result.Add(support.ToV5());
            }

            return result;
        }

        private static Support ToV5(
            this Models.Supports.Support support)
        {
            // The comment and location are copied. Each of the six support directions is converted
            // separately, so one support can mix fixed, free and spring conditions.
            return new Support()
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
        }

        private static SupportCondition ToV5(
            this Models.Supports.SupportCondition supportCondition)
        {
            // The spring subtype is tested first so that its stiffness is kept; only conditions
            // that fail this test fall to the fixed-or-not branch.
            if (supportCondition is Models.Supports.SpringSupportCondition springSupportCondition)
            {
                return springSupportCondition.ToV5();
            }
            else
            {
                // Every non-spring condition becomes a plain V5 condition whose constructor flag
                // is true only when the V4 Type is Fixed. Any other type value maps to false.
                return new SupportCondition(supportCondition.Type == Enums.SupportConditionType.Fixed);
            }
        }

        private static SpringSupportCondition ToV5(
            this Models.Supports.SpringSupportCondition springSupportCondition)
        {
            // Only the spring stiffness is passed on, as the V5 constructor argument.
            return new SpringSupportCondition(springSupportCondition.SpringStiffness);
        }

        private static LoadCaseCollection ToV5(
            this Models.Loads.LoadCaseCollection loadCases)
        {
            // Keeps the order of load cases. This result is the collection that the load
            // combinations later search by name.
            var result = new LoadCaseCollection();

            foreach (var loadCase in loadCases)
            {
                result.Add(loadCase.ToV5());
            }

            return result;
        }

        private static LoadCase ToV5(
            this Models.Loads.LoadCase loadCase)
        {
            // Name is copied exactly because it is the key used to rebind combination factors;
            // altering it here would make those lookups fail. The three load lists go through
            // their own collection converters and the duration through its enum mapping.
            return new LoadCase()
            {
                Name = loadCase.Name, 
                IncludeSelfWeight = loadCase.IncludeSelfWeight, 
                DistributedLoads = loadCase.DistributedLoads.ToV5(), 
                PointLoads = loadCase.PointLoads.ToV5(), 
                NormalPointLoads = loadCase.NormalPointLoads.ToV5(), 
                Duration = loadCase.Duration.ToV5(), 
                Psi2 = loadCase.Psi2
            };
        }

        private static LoadDuration ToV5(
            this Enums.LoadDuration loadDuration)
        {
            // Five durations from permanent to instantaneous map by name, with the LongTerms
            // spelling on both sides; anything else throws.
            return loadDuration switch
            {
                Enums.LoadDuration.Permanent => LoadDuration.Permanent,
                Enums.LoadDuration.LongTerms => LoadDuration.LongTerms,
                Enums.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
                Enums.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
                Enums.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
                _ => throw new Exception("Unable to convert load duration"),
            };
        }

        private static PropertyChangedCollection<PointLoad> ToV5(this Models.PropertyChangedCollection<Models.Loads.PointLoad> pointLoads)
        {
            // Converts each point load in order into a new collection; an empty input gives an
            // empty collection.
            var productCollection = new PropertyChangedCollection<PointLoad>();

            foreach (var pointLoad in pointLoads)
            {
                productCollection.Add(pointLoad.ToV5());
            }

            return productCollection;
        }

        private static PointLoad ToV5(this Models.Loads.PointLoad pointLoad)
        {
            // Copies the location, the comment, and the force and moment for each axis.
            return new PointLoad()
            {
                Comment = pointLoad.Comment, 
                Location = pointLoad.Location, 
                StrongAxisLoad = pointLoad.StrongAxisLoad, 
                StrongAxisMoment = pointLoad.StrongAxisMoment, 
                WeakAxisLoad = pointLoad.WeakAxisLoad, 
                WeakAxisMoment = pointLoad.WeakAxisMoment
            };
        }

        private static PropertyChangedCollection<NormalPointLoad> ToV5(this Models.PropertyChangedCollection<Models.Loads.NormalPointLoad> normalPointLoads)
        {
            // Same order-preserving loop for axial point loads.
            var productCollection = new PropertyChangedCollection<NormalPointLoad>();

            foreach (var normalPointLoad in normalPointLoads)
            {
                productCollection.Add(normalPointLoad.ToV5());
            }

            return productCollection;
        }

        private static NormalPointLoad ToV5(this Models.Loads.NormalPointLoad normalPointLoad)
        {
            // An axial point load is described by its value and its eccentricity about each axis,
            // all copied as they are.
            return new NormalPointLoad()
            {
                Location = normalPointLoad.Location, 
                NormalLoad = normalPointLoad.NormalLoad, 
                StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity, 
                WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity, 
                Comment = normalPointLoad.Comment,
            };
        }

        private static PropertyChangedCollection<DistributedLoad> ToV5(this Models.PropertyChangedCollection<Models.Loads.DistributedLoad> distributedLoads)
        {
            // Same order-preserving loop for distributed loads.
            var productCollection = new PropertyChangedCollection<DistributedLoad>();

            foreach (var distributedLoad in distributedLoads)
            {
                productCollection.Add(distributedLoad.ToV5());
            }

            return productCollection;
        }

        private static DistributedLoad ToV5(this Models.Loads.DistributedLoad distributedLoad)
        {
            // The normal load and comment are copied directly. Each axis load is a start/end value
            // pair and the location a start/end span, and each is rebuilt as a new V5 object.
            return new DistributedLoad()
            {
                Comment = distributedLoad.Comment, 
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad, 
                DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV5(), 
                DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV5(), 
                Location = distributedLoad.Location.ToV5()
            };
        }

        private static DistributedLoadValue ToV5(this Models.Loads.DistributedLoadValue distributedLoadValue)
        {
            // Copies both the start and end intensities, so a load whose value differs at its two
            // ends keeps both.
            return new DistributedLoadValue()
            {
                End = distributedLoadValue.End, Start = distributedLoadValue.Start
            };
        }

        private static DistributedLoadLocation ToV5(this Models.Loads.DistributedLoadLocation distributedLoadValue)
        {
            // Copies the start and end positions of the loaded stretch.
            return new DistributedLoadLocation()
            {
                End = distributedLoadValue.End, Start = distributedLoadValue.Start
            };
        }

        private static PropertyChangedCollection<LoadCombination> ToV5(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<LoadCase> loadCases)
        {
            // Serves both the ULS and the fire combinations, which share the LoadCombination type.
            // Each combination is converted in order against the same converted load cases.
            var productCollection = new PropertyChangedCollection<LoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                productCollection.Add(loadCombination.ToV5(loadCases));
            }

            return productCollection;
        }

        private static LoadCombination ToV5(this Models.LoadCombinations.LoadCombination loadCombination, IEnumerable<LoadCase> loadCases)
        {
            // A plain combination has only a name and a factor list; the factors are rebound to V5
            // load cases.
            return new LoadCombination()
            {
                Name = loadCombination.Name, 
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV5(loadCases)
            };
        }

        private static PropertyChangedCollection<LoadCaseAndFactor> ToV5(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<LoadCase> loadCases)
        {
            // Keeps the order and count of factors within the combination.
            var productCollection = new PropertyChangedCollection<LoadCaseAndFactor>();

            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                productCollection.Add(loadCaseAndFactor.ToV5(loadCases));
            }

            return productCollection;
        }

        private static LoadCaseAndFactor ToV5(this Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<LoadCase> loadCases)
        {
            // First throws InvalidOperationException when no converted case has the referenced
            // name. With duplicate names it always takes the earliest: if two cases are both
            // called "Snow", every factor naming either binds to the first. The search is linear,
            // one pass over the load cases per factor.
            var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
            // The factor is copied unchanged; only the load case reference is replaced.
            return new LoadCaseAndFactor
            {
                Factor = loadCaseAndFactor.Factor, LoadCase = loadCase
            };
        }

        private static PropertyChangedCollection<SLSLoadCombination> ToV5(this Models.PropertyChangedCollection<Models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<LoadCase> loadCases)
        {
            // SLS combinations have their own type and get the same order-preserving loop with the
            // shared load cases.
            var productCollection = new PropertyChangedCollection<SLSLoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                productCollection.Add(loadCombination.ToV5(loadCases));
            }

            return productCollection;
        }

        private static SLSLoadCombination ToV5(this Models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<LoadCase> loadCases)
        {
            // Converts the name and factors like a plain combination, then copies the deflection,
            // final deflection, crack width and relative stress checks with their limits, plus
            // Psi2, unchanged.
            return new SLSLoadCombination()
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
        }
    }
}
