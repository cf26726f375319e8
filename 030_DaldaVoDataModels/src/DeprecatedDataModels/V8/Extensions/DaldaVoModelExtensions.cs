/*
 * Converts a V8 DaldaVoModel graph into a new V9 graph through a family of private ToV9 extension
 * overloads, most of which build a fresh V9 object and recurse into nested settings, column
 * properties, materials, supports, loads and combinations. The entry point converts load cases
 * first and passes that V9 collection to each combination converter, so combinations point at the
 * same converted load case objects, matched by name. Load groups are converted once each into a
 * lookup, so load cases that refer to one V8 group share one V9 group. Enum, subtype and
 * named-value mappings throw a plain Exception on any value they do not list.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases;
using DdmV8_common = DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DdmV8_models = DaldaVo.DataModels.DeprecatedDataModels.V8.Models;
using DdmV8_settings = DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;
using DdmV9_common = DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using DdmV9_model = DaldaVo.DataModels.DeprecatedDataModels.V9.Models;
using DdmV9_settings = DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Settings;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Extensions;

// Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases.LoadCase;

/// <summary>
/// This class converts V8 data models to V9 data models. THIS CLASS SHOULD UPDATED WHEN CHANGES ARE MADE TO V9 MODELS.
/// </summary>
internal static class DaldaVoModelExtensions
{
	/// <summary>
	/// Entry point of the conversion. Each member of the V8 model is converted by the overload
	/// matching its type. Only stirrups, the secondary rebar net and combination load durations are
	/// treated as optional further down; no other member is checked for null here.
	/// </summary>
	internal static DdmV9_model.DaldaVoModel ToV9(this DdmV8_models.DaldaVoModel model)
	{
		// Must run before the three combination conversions, because they look up load cases by
		// name in this exact collection. Keeping it in a local means ULS, fire and SLS
		// combinations all reference the same V9 LoadCase instances that are stored in LoadCases,
		// rather than separate copies with equal names.
		var loadCases = model.LoadCases.ToV9();
		return new DdmV9_model.DaldaVoModel()
		{
			DesignSettings = model.DesignSettings.ToV9(),
			DocumentationSettings = model.DocumentationSettings.ToV9(),
			BucklingSettings = model.BucklingSettings.ToV9(),
			FireSettings = model.FireSettings.ToV9(),
			ColumnProperties = model.ColumnProperties.ToV9(),
			Supports = model.Supports.ToV9(),
			LoadCases = loadCases,
			ULSLoadCombinations = model.ULSLoadCombinations.ToV9(loadCases),
			FireLoadCombinations = model.FireLoadCombinations.ToV9(loadCases),
			SLSLoadCombinations = model.SLSLoadCombinations.ToV9(loadCases)
		};
	}

	/// <summary>
	/// Builds a lookup from each V8 load group to one freshly converted V9 group. Dictionary.Add
	/// throws ArgumentException if two groups compare equal as keys, so the input must not repeat a
	/// group under LoadGroup's equality. Keying on the V8 group is what lets several load cases
	/// that share a group end up sharing a single V9 group object.
	/// </summary>
	private static Dictionary<LoadGroup, DdmV9_model.LoadCases.LoadGroup> LoadGroupMapping(this IEnumerable<LoadGroup> loadGroups)
	{
		Dictionary<LoadGroup, DdmV9_model.LoadCases.LoadGroup> lookup = new();
		foreach (var group in loadGroups)
		{
			lookup.Add(group, group.ToV9());
		}

		return lookup;
	}

	/// <summary>
	/// Custom duration and the three psi factors carry over, with only the duration and the type
	/// needing enum mapping. The result keeps no link to the V8 group, so sharing across load cases
	/// comes only from the lookup built above.
	/// </summary>
	private static DdmV9_model.LoadCases.LoadGroup ToV9(this LoadGroup loadGroup)
	{
		return new DdmV9_model.LoadCases.LoadGroup()
		{
			CustomLoadDuration = loadGroup.CustomLoadDuration.ToV9(),
			CustomPsi0 = loadGroup.CustomPsi0,
			CustomPsi1 = loadGroup.CustomPsi1,
			CustomPsi2 = loadGroup.CustomPsi2,
			Type = loadGroup.Type.ToV9()
		};
	}

	/// <summary>
	/// Maps each of the thirteen listed V8 group types to the V9 member of the same name. The
	/// discard arm catches any other value, such as an integer cast to the enum, and throws instead
	/// of guessing a type.
	/// </summary>
	private static DdmV9_common.LoadGroupType ToV9(this DdmV8_common.LoadGroupType loadGroupType)
	{
		return loadGroupType switch
		{
			DdmV8_common.LoadGroupType.PermanentLoad => DdmV9_common.LoadGroupType.PermanentLoad,
			DdmV8_common.LoadGroupType.DeadLoadVariable => DdmV9_common.LoadGroupType.DeadLoadVariable,
			DdmV8_common.LoadGroupType.SnowLoad => DdmV9_common.LoadGroupType.SnowLoad,
			DdmV8_common.LoadGroupType.WindLoad => DdmV9_common.LoadGroupType.WindLoad,
			DdmV8_common.LoadGroupType.LiveLoadCategoryA => DdmV9_common.LoadGroupType.LiveLoadCategoryA,
			DdmV8_common.LoadGroupType.LiveLoadCategoryB => DdmV9_common.LoadGroupType.LiveLoadCategoryB,
			DdmV8_common.LoadGroupType.LiveLoadCategoryC => DdmV9_common.LoadGroupType.LiveLoadCategoryC,
			DdmV8_common.LoadGroupType.LiveLoadCategoryD => DdmV9_common.LoadGroupType.LiveLoadCategoryD,
			DdmV8_common.LoadGroupType.LiveLoadCategoryE => DdmV9_common.LoadGroupType.LiveLoadCategoryE,
			DdmV8_common.LoadGroupType.LiveLoadCategoryF => DdmV9_common.LoadGroupType.LiveLoadCategoryF,
			DdmV8_common.LoadGroupType.LiveLoadCategoryG => DdmV9_common.LoadGroupType.LiveLoadCategoryG,
			DdmV8_common.LoadGroupType.LiveLoadCategoryH => DdmV9_common.LoadGroupType.LiveLoadCategoryH,
			DdmV8_common.LoadGroupType.VariableLoad => DdmV9_common.LoadGroupType.VariableLoad,
			_ => throw new Exception("Unable to convert load group type")
		};
	}

	/// <summary>
	/// The design code goes through the constructor, which runs before the initializer assigns any
	/// of the partial factors and other settings. Factors, cot theta and humidity are plain values
	/// copied as they are, while each enum setting goes through its own mapper and throws on an
	/// unlisted value.
	/// </summary>
	private static DdmV9_settings.DesignSettings ToV9(this DdmV8_settings.DesignSettings designSettings)
	{
		// ExposedToPrecipitationAndSolarRadiation has no V8 source here and is set to true for
		// every converted model, whatever the V8 settings hold.
		return new DdmV9_settings.DesignSettings(designSettings.DesignCode.ToV9())
		{
			SteelGammaM0 = designSettings.SteelGammaM0,
			SteelGammaM1 = designSettings.SteelGammaM1,
			SteelGammaMFi = designSettings.SteelGammaMFi,
			TimberGammaMFi = designSettings.TimberGammaMFi,
			TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
			TimberGammaMSolid = designSettings.TimberGammaMSolid,
			ServiceClass = designSettings.ServiceClass.ToV9(),
			ConcreteGammaC = designSettings.ConcreteGammaC,
			ConcreteGammaCE = designSettings.ConcreteGammaCE,
			ConcreteGammaCEFi = designSettings.ConcreteGammaCEFi,
			ConcreteGammaCFi = designSettings.ConcreteGammaCFi,
			ConcreteGammaS = designSettings.ConcreteGammaS,
			ConcreteGammaSFi = designSettings.ConcreteGammaSFi,
			CotTheta = designSettings.CotTheta,
			RelativeHumidity = designSettings.RelativeHumidity,
			ExposedToPrecipitationAndSolarRadiation = true,
			ConcreteGammaCTension = designSettings.ConcreteGammaCTension,
			ConcreteGammaCTensionFi = designSettings.ConcreteGammaCTensionFi,
			UseRebarsInCompression = designSettings.UseRebarsInCompression.ToV9(),
			CharacteristicSnowLoad = designSettings.CharacteristicSnowLoad.ToV9(),
			ConsequenceClass = designSettings.ConsequenceClass.ToV9(),
			SafetyClass = designSettings.SafetyClass.ToV9(),
			SiteLocation = designSettings.SiteLocation.ToV9(),
		};
	}

	/// <summary>
	/// Maps the three snow-load bands by name; any other value throws.
	/// </summary>
	private static DdmV9_common.CharacteristicSnowLoadOptions ToV9(this DdmV8_common.CharacteristicSnowLoadOptions characteristicSnowLoadOptions)
	{
		return characteristicSnowLoadOptions switch
		{
			DdmV8_common.CharacteristicSnowLoadOptions.Between1_2 => DdmV9_common.CharacteristicSnowLoadOptions.Between1_2,
			DdmV8_common.CharacteristicSnowLoadOptions.Between2_3 => DdmV9_common.CharacteristicSnowLoadOptions.Between2_3,
			DdmV8_common.CharacteristicSnowLoadOptions.Above3 => DdmV9_common.CharacteristicSnowLoadOptions.Above3,
			_ => throw new Exception("Unable to convert CharacteristicSnowLoadOptions")
		};
	}

	/// <summary>
	/// Maps CC1, CC2 and CC3 to their V9 namesakes; any other value throws.
	/// </summary>
	private static DdmV9_common.ConsequenceClass ToV9(this DdmV8_common.ConsequenceClass consequenceClass)
	{
		return consequenceClass switch
		{
			DdmV8_common.ConsequenceClass.CC1 => DdmV9_common.ConsequenceClass.CC1,
			DdmV8_common.ConsequenceClass.CC2 => DdmV9_common.ConsequenceClass.CC2,
			DdmV8_common.ConsequenceClass.CC3 => DdmV9_common.ConsequenceClass.CC3,
			_ => throw new Exception("Unable to convert consequence class")
		};
	}

	/// <summary>
	/// Maps the three safety classes by name; any value outside them throws.
	/// </summary>
	private static DdmV9_common.SafetyClass ToV9(this DdmV8_common.SafetyClass safetyClass)
	{
		return safetyClass switch
		{
			DdmV8_common.SafetyClass.Class1 => DdmV9_common.SafetyClass.Class1,
			DdmV8_common.SafetyClass.Class2 => DdmV9_common.SafetyClass.Class2,
			DdmV8_common.SafetyClass.Class3 => DdmV9_common.SafetyClass.Class3,
			_ => throw new Exception("Unable to convert safety class")
		};
	}

	/// <summary>
	/// Maps each of the three site locations to the V9 member of the same name; any other value
	/// throws.
	/// </summary>
	private static DdmV9_common.SiteLocation ToV9(this DdmV8_common.SiteLocation siteLocation)
	{
		return siteLocation switch
		{
			DdmV8_common.SiteLocation.CENMemberStateBelow1000m => DdmV9_common.SiteLocation.CENMemberStateBelow1000m,
			DdmV8_common.SiteLocation.CENMemberStateAbove1000m => DdmV9_common.SiteLocation.CENMemberStateAbove1000m,
			DdmV8_common.SiteLocation.FinlandIcelandNorwaySweden => DdmV9_common.SiteLocation.FinlandIcelandNorwaySweden,
			_ => throw new Exception("Unable to convert site location")
		};
	}

	/// <summary>
	/// Auto, Yes and No map one to one; an unlisted value throws rather than falling back to Auto.
	/// </summary>
	private static DdmV9_common.UseRebarsInCompressionOptions ToV9(this DdmV8_common.UseRebarsInCompressionOptions useRebarsInCompressionOptions)
	{
		return useRebarsInCompressionOptions switch
		{
			DdmV8_common.UseRebarsInCompressionOptions.Auto => DdmV9_common.UseRebarsInCompressionOptions.Auto,
			DdmV8_common.UseRebarsInCompressionOptions.Yes => DdmV9_common.UseRebarsInCompressionOptions.Yes,
			DdmV8_common.UseRebarsInCompressionOptions.No => DdmV9_common.UseRebarsInCompressionOptions.No,
			_ => throw new Exception("Unable to convert useRebarsInCompressionOptions")
		};
	}
	/// <summary>
	/// Checks the three Eurocode variants in turn with == and returns the matching V9 code;
	/// anything that matches none of them falls through to the throw.
	/// </summary>
	private static DdmV9_common.DesignCode ToV9(this DdmV8_common.DesignCode designCode)
	{
		if (designCode == DdmV8_common.DesignCode.Eurocode) return DdmV9_common.DesignCode.Eurocode;
		if (designCode == DdmV8_common.DesignCode.EurocodeDKNA) return DdmV9_common.DesignCode.EurocodeDKNA;
		if (designCode == DdmV8_common.DesignCode.EurocodeSSNA) return DdmV9_common.DesignCode.EurocodeSSNA;
		throw new Exception("Unable to convert design code");
	}

	/// <summary>
	/// Maps the three service classes by name; any other value throws.
	/// </summary>
	private static DdmV9_common.ServiceClass ToV9(this DdmV8_common.ServiceClass serviceClass)
	{
		return serviceClass switch
		{
			DdmV8_common.ServiceClass.ServiceClass1 => DdmV9_common.ServiceClass.ServiceClass1,
			DdmV8_common.ServiceClass.ServiceClass2 => DdmV9_common.ServiceClass.ServiceClass2,
			DdmV8_common.ServiceClass.ServiceClass3 => DdmV9_common.ServiceClass.ServiceClass3,
			_ => throw new Exception("Unable to convert service class")
		};
	}

	/// <summary>
	/// Header text slots, header image, title, description and display flags are copied one to one.
	/// Only the data point list needs a deeper conversion.
	/// </summary>
	private static DdmV9_settings.DocumentationSettings ToV9(this DdmV8_settings.DocumentationSettings documentationSettings)
	{
		return new DdmV9_settings.DocumentationSettings()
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
			DataPoints = documentationSettings.DataPoints.ToV9()
		};
	}

	/// <summary>
	/// Builds a new V9 collection holding one converted point per source point, in the source's
	/// enumeration order; an empty source gives an empty collection.
	/// </summary>
	private static DdmV9_model.PropertyChangedCollection<DdmV9_settings.DataPoint> ToV9(this DdmV8_models.PropertyChangedCollection<DdmV8_settings.DataPoint> dataPoints)
	{
		DdmV9_model.PropertyChangedCollection<DdmV9_settings.DataPoint> dataPoints_v9 = new();
		foreach (var dataPoint in dataPoints)
		{
			dataPoints_v9.Add(dataPoint.ToV9());
		}
		return dataPoints_v9;
	}

	/// <summary>
	/// Only Location reaches the V9 point, passed through its constructor; no other state of the V8
	/// point is copied.
	/// </summary>
	private static DdmV9_settings.DataPoint ToV9(this DdmV8_settings.DataPoint dataPoint)
	{
		return new DdmV9_settings.DataPoint(dataPoint.Location);
	}

	/// <summary>
	/// The two restraint flags copy directly, while weak-axis restraint and both load attack points
	/// are enums mapped by their own converters.
	/// </summary>
	private static DdmV9_settings.BucklingSettings ToV9(this DdmV8_settings.BucklingSettings bucklingSettings)
	{
		return new DdmV9_settings.BucklingSettings()
		{
			StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
			TwistRestrained = bucklingSettings.TwistRestrained,
			StrongAxisLoadAttackPoint = bucklingSettings.StrongAxisLoadAttackPoint.ToV9(),
			WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV9(),
			WeakAxisLoadAttackPoint = bucklingSettings.WeakAxisLoadAttackPoint.ToV9()
		};
	}

	/// <summary>
	/// Maps the four restraint options by name; any other value throws.
	/// </summary>
	private static DdmV9_common.WeakAxisRestraint ToV9(this DdmV8_common.WeakAxisRestraint weakAxisRestraint)
	{
		return weakAxisRestraint switch
		{
			DdmV8_common.WeakAxisRestraint.Free => DdmV9_common.WeakAxisRestraint.Free,
			DdmV8_common.WeakAxisRestraint.Restraint => DdmV9_common.WeakAxisRestraint.Restraint,
			DdmV8_common.WeakAxisRestraint.TopRestraint => DdmV9_common.WeakAxisRestraint.TopRestraint,
			DdmV8_common.WeakAxisRestraint.BottomRestraint => DdmV9_common.WeakAxisRestraint.BottomRestraint,
			_ => throw new Exception("Unable to convert weak axis restrant")
		};
	}

	/// <summary>
	/// Top, Middle and Bottom map one to one; any other value throws.
	/// </summary>
	private static DdmV9_common.LoadAttackPoint ToV9(this DdmV8_common.LoadAttackPoint loadAttackPoint)
	{
		return loadAttackPoint switch
		{
			DdmV8_common.LoadAttackPoint.Top => DdmV9_common.LoadAttackPoint.Top,
			DdmV8_common.LoadAttackPoint.Middle => DdmV9_common.LoadAttackPoint.Middle,
			DdmV8_common.LoadAttackPoint.Bottom => DdmV9_common.LoadAttackPoint.Bottom,
			_ => throw new Exception("Unable to convert load attack point")
		};
	}

	/// <summary>
	/// Exposure flags, fire time and steel temperature are copied as plain values; calculation
	/// method and fire type go through enum mappers that throw on unlisted values.
	/// </summary>
	private static DdmV9_settings.FireSettings ToV9(this DdmV8_settings.FireSettings fireSettings)
	{
		return new DdmV9_settings.FireSettings()
		{
			BottomFireExposed = fireSettings.BottomFireExposed,
			FireTime = fireSettings.FireTime,
			LeftSideFireExposed = fireSettings.LeftSideFireExposed,
			RightSideFireExposed = fireSettings.RightSideFireExposed,
			SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV9(),
			SteelFireTemperature = fireSettings.SteelFireTemperature,
			TopFireExposed = fireSettings.TopFireExposed,
			FireType = fireSettings.FireType.ToV9()
		};
	}

	/// <summary>
	/// Maps the two fire types by name; any other value throws.
	/// </summary>
	private static DdmV9_common.FireType ToV9(this DdmV8_common.FireType fireType)
	{
		return fireType switch
		{
			DdmV8_common.FireType.StandardFire => DdmV9_common.FireType.StandardFire,
			DdmV8_common.FireType.ExternalFire => DdmV9_common.FireType.ExternalFire,
			_ => throw new Exception("Unable to convert FireType")
		};
	}

	/// <summary>
	/// Maps the two steel fire calculation methods by name; any other value throws.
	/// </summary>
	private static DdmV9_common.SteelFireCalculationMethod ToV9(this DdmV8_common.SteelFireCalculationMethod steelFireCalculationMethod)
	{
		return steelFireCalculationMethod switch
		{
			DdmV8_common.SteelFireCalculationMethod.FireTime => DdmV9_common.SteelFireCalculationMethod.FireTime,
			DdmV8_common.SteelFireCalculationMethod.FireTemperature => DdmV9_common.SteelFireCalculationMethod.FireTemperature,
			_ => throw new Exception("Unable to convert steel fire calculation")
		};
	}

	/// <summary>
	/// Dispatches on the runtime subtype to the specific converter and returns the result as the V9
	/// base type. A null value matches none of the type patterns, so it reaches the discard arm and
	/// throws, as does any subtype not listed.
	/// </summary>
	private static DdmV9_model.ColumnProperties.ColumnProperties ToV9(this DdmV8_models.ColumnProperties.ColumnProperties columnProperties)
	{
		return columnProperties switch
		{
			DdmV8_models.ColumnProperties.SteelColumnProperties p => p.ToV9(),
			DdmV8_models.ColumnProperties.TimberColumnProperties p => p.ToV9(),
			DdmV8_models.ColumnProperties.RectangularConcreteColumnProperties p => p.ToV9(),
			DdmV8_models.ColumnProperties.RoundConcreteColumnProperties p => p.ToV9(),
			DdmV8_models.ColumnProperties.ConcreteWallProperties p => p.ToV9(),
			_ => throw new Exception("Unable to convert beam properties")
		};
	}

	/// <summary>
	/// Rewrites three accepted square hollow section name formats into the matching RHS name with
	/// the single side length repeated as width and height, then converts the grade. Names of any
	/// other shape or format pass through unchanged.
	/// </summary>
	private static DdmV9_model.ColumnProperties.SteelColumnProperties ToV9(this DdmV8_models.ColumnProperties.SteelColumnProperties steelColumnProperties)
	{
		var sectionName = steelColumnProperties.SectionName;

		// Fixes for incorrectly defined SHS-columns
		var parts = sectionName.Split(' ');
		// Only a name of exactly two space-separated parts with an SHS prefix in any letter case
		// is considered; "SHS 100/5/10/C" splits into "SHS" and "100/5/10/C", while "SHS 100 / 5"
		// has four parts and is left alone.
		if (parts.Length == 2 && parts[0].ToUpper() == "SHS")
		{
			parts = parts[1].Split('/');
			// Needs four slash-separated parts, three numbers and a final C in any case:
			// "100/5/10/C" gives b = 100, t = 5, r = 10. All three numbers must parse under the
			// current culture or the name is kept.
			if (parts.Length == 4
				&& double.TryParse(parts[0], out double b)
				&& double.TryParse(parts[1], out double t)
				&& double.TryParse(parts[2], out double r)
				&& parts[3].ToUpper() == "C")
			{
				// The parsed doubles are written back with default formatting in the current
				// culture, so "SHS 100.0/5.0/10/c" comes out as "RHS 100/100/5/10/C", with the
				// side repeated and the trailing letter normalised to upper case.
				sectionName = $"RHS {b}/{b}/{t}/{r}/C";
			}
		}

		// Each pass re-splits the current name, so a name already rewritten to RHS by an earlier
		// pass no longer starts with SHS and is skipped by the remaining passes.
		parts = sectionName.Split(' ');
		if (parts.Length == 2 && parts[0].ToUpper() == "SHS")
		{
			parts = parts[1].Split('/');
			// Needs five parts, four numbers and a final H: "SHS 120/6/9/4/H" becomes "RHS
			// 120/120/6/9/4/H", the first number repeated and the other three kept in their order.
			if (parts.Length == 5
				&& double.TryParse(parts[0], out double s)
				&& double.TryParse(parts[1], out double r1)
				&& double.TryParse(parts[2], out double r2)
				&& double.TryParse(parts[3], out double r3)
				&& parts[4].ToUpper() == "H")
			{
				sectionName = $"RHS {s}/{s}/{r1}/{r2}/{r3}/H";
			}
		}

		parts = sectionName.Split(' ');
		if (parts.Length == 2 && parts[0].ToUpper() == "SHS")
		{
			parts = parts[1].Split('/');
			// Needs exactly two numeric parts: "SHS 100/5" becomes "RHS 100/100/5". An SHS name
			// that fits none of the three patterns, for example "SHS 100/5/10" with three parts,
			// keeps its original text.
			if (parts.Length == 2
				&& double.TryParse(parts[0], out double r1)
				&& double.TryParse(parts[1], out double t1))
			{
				sectionName = $"RHS {r1}/{r1}/{t1}";
			}
		}

		// Only the possibly rewritten section name and the converted grade are set on the result.
		return new DdmV9_model.ColumnProperties.SteelColumnProperties()
		{
			SectionName = sectionName,
			SteelGrade = steelColumnProperties.SteelGrade.ToV9()
		};
	}

	/// <summary>
	/// Dispatches on whether the grade is custom or standard; a null value or any other subtype
	/// reaches the discard arm and throws.
	/// </summary>
	private static DdmV9_model.Materials.Steel.SteelGrade ToV9(this DdmV8_models.Materials.Steel.SteelGrade steelGrade)
	{
		return steelGrade switch
		{
			DdmV8_models.Materials.Steel.CustomSteelGrade c => c.ToV9(),
			DdmV8_models.Materials.Steel.StandardSteelGrade c => c.ToV9(),
			_ => throw new Exception("Unable to convert steel grade")
		};
	}

	/// <summary>
	/// A custom steel grade is rebuilt from its yield stress and Young's modulus alone.
	/// </summary>
	private static DdmV9_model.Materials.Steel.CustomSteelGrade ToV9(this DdmV8_models.Materials.Steel.CustomSteelGrade customSteelGrade)
	{
		return new DdmV9_model.Materials.Steel.CustomSteelGrade()
		{
			YieldStress = customSteelGrade.YieldStress,
			YoungsModulus = customSteelGrade.YoungsModulus,
		};
	}

	/// <summary>
	/// Compares with == against six known V8 grades in turn and returns the V9 member of the same
	/// name rather than building an object from properties; any other grade throws.
	/// </summary>
	private static DdmV9_model.Materials.Steel.StandardSteelGrade ToV9(this DdmV8_models.Materials.Steel.StandardSteelGrade standardSteelGrade)
	{
		if (standardSteelGrade == DdmV8_models.Materials.Steel.StandardSteelGrade.S235) return DdmV9_model.Materials.Steel.StandardSteelGrade.S235;
		if (standardSteelGrade == DdmV8_models.Materials.Steel.StandardSteelGrade.S275) return DdmV9_model.Materials.Steel.StandardSteelGrade.S275;
		if (standardSteelGrade == DdmV8_models.Materials.Steel.StandardSteelGrade.S355) return DdmV9_model.Materials.Steel.StandardSteelGrade.S355;
		if (standardSteelGrade == DdmV8_models.Materials.Steel.StandardSteelGrade.S420) return DdmV9_model.Materials.Steel.StandardSteelGrade.S420;
		if (standardSteelGrade == DdmV8_models.Materials.Steel.StandardSteelGrade.S450) return DdmV9_model.Materials.Steel.StandardSteelGrade.S450;
		if (standardSteelGrade == DdmV8_models.Materials.Steel.StandardSteelGrade.S460) return DdmV9_model.Materials.Steel.StandardSteelGrade.S460;
		throw new Exception("Unable to convert standard steel grade");
	}

	/// <summary>
	/// The timber section name is copied unchanged, unlike the steel path, so only the grade needs
	/// conversion.
	/// </summary>
	private static DdmV9_model.ColumnProperties.TimberColumnProperties ToV9(this DdmV8_models.ColumnProperties.TimberColumnProperties timberColumnProperties)
	{
		return new DdmV9_model.ColumnProperties.TimberColumnProperties()
		{
			SectionName = timberColumnProperties.SectionName,
			TimberGrade = timberColumnProperties.TimberGrade.ToV9()
		};
	}

	/// <summary>
	/// Dispatches on custom versus standard timber grade; null or any other subtype throws.
	/// </summary>
	private static DdmV9_model.Materials.Timber.TimberGrade ToV9(this DdmV8_models.Materials.Timber.TimberGrade timberGrade)
	{
		return timberGrade switch
		{
			DdmV8_models.Materials.Timber.CustomTimberGrade c => c.ToV9(),
			DdmV8_models.Materials.Timber.StandardTimberGrade c => c.ToV9(),
			_ => throw new Exception("Unable to convert timber grade")
		};
	}

	/// <summary>
	/// Every density, strength and stiffness value is copied as it is; only the timber type is an
	/// enum that needs mapping.
	/// </summary>
	private static DdmV9_model.Materials.Timber.CustomTimberGrade ToV9(this DdmV8_models.Materials.Timber.CustomTimberGrade customTimberGrade)
	{
		return new DdmV9_model.Materials.Timber.CustomTimberGrade()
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
			Type = customTimberGrade.Type.ToV9(),
			YoungsModulus = customTimberGrade.YoungsModulus
		};
	}

	/// <summary>
	/// Maps solid timber and glulam by name; any other value throws.
	/// </summary>
	private static DdmV9_common.TimberType ToV9(this DdmV8_common.TimberType timberType)
	{
		return timberType switch
		{
			DdmV8_common.TimberType.SolidTimber => DdmV9_common.TimberType.SolidTimber,
			DdmV8_common.TimberType.Glulam => DdmV9_common.TimberType.Glulam,
			_ => throw new Exception("Unable to convert timber type")
		};
	}

	/// <summary>
	/// Compares with == against ten named V8 grades, four solid and six glulam, and returns the V9
	/// grade of the same name; anything else throws.
	/// </summary>
	private static DdmV9_model.Materials.Timber.StandardTimberGrade ToV9(this DdmV8_models.Materials.Timber.StandardTimberGrade standardTimberGrade)
	{
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.C14) return DdmV9_model.Materials.Timber.StandardTimberGrade.C14;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.C18) return DdmV9_model.Materials.Timber.StandardTimberGrade.C18;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.C24) return DdmV9_model.Materials.Timber.StandardTimberGrade.C24;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.C30) return DdmV9_model.Materials.Timber.StandardTimberGrade.C30;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.GL24c) return DdmV9_model.Materials.Timber.StandardTimberGrade.GL24c;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.GL24h) return DdmV9_model.Materials.Timber.StandardTimberGrade.GL24h;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.GL28c) return DdmV9_model.Materials.Timber.StandardTimberGrade.GL28c;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.GL28h) return DdmV9_model.Materials.Timber.StandardTimberGrade.GL28h;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.GL30c) return DdmV9_model.Materials.Timber.StandardTimberGrade.GL30c;
		if (standardTimberGrade == DdmV8_models.Materials.Timber.StandardTimberGrade.GL30h) return DdmV9_model.Materials.Timber.StandardTimberGrade.GL30h;
		throw new Exception("Unable to convert standard timber grade");
	}

	/// <summary>
	/// Geometry, rebar diameters and counts and cover copy directly, while strength class,
	/// longitudinal reinforcement and stirrups go through their own converters. Stirrups may be
	/// null and stay null.
	/// </summary>
	private static DdmV9_model.ColumnProperties.RectangularConcreteColumnProperties ToV9(this DdmV8_models.ColumnProperties.RectangularConcreteColumnProperties concreteColumnProperties)
	{
		return new DdmV9_model.ColumnProperties.RectangularConcreteColumnProperties()
		{
			Depth = concreteColumnProperties.Depth,
			CornerRebarDiameter = concreteColumnProperties.CornerRebarDiameter,
			SideRebarDiameter = concreteColumnProperties.SideRebarDiameter,
			TopAndBottomRebarDiameter = concreteColumnProperties.TopAndBottomRebarDiameter,
			ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV9(),
			Cover = concreteColumnProperties.Cover,
			LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV9(),
			NumberOfSideRebars = concreteColumnProperties.NumberOfSideRebars,
			NumberOfTopAndBottomRebars = concreteColumnProperties.NumberOfTopAndBottomRebars,
			Stirrups = concreteColumnProperties.Stirrups.ToV9(),
			Width = concreteColumnProperties.Width
		};
	}

	/// <summary>
	/// Same pattern as the rectangular column: diameter, rebar size and count and cover copy
	/// directly, material parts are converted, and null stirrups stay null.
	/// </summary>
	private static DdmV9_model.ColumnProperties.RoundConcreteColumnProperties ToV9(this DdmV8_models.ColumnProperties.RoundConcreteColumnProperties concreteColumnProperties)
	{
		return new DdmV9_model.ColumnProperties.RoundConcreteColumnProperties()
		{
			Diameter = concreteColumnProperties.Diameter,
			RebarDiameter = concreteColumnProperties.RebarDiameter,
			NumberRebars = concreteColumnProperties.NumberRebars,
			ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV9(),
			Cover = concreteColumnProperties.Cover,
			LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV9(),
			Stirrups = concreteColumnProperties.Stirrups.ToV9()
		};
	}

	/// <summary>
	/// The primary net is always converted, while the secondary net uses ?. so a wall without one
	/// keeps a null secondary net instead of failing.
	/// </summary>
	private static DdmV9_model.ColumnProperties.ConcreteWallProperties ToV9(this DdmV8_models.ColumnProperties.ConcreteWallProperties concreteColumnProperties)
	{
		return new DdmV9_model.ColumnProperties.ConcreteWallProperties()
		{
			PrimaryRebarNet = concreteColumnProperties.PrimaryRebarNet.ToV9(),
			SecondaryRebarNet = concreteColumnProperties.SecondaryRebarNet?.ToV9(),
			Thickness = concreteColumnProperties.Thickness,
			ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV9(),
			Cover = concreteColumnProperties.Cover,
			LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV9(),
			Stirrups = concreteColumnProperties.Stirrups.ToV9()
		};
	}

	/// <summary>
	/// Copies the auto-spacing flag, diameter, edge distance and spacing into a new V9 net.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.RebarNet ToV9(this DdmV8_models.Materials.Concrete.RebarNet rebarNet)
	{
		return new DdmV9_model.Materials.Concrete.RebarNet()
		{
			AutoSpacing = rebarNet.AutoSpacing,
			Diameter = rebarNet.Diameter,
			DistanceFromEdge = rebarNet.DistanceFromEdge,
			Spacing = rebarNet.Spacing
		};
	}

	/// <summary>
	/// Dispatches on custom versus standard concrete class; null or any other subtype throws.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.ConcreteStrengthClass ToV9(this DdmV8_models.Materials.Concrete.ConcreteStrengthClass concreteStrengthClass)
	{
		return concreteStrengthClass switch
		{
			DdmV8_models.Materials.Concrete.CustomConcreteStrengthClass c => c.ToV9(),
			DdmV8_models.Materials.Concrete.StandardConcreteStrengthClass c => c.ToV9(),
			_ => throw new Exception("Unable to convert concrete strength class")
		};
	}

	/// <summary>
	/// A custom concrete class keeps aggregate size and compressive strength, and maps aggregate
	/// type and cement class through their enum converters.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.CustomConcreteStrengthClass ToV9(this DdmV8_models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass)
	{
		return new DdmV9_model.Materials.Concrete.CustomConcreteStrengthClass()
		{
			AggregateSize = customConcreteStrengthClass.AggregateSize,
			AggregateType = customConcreteStrengthClass.AggregateType.ToV9(),
			CementClass = customConcreteStrengthClass.CementClass.ToV9(),
			CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
		};
	}

	/// <summary>
	/// Maps cement classes S, N and R by name; any other value throws.
	/// </summary>
	private static DdmV9_common.CementClass ToV9(this DdmV8_common.CementClass cementClass)
	{
		return cementClass switch
		{
			DdmV8_common.CementClass.ClassS => DdmV9_common.CementClass.ClassS,
			DdmV8_common.CementClass.ClassN => DdmV9_common.CementClass.ClassN,
			DdmV8_common.CementClass.ClassR => DdmV9_common.CementClass.ClassR,
			_ => throw new Exception("Unable to convert cement class")
		};
	}

	/// <summary>
	/// Maps the two aggregate types by name; any other value throws.
	/// </summary>
	private static DdmV9_common.ConcreteAggregate ToV9(this DdmV8_common.ConcreteAggregate concreteAggregate)
	{
		return concreteAggregate switch
		{
			DdmV8_common.ConcreteAggregate.Siliceous => DdmV9_common.ConcreteAggregate.Siliceous,
			DdmV8_common.ConcreteAggregate.Calcareous => DdmV9_common.ConcreteAggregate.Calcareous,
			_ => throw new Exception("Unable to convert concrete aggregate")
		};
	}

	/// <summary>
	/// Matches the V8 class by its Name string, exactly and case-sensitively, against fourteen
	/// standard names from C12 to C90, and builds a new V9 class from that name. A name such as
	/// "c30" or "C65" matches none of them and throws.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.StandardConcreteStrengthClass ToV9(this DdmV8_models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass)
	{
		DdmV9_model.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass_v9;
		if (standardConcreteStrengthClass.Name == "C12") standardConcreteStrengthClass_v9 = new("C12");
		else if (standardConcreteStrengthClass.Name == "C16") standardConcreteStrengthClass_v9 = new("C16");
		else if (standardConcreteStrengthClass.Name == "C20") standardConcreteStrengthClass_v9 = new("C20");
		else if (standardConcreteStrengthClass.Name == "C25") standardConcreteStrengthClass_v9 = new("C25");
		else if (standardConcreteStrengthClass.Name == "C30") standardConcreteStrengthClass_v9 = new("C30");
		else if (standardConcreteStrengthClass.Name == "C35") standardConcreteStrengthClass_v9 = new("C35");
		else if (standardConcreteStrengthClass.Name == "C40") standardConcreteStrengthClass_v9 = new("C40");
		else if (standardConcreteStrengthClass.Name == "C45") standardConcreteStrengthClass_v9 = new("C45");
		else if (standardConcreteStrengthClass.Name == "C50") standardConcreteStrengthClass_v9 = new("C50");
		else if (standardConcreteStrengthClass.Name == "C55") standardConcreteStrengthClass_v9 = new("C55");
		else if (standardConcreteStrengthClass.Name == "C60") standardConcreteStrengthClass_v9 = new("C60");
		else if (standardConcreteStrengthClass.Name == "C70") standardConcreteStrengthClass_v9 = new("C70");
		else if (standardConcreteStrengthClass.Name == "C80") standardConcreteStrengthClass_v9 = new("C80");
		else if (standardConcreteStrengthClass.Name == "C90") standardConcreteStrengthClass_v9 = new("C90");
		else throw new Exception("Unable to convert standard concrete strength class");

		// Aggregate size is assigned after the name-based constructor runs; Name and AggregateSize
		// are the only V8 values that reach the result.
		standardConcreteStrengthClass_v9.AggregateSize = standardConcreteStrengthClass.AggregateSize;

		return standardConcreteStrengthClass_v9;
	}

	/// <summary>
	/// Dispatches on custom versus standard reinforcement; null or any other subtype throws.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.Reinforcement ToV9(this DdmV8_models.Materials.Concrete.Reinforcement reinforcement)
	{
		return reinforcement switch
		{
			DdmV8_models.Materials.Concrete.CustomReinforcement r => r.ToV9(),
			DdmV8_models.Materials.Concrete.StandardReinforcement r => r.ToV9(),
			_ => throw new Exception("Unable to convert reinforcement")
		};
	}

	/// <summary>
	/// A custom reinforcement keeps its yield strength and Young's modulus and maps its type
	/// through the enum converter.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.CustomReinforcement ToV9(this DdmV8_models.Materials.Concrete.CustomReinforcement customReinforcement)
	{
		return new DdmV9_model.Materials.Concrete.CustomReinforcement()
		{
			Type = customReinforcement.Type.ToV9(),
			YieldStrength = customReinforcement.YieldStrength,
			YoungsModulus = customReinforcement.YoungsModulus
		};
	}

	/// <summary>
	/// Maps the three reinforcement types by name; any other value throws.
	/// </summary>
	private static DdmV9_common.ReinforcementType ToV9(this DdmV8_common.ReinforcementType reinforcementType)
	{
		return reinforcementType switch
		{
			DdmV8_common.ReinforcementType.HotRolled => DdmV9_common.ReinforcementType.HotRolled,
			DdmV8_common.ReinforcementType.ColdWorked => DdmV9_common.ReinforcementType.ColdWorked,
			DdmV8_common.ReinforcementType.Quenched => DdmV9_common.ReinforcementType.Quenched,
			_ => throw new Exception("Unable to convert reinforcement type")
		};
	}

	/// <summary>
	/// Recognises only the two standard reinforcements Y and K, compared with ==, and returns the
	/// V9 member of the same name; anything else throws.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.StandardReinforcement ToV9(this DdmV8_models.Materials.Concrete.StandardReinforcement standardReinforcement)
	{
		if (standardReinforcement == DdmV8_models.Materials.Concrete.StandardReinforcement.Y) return DdmV9_model.Materials.Concrete.StandardReinforcement.Y;
		if (standardReinforcement == DdmV8_models.Materials.Concrete.StandardReinforcement.K) return DdmV9_model.Materials.Concrete.StandardReinforcement.K;
		throw new Exception("Unable to convert standard reinforcement");
	}

	/// <summary>
	/// Nullable in and out: a missing stirrup set returns null instead of throwing, which lets
	/// every concrete converter pass its stirrups straight through. A present set has its material
	/// converted through the reinforcement dispatch.
	/// </summary>
	private static DdmV9_model.Materials.Concrete.Stirrups? ToV9(this DdmV8_models.Materials.Concrete.Stirrups? stirrups)
	{
		if (stirrups == null) return null;
		return new DdmV9_model.Materials.Concrete.Stirrups()
		{
			Diameter = stirrups.Diameter,
			Material = stirrups.Material.ToV9(),
			Spacing = stirrups.Spacing
		};
	}

	/// <summary>
	/// Builds a new V9 support collection with one converted support per source support, in
	/// enumeration order.
	/// </summary>
	private static DdmV9_model.Supports.SupportCollection ToV9(this DdmV8_models.Supports.SupportCollection supports)
	{
		DdmV9_model.Supports.SupportCollection supportCollection = new();

		foreach (var support in supports)
		{
			supportCollection.Add(support.ToV9());
		}
		return supportCollection;
	}

	/// <summary>
	/// Comment and location copy directly; each of the six support directions is converted
	/// separately by the condition converter below.
	/// </summary>
	private static DdmV9_model.Supports.Support ToV9(this DdmV8_models.Supports.Support support)
	{
		return new DdmV9_model.Supports.Support()
		{
			Comment = support.Comment,
			Location = support.Location,
			WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV9(),
			StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV9(),
			StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV9(),
			WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV9(),
			ElongationSupport = support.ElongationSupport.ToV9(),
			TorsionSupport = support.TorsionSupport.ToV9()
		};
	}

	/// <summary>
	/// A spring condition keeps its stiffness through its own converter. Every other condition
	/// collapses to a plain V9 condition whose flag is true only when the V8 type is Fixed, so all
	/// non-fixed, non-spring types become the same false condition.
	/// </summary>
	private static DdmV9_model.Supports.SupportCondition ToV9(this DdmV8_models.Supports.SupportCondition supportCondition)
	{
		if (supportCondition is DdmV8_models.Supports.SpringSupportCondition c)
		{
			return c.ToV9();
		}
		else
		{
			return new DdmV9_model.Supports.SupportCondition(supportCondition.Type == DdmV8_common.SupportConditionType.Fixed);
		}
	}

	/// <summary>
	/// Carries over only the spring stiffness, passed through the V9 constructor.
	/// </summary>
	private static DdmV9_model.Supports.SpringSupportCondition ToV9(this DdmV8_models.Supports.SpringSupportCondition springSupportCondition)
	{
		return new DdmV9_model.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
	}

	/// <summary>
	/// Builds the group lookup once from GetLoadGroupOptions, so every load case resolves its group
	/// against the same dictionary and cases that share a group share its V9 counterpart; then each
	/// case is converted in order.
	/// </summary>
	private static DdmV9_model.LoadCases.LoadCaseCollection ToV9(this DdmV8_models.LoadCases.LoadCaseCollection loadCases)
	{
		var loadGroupMapping = loadCases.GetLoadGroupOptions().LoadGroupMapping();

		DdmV9_model.LoadCases.LoadCaseCollection loadCaseCollection = new();
		foreach (LoadCase loadCase in loadCases)
		{
			loadCaseCollection.Add(loadCase.ToV9(loadGroupMapping));
		}
		return loadCaseCollection;
	}

	/// <summary>
	/// A case whose group is not among those the lookup was built from leaves loadGroup null and
	/// the conversion throws. Name and the self-weight flag copy directly, and the three load lists
	/// are converted element by element.
	/// </summary>
	private static DdmV9_model.LoadCases.LoadCase ToV9(this DdmV8_models.LoadCases.LoadCase loadCase, Dictionary<DdmV8_models.LoadCases.LoadGroup, DdmV9_model.LoadCases.LoadGroup> loadGroupMapping)
	{
		loadGroupMapping.TryGetValue(loadCase.LoadGroup, out DdmV9_model.LoadCases.LoadGroup? loadGroup);
		if (loadGroup == null) throw new Exception("Unable to convert load group");

		return new DdmV9_model.LoadCases.LoadCase()
		{
			Name = loadCase.Name,
			IncludeSelfWeight = loadCase.IncludeSelfWeight,
			DistributedLoads = loadCase.DistributedLoads.ToV9(),
			PointLoads = loadCase.PointLoads.ToV9(),
			NormalPointLoads = loadCase.NormalPointLoads.ToV9(),
			LoadGroup = loadGroup
		};
	}

	/// <summary>
	/// Maps the five load durations by name; any other value throws.
	/// </summary>
	private static DdmV9_common.LoadDuration ToV9(this DdmV8_common.LoadDuration loadDuration)
	{
		return loadDuration switch
		{
			DdmV8_common.LoadDuration.Permanent => DdmV9_common.LoadDuration.Permanent,
			DdmV8_common.LoadDuration.LongTerm => DdmV9_common.LoadDuration.LongTerm,
			DdmV8_common.LoadDuration.MediumTerm => DdmV9_common.LoadDuration.MediumTerm,
			DdmV8_common.LoadDuration.ShortTerm => DdmV9_common.LoadDuration.ShortTerm,
			DdmV8_common.LoadDuration.Instantaneous => DdmV9_common.LoadDuration.Instantaneous,
			_ => throw new Exception("Unable to convert load duration")
		};
	}

	/// <summary>
	/// Builds a new V9 collection with one converted point load per source load, in enumeration
	/// order.
	/// </summary>
	private static DdmV9_model.PropertyChangedCollection<DdmV9_model.Loads.PointLoad> ToV9(this DdmV8_models.PropertyChangedCollection<DdmV8_models.Loads.PointLoad> pointLoads)
	{
		DdmV9_model.PropertyChangedCollection<DdmV9_model.Loads.PointLoad> pointLoadCollection = new();
		foreach (var pointLoad in pointLoads)
		{
			pointLoadCollection.Add(pointLoad.ToV9());
		}

		return pointLoadCollection;
	}

	/// <summary>
	/// Comment, location and both axes' loads and moments are copied as plain values.
	/// </summary>
	private static DdmV9_model.Loads.PointLoad ToV9(this DdmV8_models.Loads.PointLoad pointLoad)
	{
		return new DdmV9_model.Loads.PointLoad()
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
	/// Builds a new V9 collection with one converted normal point load per source load, in
	/// enumeration order.
	/// </summary>
	private static DdmV9_model.PropertyChangedCollection<DdmV9_model.Loads.NormalPointLoad> ToV9(this DdmV8_models.PropertyChangedCollection<DdmV8_models.Loads.NormalPointLoad> normalPointLoads)
	{
		DdmV9_model.PropertyChangedCollection<DdmV9_model.Loads.NormalPointLoad> normalPointLoadCollection = new();
		foreach (var normalPointLoad in normalPointLoads)
		{
			normalPointLoadCollection.Add(normalPointLoad.ToV9());
		}

		return normalPointLoadCollection;
	}

	/// <summary>
	/// Location, normal load, both eccentricities and the comment are copied as plain values.
	/// </summary>
	private static DdmV9_model.Loads.NormalPointLoad ToV9(this DdmV8_models.Loads.NormalPointLoad normalPointLoad)
	{
		return new DdmV9_model.Loads.NormalPointLoad()
		{
			Location = normalPointLoad.Location,
			NormalLoad = normalPointLoad.NormalLoad,
			StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
			WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
			Comment = normalPointLoad.Comment
		};
	}

	/// <summary>
	/// Builds a new V9 collection with one converted distributed load per source load, in
	/// enumeration order.
	/// </summary>
	private static DdmV9_model.PropertyChangedCollection<DdmV9_model.Loads.DistributedLoad> ToV9(this DdmV8_models.PropertyChangedCollection<DdmV8_models.Loads.DistributedLoad> distributedLoads)
	{
		DdmV9_model.PropertyChangedCollection<DdmV9_model.Loads.DistributedLoad> distributedLoadsCollection = new();
		foreach (var distributedLoad in distributedLoads)
		{
			distributedLoadsCollection.Add(distributedLoad.ToV9());
		}
		return distributedLoadsCollection;
	}

	/// <summary>
	/// The normal load and comment copy directly, while both axis load values and the location
	/// range are turned into new V9 value objects by the converters below.
	/// </summary>
	private static DdmV9_model.Loads.DistributedLoad ToV9(this DdmV8_models.Loads.DistributedLoad distributedLoad)
	{
		return new DdmV9_model.Loads.DistributedLoad()
		{
			Comment = distributedLoad.Comment,
			DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
			DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV9(),
			DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV9(),
			Location = distributedLoad.Location.ToV9()
		};
	}

	/// <summary>
	/// Copies the start and end load values into a new V9 value object.
	/// </summary>
	private static DdmV9_model.Loads.DistributedLoadValue ToV9(this DdmV8_models.Loads.DistributedLoadValue distributedLoadValue)
	{
		return new DdmV9_model.Loads.DistributedLoadValue()
		{
			End = distributedLoadValue.End,
			Start = distributedLoadValue.Start
		};
	}

	/// <summary>
	/// Copies Start and End of the location range into a new V9 location object.
	/// </summary>
	private static DdmV9_model.Loads.DistributedLoadLocation ToV9(this DdmV8_models.Loads.DistributedLoadLocation distributedLoadValue)
	{
		return new DdmV9_model.Loads.DistributedLoadLocation()
		{
			End = distributedLoadValue.End,
			Start = distributedLoadValue.Start
		};
	}

	/// <summary>
	/// Used for both ULS and fire combinations, which share the plain LoadCombination type; SLS
	/// combinations go through their own overload below. Every combination receives the same
	/// converted load case list for its name lookups.
	/// </summary>
	private static DdmV9_model.PropertyChangedCollection<DdmV9_model.LoadCombinations.LoadCombination> ToV9(this DdmV8_models.PropertyChangedCollection<DdmV8_models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<DdmV9_model.LoadCases.LoadCase> loadCases)
	{
		DdmV9_model.PropertyChangedCollection<DdmV9_model.LoadCombinations.LoadCombination> loadCombinationCollection = new();
		foreach (var loadCombination in loadCombinations)
		{
			loadCombinationCollection.Add(loadCombination.ToV9(loadCases));
		}
		return loadCombinationCollection;
	}

	/// <summary>
	/// Load duration is nullable on the V8 side, and ?. keeps a missing duration as null rather
	/// than mapping it.
	/// </summary>
	private static DdmV9_model.LoadCombinations.LoadCombination ToV9(this DdmV8_models.LoadCombinations.LoadCombination loadCombination, IEnumerable<DdmV9_model.LoadCases.LoadCase> loadCases)
	{
		return new DdmV9_model.LoadCombinations.LoadCombination()
		{
			Name = loadCombination.Name,
			LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV9(loadCases),
			Imperfection = loadCombination.Imperfection.ToV9(),
			LoadDuration = loadCombination.LoadDuration?.ToV9()
		};
	}

	/// <summary>
	/// Maps None, StrongAxis and WeakAxis by name; any other value throws.
	/// </summary>
	private static DdmV9_common.ImperfectionType ToV9(this DdmV8_common.ImperfectionType imperfectionType)
	{
		return imperfectionType switch
		{
			DdmV8_common.ImperfectionType.None => DdmV9_common.ImperfectionType.None,
			DdmV8_common.ImperfectionType.StrongAxis => DdmV9_common.ImperfectionType.StrongAxis,
			DdmV8_common.ImperfectionType.WeakAxis => DdmV9_common.ImperfectionType.WeakAxis,
			_ => throw new Exception("Unable to convert imperfection type")
		};
	}

	/// <summary>
	/// Converts each load case and factor entry in order against the shared converted load case
	/// list.
	/// </summary>
	private static DdmV9_model.PropertyChangedCollection<DdmV9_model.LoadCombinations.LoadCaseAndFactor> ToV9(this DdmV8_models.PropertyChangedCollection<DdmV8_models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<DdmV9_model.LoadCases.LoadCase> loadCases)
	{
		DdmV9_model.PropertyChangedCollection<DdmV9_model.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactorCollection = new();
		foreach (var loadCaseAndFactor in loadCaseAndFactors)
		{
			loadCaseAndFactorCollection.Add(loadCaseAndFactor.ToV9(loadCases));
		}
		return loadCaseAndFactorCollection;
	}

	private static DdmV9_model.LoadCombinations.LoadCaseAndFactor ToV9(this DdmV8_models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<DdmV9_model.LoadCases.LoadCase> loadCases)
	{
		// Resolves the V9 case by name with First: a V8 entry pointing at a case named "Snow"
		// picks the first converted case named "Snow". If no converted case has that name, First
		// throws InvalidOperationException; if names repeat, later cases with that name are never
		// picked.
		var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);

		return new DdmV9_model.LoadCombinations.LoadCaseAndFactor()
		{
			Factor = loadCaseAndFactor.Factor,
			LoadCase = loadCase
		};
	}

	/// <summary>
	/// Builds a new V9 collection with one converted SLS combination per source combination, in
	/// enumeration order.
	/// </summary>
	private static DdmV9_model.PropertyChangedCollection<DdmV9_model.LoadCombinations.SLSLoadCombination> ToV9(this DdmV8_models.PropertyChangedCollection<DdmV8_models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<DdmV9_model.LoadCases.LoadCase> loadCases)
	{
		DdmV9_model.PropertyChangedCollection<DdmV9_model.LoadCombinations.SLSLoadCombination> loadCombinationCollection = new();
		foreach (var loadCombination in loadCombinations)
		{
			loadCombinationCollection.Add(loadCombination.ToV9(loadCases));
		}

		return loadCombinationCollection;
	}

	/// <summary>
	/// Same as the plain combination converter, plus the deflection, crack width and relative
	/// stress check flags and their limits, which copy as plain values. A null load duration stays
	/// null.
	/// </summary>
	private static DdmV9_model.LoadCombinations.SLSLoadCombination ToV9(this DdmV8_models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<DdmV9_model.LoadCases.LoadCase> loadCases)
	{
		return new DdmV9_model.LoadCombinations.SLSLoadCombination()
		{
			Name = loadCombination.Name,
			LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV9(loadCases),
			DeflectionCheck = loadCombination.DeflectionCheck,
			DeflectionLimit = loadCombination.DeflectionLimit,
			FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
			CrackWidthCheck = loadCombination.CrackWidthCheck,
			CrackWidthLimit = loadCombination.CrackWidthLimit,
			RelativeStressCheck = loadCombination.RelativeStressCheck,
			RelativeStressLimit = loadCombination.RelativeStressLimit,
			Imperfection = loadCombination.Imperfection.ToV9(),
			LoadDuration = loadCombination.LoadDuration?.ToV9()
		};
	}
}
