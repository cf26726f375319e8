/*
 * Converts a version 3 DaldaVo model graph into a new version 4 model graph. There is one ToV4
 * overload per V3 type, and each builds a fresh V4 object from the V3 values. The entry point
 * converts the top-level model by calling the settings, column, support, load case and load
 * combination converters, which recurse into nested materials, loads and enums. Polymorphic inputs
 * such as column properties, material grades and reinforcement are split by runtime type into
 * their concrete overloads. Load cases are converted before combinations, and each combination
 * then points at an already-built V4 load case found by name. Unrecognised enum values, subtypes
 * or standard grades raise a plain Exception, so callers cannot tell the failures apart by
 * exception type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Timber;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models;
using V4Model = DaldaVo.DataModels.DeprecatedDataModels.V4.Models;
using V4Enums = DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Extensions;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Extensions;

// Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
using ColumnProperties = DaldaVo.DataModels.DeprecatedDataModels.V3.Models.ColumnProperties.ColumnProperties;
using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Loads.LoadCase;

/// <summary>
/// Only the model-level method is internal and the rest are private helpers. Every method is named
/// ToV4 and is called in static form, so which overload runs at each call depends on the
/// compile-time type of its argument.
/// </summary>
internal static class DaldaVoModelExtensions
{
   /// <summary>
   /// Builds the V4 root model. The load cases are converted once into loadCasesV4, and that same
   /// collection is both stored on the result and handed to all three combination converters. As a
   /// result, the load case references inside each combination are the very objects held in the new
   /// model's LoadCases. The V3 model is only read, never changed.
   /// </summary>
   internal static V4Model.DaldaVoModel ToV4(this DaldaVoModel model)
   {
      // This must run before the combinations are converted, because they look up their load cases
      // by name in this collection. Converting the cases separately inside each combination would
      // give combinations objects unconnected to the model's own LoadCases.
      var loadCasesV4 = ToV4(model.LoadCases);

      // The ULS, fire and SLS lists each go through the collection overload that matches their
      // element type. Of the two combination converters, only the SLS one copies the
      // serviceability check fields and limits.
      return new V4Model.DaldaVoModel
      {
         DesignSettings = ToV4(model.DesignSettings),
         DocumentationSettings = ToV4(model.DocumentationSettings),
         BucklingSettings = ToV4(model.BucklingSettings),
         FireSettings = ToV4(model.FireSettings),
         ColumnProperties = ToV4(model.ColumnProperties),
         Supports = ToV4(model.Supports),
         LoadCases = loadCasesV4,
         ULSLoadCombinations = ToV4(model.ULSLoadCombinations, loadCasesV4),
         FireLoadCombinations = ToV4(model.FireLoadCombinations, loadCasesV4),
         SLSLoadCombinations = ToV4(model.SLSLoadCombinations, loadCasesV4),
      };
   }

   /// <summary>
   /// Copies the steel, timber and concrete partial factors, cot theta and relative humidity
   /// unchanged. Only the design code and the service class go through enum conversion, and either
   /// one can throw for an unmapped value.
   /// </summary>
   private static V4Model.Settings.DesignSettings ToV4(this DesignSettings designSettings)
   {
      // The design code is a constructor argument, so it is converted before any initializer
      // assignment runs. An unknown code therefore throws before any other field is copied.
      return new V4Model.Settings.DesignSettings(ToV4(designSettings.DesignCode))
      {
         SteelGammaM0 = designSettings.SteelGammaM0,
         SteelGammaM1 = designSettings.SteelGammaM1,
         SteelGammaMFi = designSettings.SteelGammaMFi,
         TimberGammaMFi = designSettings.TimberGammaMFi,
         TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
         TimberGammaMSolid = designSettings.TimberGammaMSolid,
         ServiceClass = ToV4(designSettings.ServiceClass),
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
   /// Maps the two known design codes by explicit comparison. Any other value, including an integer
   /// cast to the enum without a named member, falls through to the throw.
   /// </summary>
   private static V4Enums.DesignCode ToV4(this DesignCode designCode)
   {
      if (designCode == DesignCode.Eurocode)
         return V4Enums.DesignCode.Eurocode;
      if (designCode == DesignCode.EurocodeDKNA)
         return V4Enums.DesignCode.EurocodeDKNA;

      throw new Exception("Unable to convert design");
   }

   /// <summary>
   /// Maps service classes 1 to 3 member for member. The discard arm catches any value outside
   /// those three named members.
   /// </summary>
   private static V4Enums.ServiceClass ToV4(this ServiceClass serviceClass)
   {
      return serviceClass switch
      {
         ServiceClass.ServiceClass1 => V4Enums.ServiceClass.ServiceClass1,
         ServiceClass.ServiceClass2 => V4Enums.ServiceClass.ServiceClass2,
         ServiceClass.ServiceClass3 => V4Enums.ServiceClass.ServiceClass3,
         _ => throw new Exception("Unable to convert service class"),
      };
   }

   /// <summary>
   /// Assigns the report title, description, the nine header slots, the header image and the
   /// display flags directly. DataPoints is the only nested member, and it gets a newly built V4
   /// collection.
   /// </summary>
   private static V4Model.Settings.DocumentationSettings ToV4(this DocumentationSettings documentationSettings)
   {
      return new V4Model.Settings.DocumentationSettings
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
         DataPoints = ToV4(documentationSettings.DataPoints)
      };
   }
   
   /// <summary>
   /// Creates a new V4 collection and fills it in source order, with one converted data point per
   /// entry. An empty source yields an empty collection. The source must not be null, because
   /// foreach dereferences it.
   /// </summary>
   private static V4Model.PropertyChangedCollection<V4Model.Settings.DataPoint> ToV4(this PropertyChangedCollection<DataPoint> dataPoints)
   {
      var dataPointsV4 = new V4Model.PropertyChangedCollection<V4Model.Settings.DataPoint> { };
      foreach (var dataPoint in dataPoints)
         dataPointsV4.Add(ToV4(dataPoint));

      return dataPointsV4;
   }

   /// <summary>
   /// Rebuilds a V4 data point from its location alone, passed through the constructor. No other
   /// member of the V3 point is read.
   /// </summary>
   private static V4Model.Settings.DataPoint ToV4(this DataPoint dataPoint)
   {
      return new V4Model.Settings.DataPoint(dataPoint.Location);
   }

   /// <summary>
   /// Copies the strong-axis and twist restraint flags directly. The weak-axis restraint and both
   /// load attack points go through their enum maps, and each of those throws on an unlisted value.
   /// </summary>
   private static V4Model.Settings.BucklingSettings ToV4(this BucklingSettings bucklingSettings)
   {
      return new V4Model.Settings.BucklingSettings
      {
         StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
         TwistRestrained = bucklingSettings.TwistRestrained,
         StrongAxisLoadAttackPoint = ToV4(bucklingSettings.StrongAxisLoadAttackPoint),
         WeakAxisRestrained = ToV4(bucklingSettings.WeakAxisRestrained),
         WeakAxisLoadAttackPoint = ToV4(bucklingSettings.WeakAxisLoadAttackPoint)
      };
   }

   /// <summary>
   /// Maps free, full, top and bottom restraint one to one. Anything else reaches the discard arm
   /// and throws.
   /// </summary>
   private static V4Enums.WeakAxisRestraint ToV4(this WeakAxisRestraint weakAxisRestraint)
   {
      return weakAxisRestraint switch
      {
         WeakAxisRestraint.Free => V4Enums.WeakAxisRestraint.Free,
         WeakAxisRestraint.Restraint => V4Enums.WeakAxisRestraint.Restraint,
         WeakAxisRestraint.TopRestraint => V4Enums.WeakAxisRestraint.TopRestraint,
         WeakAxisRestraint.BottomRestraint => V4Enums.WeakAxisRestraint.BottomRestraint,
         _ => throw new Exception("Unable to convert weak axis restrant"),
      };
   }

   /// <summary>
   /// Maps top, middle and bottom load attack points one to one. Any other value throws.
   /// </summary>
   private static V4Enums.LoadAttackPoint ToV4(this LoadAttackPoint loadAttackPoint)
   {
      return loadAttackPoint switch
      {
         LoadAttackPoint.Top => V4Enums.LoadAttackPoint.Top,
         LoadAttackPoint.Middle => V4Enums.LoadAttackPoint.Middle,
         LoadAttackPoint.Bottom => V4Enums.LoadAttackPoint.Bottom,
         _ => throw new Exception("Unable to convert load attack point"),
      };
   }

   /// <summary>
   /// Copies the four exposure flags, the fire time and the steel temperature directly. Only the
   /// steel calculation method is an enum that needs conversion.
   /// </summary>
   private static V4Model.Settings.FireSettings ToV4(this FireSettings fireSettings)
   {
      return new V4Model.Settings.FireSettings
      {
         BottomFireExposed = fireSettings.BottomFireExposed,
         FireTime = fireSettings.FireTime,
         LeftSideFireExposed = fireSettings.LeftSideFireExposed,
         RightSideFireExposed = fireSettings.RightSideFireExposed,
         SteelFireCalculationMethod = ToV4(fireSettings.SteelFireCalculationMethod),
         SteelFireTemperature = fireSettings.SteelFireTemperature,
         TopFireExposed = fireSettings.TopFireExposed,
      };
   }

   /// <summary>
   /// Maps the two methods, by fire time or by fire temperature, one to one.
   /// </summary>
   private static V4Enums.SteelFireCalculationMethod ToV4(this SteelFireCalculationMethod steelFireCalculationMethod)
   {
      return steelFireCalculationMethod switch
      {
         SteelFireCalculationMethod.FireTime => V4Enums.SteelFireCalculationMethod.FireTime,
         SteelFireCalculationMethod.FireTemperature => V4Enums.SteelFireCalculationMethod.FireTemperature,
         _ => throw new Exception("Unable to convert steel fire calculation"),
      };
   }

   /// <summary>
   /// Dispatches on the runtime subtype. Each arm's call binds at compile time to the more specific
   /// overload for that subtype, which is why this method is not re-entered. A column of any other
   /// subtype, or a null one, matches only the discard arm and throws.
   /// </summary>
   private static V4Model.ColumnProperties.ColumnProperties ToV4(this ColumnProperties columnProperties)
   {
      return columnProperties switch
      {
         SteelColumnProperties steelColumnProperty => ToV4(steelColumnProperty),
         TimberColumnProperties timberColumnProperty => ToV4(timberColumnProperty),
         ConcreteColumnProperties concreteColumnProperty => ToV4(concreteColumnProperty),
         _ => throw new Exception("Unable to convert beam properties"),
      };
   }

   /// <summary>
   /// Keeps the section name as a string and converts the grade, which may be either custom or
   /// standard.
   /// </summary>
   private static V4Model.ColumnProperties.SteelColumnProperties ToV4(this SteelColumnProperties steelColumnProperties)
   {
      return new V4Model.ColumnProperties.SteelColumnProperties
      {
         SectionName = steelColumnProperties.SectionName,
         SteelGrade = ToV4(steelColumnProperties.SteelGrade),
      };
   }

   /// <summary>
   /// Custom grades are tested before standard ones, and the first matching arm wins. An unknown
   /// subtype or a null grade throws.
   /// </summary>
   private static V4Model.Materials.Steel.SteelGrade ToV4(this SteelGrade steelGrade)
   {
      return steelGrade switch
      {
         CustomSteelGrade customSteelGrade => ToV4(customSteelGrade),
         StandardSteelGrade standardSteelGrade => ToV4(standardSteelGrade),
         _ => throw new Exception("Unable to convert steel grade"),
      };
   }

   /// <summary>
   /// Rebuilds a custom grade from just its yield stress and Young's modulus.
   /// </summary>
   private static V4Model.Materials.Steel.CustomSteelGrade ToV4(this CustomSteelGrade customSteelGrade)
   {
      return new V4Model.Materials.Steel.CustomSteelGrade
      {
         YieldStress = customSteelGrade.YieldStress,
         YoungsModulus = customSteelGrade.YoungsModulus
      };
   }

   /// <summary>
   /// Returns the V4 instance whose name matches the incoming standard grade. It compares the input
   /// with == against each known V3 instance in turn. A grade equal to none of the six listed ones
   /// throws.
   /// </summary>
   private static V4Model.Materials.Steel.StandardSteelGrade ToV4(this StandardSteelGrade standardSteelGrade)
   {
      // Worked example: an S355 input fails the S235 and S275 tests, then returns the V4 S355
      // instance on the third check.
      if (standardSteelGrade == StandardSteelGrade.S235)
         return V4Model.Materials.Steel.StandardSteelGrade.S235;

      if (standardSteelGrade == StandardSteelGrade.S275)
         return V4Model.Materials.Steel.StandardSteelGrade.S275;

      if (standardSteelGrade == StandardSteelGrade.S355)
         return V4Model.Materials.Steel.StandardSteelGrade.S355;

      if (standardSteelGrade == StandardSteelGrade.S420)
         return V4Model.Materials.Steel.StandardSteelGrade.S420;

      if (standardSteelGrade == StandardSteelGrade.S450)
         return V4Model.Materials.Steel.StandardSteelGrade.S450;

      if (standardSteelGrade == StandardSteelGrade.S460)
         return V4Model.Materials.Steel.StandardSteelGrade.S460;

      throw new Exception("Unable to convert standard steel grade");
   }

   /// <summary>
   /// Has the same shape as the steel converter: the section name is copied and the grade is
   /// converted by subtype.
   /// </summary>
   private static V4Model.ColumnProperties.TimberColumnProperties ToV4(this TimberColumnProperties timberColumnProperties)
   {
      return new V4Model.ColumnProperties.TimberColumnProperties
      {
         SectionName = timberColumnProperties.SectionName,
         TimberGrade = ToV4(timberColumnProperties.TimberGrade),
      };
   }

   /// <summary>
   /// Custom timber grades are checked before standard ones. Unmatched subtypes and null throw.
   /// </summary>
   private static V4Model.Materials.Timber.TimberGrade ToV4(this TimberGrade timberGrade)
   {
      return timberGrade switch
      {
         CustomTimberGrade customTimberGrade => ToV4(customTimberGrade),
         StandardTimberGrade standardTimberGrade => ToV4(standardTimberGrade),
         _ => throw new Exception("Unable to convert timber grade"),
      };
   }

   /// <summary>
   /// Builds a custom V4 timber grade from the densities, strengths and moduli read here. The
   /// timber type is mapped through its enum and throws if unlisted.
   /// </summary>
   private static V4Model.Materials.Timber.CustomTimberGrade ToV4(this CustomTimberGrade customTimberGrade)
   {
      var customTimberGradeV4 = new V4Model.Materials.Timber.CustomTimberGrade()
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
         Type = ToV4(customTimberGrade.Type),
         YoungsModulus = customTimberGrade.YoungsModulus
      }; ;

      return customTimberGradeV4;
   }

   /// <summary>
   /// Maps solid timber and glulam one to one. Other values throw.
   /// </summary>
   private static V4Enums.TimberType ToV4(this TimberType timberType)
   {
      return timberType switch
      {
         TimberType.SolidTimber => V4Enums.TimberType.SolidTimber,
         TimberType.Glulam => V4Enums.TimberType.Glulam,
         _ => throw new Exception("Unable to convert timber type")
      };
   }

   /// <summary>
   /// Checks the four solid grades and then the six glulam grades against the known V3 instances.
   /// An input that matches none of these ten throws.
   /// </summary>
   private static V4Model.Materials.Timber.StandardTimberGrade ToV4(this StandardTimberGrade standardTimberGrade)
   {
      if (standardTimberGrade == StandardTimberGrade.C14)
         return V4Model.Materials.Timber.StandardTimberGrade.C14;

      if (standardTimberGrade == StandardTimberGrade.C18)
         return V4Model.Materials.Timber.StandardTimberGrade.C18;

      if (standardTimberGrade == StandardTimberGrade.C24)
         return V4Model.Materials.Timber.StandardTimberGrade.C24;

      if (standardTimberGrade == StandardTimberGrade.C30)
         return V4Model.Materials.Timber.StandardTimberGrade.C30;

      // The c and h glulam variants are separate instances with the same strength number. Each
      // needs its own test, so GL24c never resolves to GL24h.
      if (standardTimberGrade == StandardTimberGrade.GL24c)
         return V4Model.Materials.Timber.StandardTimberGrade.GL24c;

      if (standardTimberGrade == StandardTimberGrade.GL24h)
         return V4Model.Materials.Timber.StandardTimberGrade.GL24h;

      if (standardTimberGrade == StandardTimberGrade.GL28c)
         return V4Model.Materials.Timber.StandardTimberGrade.GL28c;

      if (standardTimberGrade == StandardTimberGrade.GL28h)
         return V4Model.Materials.Timber.StandardTimberGrade.GL28h;

      if (standardTimberGrade == StandardTimberGrade.GL30c)
         return V4Model.Materials.Timber.StandardTimberGrade.GL30c;

      if (standardTimberGrade == StandardTimberGrade.GL30h)
         return V4Model.Materials.Timber.StandardTimberGrade.GL30h;

      throw new Exception("Unable to convert standard timber grade");
   }

   /// <summary>
   /// Copies the width, depth, cover, rebar diameters and bar counts directly. It converts the
   /// strength class, the longitudinal reinforcement and the stirrups. The stirrups may be null and
   /// then stay null.
   /// </summary>
   private static V4Model.ColumnProperties.ConcreteColumnProperties ToV4(this ConcreteColumnProperties concreteColumnProperties)
   {
      return new V4Model.ColumnProperties.ConcreteColumnProperties
      {
         Depth = concreteColumnProperties.Depth,
         CornerRebarDiameter = concreteColumnProperties.CornerRebarDiameter,
         SideRebarDiameter = concreteColumnProperties.SideRebarDiameter,
         TopAndBottomRebarDiameter = concreteColumnProperties.TopAndBottomRebarDiameter,
         ConcreteStrengthClass = ToV4(concreteColumnProperties.ConcreteStrengthClass),
         Cover = concreteColumnProperties.Cover,
         LongitudinalReinforcement = ToV4(concreteColumnProperties.LongitudinalReinforcement),
         NumberOfSideRebars = concreteColumnProperties.NumberOfSideRebars,
         NumberOfTopAndBottomRebars = concreteColumnProperties.NumberOfTopAndBottomRebars,
         Stirrups = ToV4(concreteColumnProperties.Stirrups),
         Width = concreteColumnProperties.Width
      };
   }

   /// <summary>
   /// Dispatches concrete classes by runtime subtype, custom first. Any other subtype or null
   /// throws.
   /// </summary>
   private static V4Model.Materials.Concrete.ConcreteStrengthClass ToV4(this ConcreteStrengthClass concreteStrengthClass)
   {
      return concreteStrengthClass switch
      {
         CustomConcreteStrengthClass customConcreteStrengthClass => ToV4(customConcreteStrengthClass),
         StandardConcreteStrengthClass standardConcreteStrengthClass => ToV4(standardConcreteStrengthClass),
         _ => throw new Exception("Unable to convert concrete strength class"),
      };
   }

   /// <summary>
   /// Aggregate type and cement class go through enum maps. Aggregate size and compressive strength
   /// are copied.
   /// </summary>
   private static V4Model.Materials.Concrete.CustomConcreteStrengthClass ToV4(this CustomConcreteStrengthClass customConcreteStrengthClass)
   {
      return new V4Model.Materials.Concrete.CustomConcreteStrengthClass
      {
         AggregateSize = customConcreteStrengthClass.AggregateSize,
         AggregateType = ToV4(customConcreteStrengthClass.AggregateType),
         CementClass = ToV4(customConcreteStrengthClass.CementClass),
         CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
      };
   }

   /// <summary>
   /// Maps cement classes S, N and R one to one. Other values throw.
   /// </summary>
   private static V4Enums.CementClass ToV4(this CementClass cementClass)
   {
      return cementClass switch
      {
         CementClass.ClassS => V4Enums.CementClass.ClassS,
         CementClass.ClassN => V4Enums.CementClass.ClassN,
         CementClass.ClassR => V4Enums.CementClass.ClassR,
         _ => throw new Exception("Unable to convert cement class"),
      };
   }

   /// <summary>
   /// Maps siliceous and calcareous aggregate one to one. Other values throw.
   /// </summary>
   private static V4Enums.ConcreteAggregate ToV4(this ConcreteAggregate concreteAggregate)
   {
      return concreteAggregate switch
      {
         ConcreteAggregate.Siliceous => V4Enums.ConcreteAggregate.Siliceous,
         ConcreteAggregate.Calcareous => V4Enums.ConcreteAggregate.Calcareous,
         _ => throw new Exception("Unable to convert concrete aggregate"),
      };
   }

   /// <summary>
   /// Chooses the V4 standard class by comparing the V3 Name string against the fourteen listed
   /// names from C12 to C90, not by comparing instances. String == is ordinal and case-sensitive,
   /// so a lowercase name such as c30 would throw.
   /// </summary>
   private static V4Model.Materials.Concrete.StandardConcreteStrengthClass ToV4(this StandardConcreteStrengthClass standardConcreteStrengthClass)
   {
      // Left unassigned here. Every branch below either assigns it or throws, so the compiler
      // accepts the later read.
      V4Model.Materials.Concrete.StandardConcreteStrengthClass concreteStrengthClassV4;

      if (standardConcreteStrengthClass.Name == "C12")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C12;

      else if (standardConcreteStrengthClass.Name == "C16") 
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C16;

      else if (standardConcreteStrengthClass.Name == "C20") 
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C20;

      else if (standardConcreteStrengthClass.Name == "C25")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C25;

      else if (standardConcreteStrengthClass.Name == "C30")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C30;

      else if (standardConcreteStrengthClass.Name == "C35")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C35;

      else if (standardConcreteStrengthClass.Name == "C40")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C40;

      else if (standardConcreteStrengthClass.Name == "C45")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C45;

      else if (standardConcreteStrengthClass.Name == "C50")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C50;

      else if (standardConcreteStrengthClass.Name == "C55")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C55;

      else if (standardConcreteStrengthClass.Name == "C60")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C60;

      else if (standardConcreteStrengthClass.Name == "C70")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C70;

      else if (standardConcreteStrengthClass.Name == "C80")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C80;

      else if (standardConcreteStrengthClass.Name == "C90")
         concreteStrengthClassV4 = V4Model.Materials.Concrete.StandardConcreteStrengthClass.C90;

      else
         throw new Exception("Unable to convert standard concrete strength class");

      // The aggregate size is carried from the V3 object onto the selected V4 class after
      // selection. For example, a V3 C30 with aggregate size 16 returns the V4 C30 with
      // AggregateSize set to 16.
      concreteStrengthClassV4.AggregateSize = standardConcreteStrengthClass.AggregateSize;
      return concreteStrengthClassV4;
   }

   /// <summary>
   /// Dispatches reinforcement by runtime subtype, custom first. Any other subtype or null throws.
   /// </summary>
   private static V4Model.Materials.Concrete.Reinforcement ToV4(this Reinforcement reinforcement)
   {
      return reinforcement switch
      {
         CustomReinforcement customReinforcement => ToV4(customReinforcement),
         StandardReinforcement standardReinforcement => ToV4(standardReinforcement),
         _ => throw new Exception("Unable to convert reinforcement"),
      };
   }

   /// <summary>
   /// Maps the reinforcement type and copies the yield strength and Young's modulus.
   /// </summary>
   private static V4Model.Materials.Concrete.CustomReinforcement ToV4(this CustomReinforcement customReinforcement)
   {
      return new V4Model.Materials.Concrete.CustomReinforcement
      {
         Type = ToV4(customReinforcement.Type),
         YieldStrength = customReinforcement.YieldStrength,
         YoungsModulus = customReinforcement.YoungsModulus
      };
   }

   /// <summary>
   /// Maps hot rolled, cold worked and quenched one to one. Other values throw.
   /// </summary>
   private static V4Enums.ReinforcementType ToV4(this ReinforcementType reinforcementType)
   {
      return reinforcementType switch
      {
         ReinforcementType.HotRolled => V4Enums.ReinforcementType.HotRolled,
         ReinforcementType.ColdWorked => V4Enums.ReinforcementType.ColdWorked,
         ReinforcementType.Quenched => V4Enums.ReinforcementType.Quenched,
         _ => throw new Exception("Unable to convert reinforcement type")
      };
   }

   /// <summary>
   /// Two standard reinforcement instances are known, Y and K. Anything else throws.
   /// </summary>
   private static V4Model.Materials.Concrete.StandardReinforcement ToV4(this StandardReinforcement standardReinforcement)
   {
      if (standardReinforcement == StandardReinforcement.Y)
         return V4Model.Materials.Concrete.StandardReinforcement.Y;

      if (standardReinforcement == StandardReinforcement.K)
         return V4Model.Materials.Concrete.StandardReinforcement.K;

      throw new Exception("Unable to convert standard reinforcement");
   }

   /// <summary>
   /// Stirrups are optional. A null input returns null instead of throwing, unlike the other
   /// converters here, so a column without stirrups still converts.
   /// </summary>
   private static V4Model.Materials.Concrete.Stirrups ToV4(this Stirrups stirrups)
   {
      if (stirrups is null)
         return null;

      // The stirrup material reuses the reinforcement dispatcher, so it may be custom or standard.
      return new V4Model.Materials.Concrete.Stirrups
      {
         Diameter = stirrups.Diameter,
         Material = ToV4(stirrups.Material),
         Spacing = stirrups.Spacing
      };
   }

   /// <summary>
   /// Builds a new support collection in source order, with one converted support per entry. Empty
   /// input gives an empty collection.
   /// </summary>
   private static V4Model.Supports.SupportCollection ToV4(this SupportCollection supports)
   {
      var supportsV4 = new V4Model.Supports.SupportCollection { };

      foreach (var support in supports)
         supportsV4.Add(ToV4(support));

      return supportsV4;
   }

   /// <summary>
   /// Copies the comment and location. Each of the six support conditions is converted separately
   /// through the support-condition converter.
   /// </summary>
   private static V4Model.Supports.Support ToV4(this Support support)
   {
      return new V4Model.Supports.Support
      {
         Comment = support.Comment,
         Location = support.Location,
         WeakAxisRotationSupport = ToV4(support.WeakAxisRotationSupport),
         StrongAxisDeflectionSupport = ToV4(support.StrongAxisDeflectionSupport),
         StrongAxisRotationSupport = ToV4(support.StrongAxisRotationSupport),
         WeakAxisDeflectionSupport = ToV4(support.WeakAxisDeflectionSupport),
         ElongationSupport = ToV4(support.ElongationSupport),
         TorsionSupport = ToV4(support.TorsionSupport)
      };
   }

   /// <summary>
   /// The spring check must come first: a spring condition is also a SupportCondition, and falling
   /// through to the last line would drop its stiffness. Any other condition becomes a plain V4
   /// condition whose constructor flag is true only when the type is Fixed. For example, a
   /// non-spring condition of any type other than Fixed yields false.
   /// </summary>
   private static V4Model.Supports.SupportCondition ToV4(this SupportCondition supportCondition)
   {
      if (supportCondition is SpringSupportCondition springSupportCondition)
         return ToV4(springSupportCondition);

      return new V4Model.Supports.SupportCondition(supportCondition.Type == SupportConditionType.Fixed);
   }

   /// <summary>
   /// Only the spring stiffness is passed on, through the V4 constructor.
   /// </summary>
   private static V4Model.Supports.SpringSupportCondition ToV4(this SpringSupportCondition springSupportCondition)
   {
      return new V4Model.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
   }

   /// <summary>
   /// Creates the V4 load cases in source order. This is the collection the combinations later
   /// search by name.
   /// </summary>
   private static V4Model.Loads.LoadCaseCollection ToV4(this LoadCaseCollection loadCases)
   {
      var loadCasesV4 = new V4Model.Loads.LoadCaseCollection { };
      foreach (var loadCase in loadCases)
         loadCasesV4.Add(ToV4(loadCase));

      return loadCasesV4;
   }

   /// <summary>
   /// Copies the name unchanged, since it becomes the lookup key for combinations. It also copies
   /// the self-weight flag and Psi2, and converts the three load lists and the duration.
   /// </summary>
   private static V4Model.Loads.LoadCase ToV4(this LoadCase loadCase)
   {
      return new V4Model.Loads.LoadCase
      {
         Name = loadCase.Name,
         IncludeSelfWeight = loadCase.IncludeSelfWeight,
         DistributedLoads = ToV4(loadCase.DistributedLoads),
         PointLoads = ToV4(loadCase.PointLoads),
         NormalPointLoads = ToV4(loadCase.NormalPointLoads),
         Duration = ToV4(loadCase.Duration),
         Psi2 = loadCase.Psi2,
      };
   }

   /// <summary>
   /// Maps the five durations one to one, keeping each member name on both sides. Other values
   /// throw.
   /// </summary>
   private static V4Enums.LoadDuration ToV4(this LoadDuration loadDuration)
   {
      return loadDuration switch
      {
         LoadDuration.Permanent => V4Enums.LoadDuration.Permanent,
         LoadDuration.LongTerms => V4Enums.LoadDuration.LongTerms,
         LoadDuration.MediumTerm => V4Enums.LoadDuration.MediumTerm,
         LoadDuration.ShortTerm => V4Enums.LoadDuration.ShortTerm,
         LoadDuration.Instantaneous => V4Enums.LoadDuration.Instantaneous,
         _ => throw new Exception("Unable to convert load duration"),
      };
   }

   /// <summary>
   /// Builds a new point load collection in source order. Empty input gives an empty collection.
   /// </summary>
   private static V4Model.PropertyChangedCollection<V4Model.Loads.PointLoad> ToV4(this PropertyChangedCollection<PointLoad> pointLoads)
   {
      var pointLoadsV4 = new V4Model.PropertyChangedCollection<V4Model.Loads.PointLoad> { };
      foreach (var pointLoad in pointLoads)
         pointLoadsV4.Add(ToV4(pointLoad));

      return pointLoadsV4;
   }

   /// <summary>
   /// Copies the location, comment, and both axes' forces and moments directly.
   /// </summary>
   private static V4Model.Loads.PointLoad ToV4(this PointLoad pointLoad)
   {
      return new V4Model.Loads.PointLoad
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
   /// Builds a new normal point load collection in source order, with one converted load per entry.
   /// </summary>
   private static V4Model.PropertyChangedCollection<V4Model.Loads.NormalPointLoad> ToV4(this PropertyChangedCollection<NormalPointLoad> normalPointLoads)
   {
      var normalPointLoadsV4 = new V4Model.PropertyChangedCollection<V4Model.Loads.NormalPointLoad> { };
      foreach (var normalPointLoad in normalPointLoads)
         normalPointLoadsV4.Add(ToV4(normalPointLoad));

      return normalPointLoadsV4;
   }

   /// <summary>
   /// Copies the axial load with its two eccentricities, the location and the comment.
   /// </summary>
   private static V4Model.Loads.NormalPointLoad ToV4(this NormalPointLoad normalPointLoad)
   {
      return new V4Model.Loads.NormalPointLoad
      {
         Location = normalPointLoad.Location,
         NormalLoad = normalPointLoad.NormalLoad,
         StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
         WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
         Comment = normalPointLoad.Comment,
      };
   }

   /// <summary>
   /// Builds a new distributed load collection in source order, with one converted load per entry.
   /// </summary>
   private static V4Model.PropertyChangedCollection<V4Model.Loads.DistributedLoad> ToV4(this PropertyChangedCollection<DistributedLoad> distributedLoads)
   {
      var distributedLoadsV4 = new V4Model.PropertyChangedCollection<V4Model.Loads.DistributedLoad> { };
      foreach (var distributedLoad in distributedLoads)
         distributedLoadsV4.Add(ToV4(distributedLoad));

      return distributedLoadsV4;
   }

   /// <summary>
   /// Copies the normal component and the comment as they are. The strong and weak axis values and
   /// the location are each rebuilt as new start/end pairs.
   /// </summary>
   private static V4Model.Loads.DistributedLoad ToV4(this DistributedLoad distributedLoad)
   {
      return new V4Model.Loads.DistributedLoad
      {
         Comment = distributedLoad.Comment,
         DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
         DistributedStrongAxisLoad = ToV4(distributedLoad.DistributedStrongAxisLoad),
         DistributedWeakAxisLoad = ToV4(distributedLoad.DistributedWeakAxisLoad),
         Location = ToV4(distributedLoad.Location),
      };
   }

   /// <summary>
   /// Copies the start and end values into a new V4 value object.
   /// </summary>
   private static V4Model.Loads.DistributedLoadValue ToV4(this DistributedLoadValue distributedLoadValue)
   {
      return new V4Model.Loads.DistributedLoadValue
      {
         End = distributedLoadValue.End,
         Start = distributedLoadValue.Start
      };
   }

   /// <summary>
   /// Copies the start and end positions into a new V4 location object.
   /// </summary>
   private static V4Model.Loads.DistributedLoadLocation ToV4(this DistributedLoadLocation distributedLoadValue)
   {
      return new V4Model.Loads.DistributedLoadLocation
      {
         End = distributedLoadValue.End,
         Start = distributedLoadValue.Start
      };
   }
   
   /// <summary>
   /// Converts every combination against the same V4 load case list, keeping the source order.
   /// </summary>
   private static V4Model.PropertyChangedCollection<V4Model.LoadCombinations.LoadCombination> ToV4(this PropertyChangedCollection<LoadCombination> loadCombinations, IEnumerable<V4Model.Loads.LoadCase> loadCases)
   {
      var loadCombinationsV4 = new V4Model.PropertyChangedCollection<V4Model.LoadCombinations.LoadCombination> { };
      foreach (var loadCombination in loadCombinations)
         loadCombinationsV4.Add(ToV4(loadCombination, loadCases));

      return loadCombinationsV4;
   }

   /// <summary>
   /// A general combination carries only its name and its factored load cases.
   /// </summary>
   private static V4Model.LoadCombinations.LoadCombination ToV4(this LoadCombination loadCombination, IEnumerable<V4Model.Loads.LoadCase> loadCases)
   {
      return new V4Model.LoadCombinations.LoadCombination
      {
         Name = loadCombination.Name,
         LoadCasesAndFactors = ToV4(loadCombination.LoadCasesAndFactors, loadCases)
      };
   }
   
   /// <summary>
   /// Each entry keeps its factor and is relinked to a V4 load case, in source order.
   /// </summary>
   private static V4Model.PropertyChangedCollection<V4Model.LoadCombinations.LoadCaseAndFactor> ToV4(this PropertyChangedCollection<LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<V4Model.Loads.LoadCase> loadCases)
   {
      var loadCaseAndFactorsV4 = new V4Model.PropertyChangedCollection<V4Model.LoadCombinations.LoadCaseAndFactor> { };
      foreach (var loadCaseAndFactor in loadCaseAndFactors)
         loadCaseAndFactorsV4.Add(ToV4(loadCaseAndFactor, loadCases));

      return loadCaseAndFactorsV4;
   }

   /// <summary>
   /// Replaces the V3 load case reference with the V4 case that has the same name, instead of
   /// converting the case again.
   /// </summary>
   private static V4Model.LoadCombinations.LoadCaseAndFactor ToV4(this LoadCaseAndFactor loadCaseAndFactor, IEnumerable<V4Model.Loads.LoadCase> loadCases)
   {
      // Scans the converted cases and picks the first whose Name equals the V3 case's name, so
      // duplicate names resolve to the earliest case. If none matches, First throws
      // InvalidOperationException. For example, an entry naming Snow with factor 1.5 gets the V4
      // Snow case and keeps factor 1.5.
      var loadCaseToUse = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
      
      return new V4Model.LoadCombinations.LoadCaseAndFactor
      {
         Factor = loadCaseAndFactor.Factor,
         LoadCase = loadCaseToUse
      };
   }

   /// <summary>
   /// Applies the same loop to the serviceability combinations, sharing the same load case list.
   /// </summary>
   private static V4Model.PropertyChangedCollection<V4Model.LoadCombinations.SLSLoadCombination> ToV4(this PropertyChangedCollection<SLSLoadCombination> loadCombinations, IEnumerable<V4Model.Loads.LoadCase> loadCases)
   {
      var loadCombinationsV4 = new V4Model.PropertyChangedCollection<V4Model.LoadCombinations.SLSLoadCombination> { };
      foreach (var loadCombination in loadCombinations)
         loadCombinationsV4.Add(ToV4(loadCombination, loadCases));

      return loadCombinationsV4;
   }

   /// <summary>
   /// Adds the deflection, crack width and relative stress checks with their limits, plus Psi2.
   /// These come on top of the name and factored cases that the general combination converter also
   /// copies.
   /// </summary>
   private static V4Model.LoadCombinations.SLSLoadCombination ToV4(this SLSLoadCombination loadCombination, IEnumerable<V4Model.Loads.LoadCase> loadCases)
   {
      return new V4Model.LoadCombinations.SLSLoadCombination
      {
         Name = loadCombination.Name,
         LoadCasesAndFactors = ToV4(loadCombination.LoadCasesAndFactors, loadCases),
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
