/*
 * Keeps one shared unit converter per physical quantity as static properties. Each starts with a
 * default unit and limits on decimals and significant figures. Most have public setters, so
 * assigning a new converter changes it for every reader in the process. Area, moment of inertia,
 * section modulus and density have private setters and cannot be replaced from outside this class.
 */
using GarveZa.Library;
using GarveZa.Library.Units;


namespace BelveZa.Concrete.DesktopUI.Library.Services
{
	public static class UnitService
	{
		/// <summary>
		/// Lengths have two converters, centimetres here and millimetres for geometry, so one can
		/// be changed without affecting the other.
		/// </summary>
		public static IUnitConverter<Lenght> XAxesConverter { get; set; } = new UnitConverter<Lenght>
		{
			SelectedUnit = new UnitSettings<Lenght>
			{
				DefaultUnit = Lenght.cm,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}

		};
		public static IUnitConverter<Lenght> GeometryConverter { get; set; } = new UnitConverter<Lenght>
		{
			SelectedUnit = new UnitSettings<Lenght>
			{
				DefaultUnit = Lenght.mm,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};
		public static IUnitConverter<Force> ForceConverter { get; set; } = new UnitConverter<Force>
		{
			SelectedUnit = new UnitSettings<Force>
			{
				DefaultUnit = Force.kN,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};
		public static IUnitConverter<BendingMoment> BendingMomentConverter { get; set; } = new UnitConverter<BendingMoment>
		{
			SelectedUnit = new UnitSettings<BendingMoment>
			{
				DefaultUnit = BendingMoment.kNm,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};



		public static IUnitConverter<Frequency> FrequencyConverter { get; set; } = new UnitConverter<Frequency>
		{
			SelectedUnit = new UnitSettings<Frequency>
			{
				DefaultUnit = Frequency.Hz,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};
		/// <summary>
		/// This is a percentage with no decimals, and the significant-figure minimum is set to 0
		/// rather than 3.
		/// </summary>
		public static IUnitConverter<Number> UtilizationConverter { get; set; } = new UnitConverter<Number>
		{
			SelectedUnit = new UnitSettings<Number>
			{
				DefaultUnit = Number.Percentage,
				MaximumNumbersOfDecimals = 0,
				MinimumSignificantFigures = 0,
			}
		};
		/// <summary>
		/// These settings are decimal numbers with 0 decimals and 0 significant figures.
		/// </summary>
		public static IUnitConverter<Number> RelativeDeflectionConverter { get; set; } = new UnitConverter<Number>
		{
			SelectedUnit = new UnitSettings<Number>
			{
				DefaultUnit = Number.Decimals,
				MaximumNumbersOfDecimals = 0,
				MinimumSignificantFigures = 0,
			}
		};



		/// <summary>
		/// Unlike the other number converters, this one keeps two decimals and two significant
		/// figures.
		/// </summary>
		public static IUnitConverter<Number> RelativeStressConverter { get; set; } = new UnitConverter<Number>
		{
			SelectedUnit = new UnitSettings<Number>
			{
				DefaultUnit = Number.Decimals,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 2,
			}
		};

		/// <summary>
		/// Time values are shown in days with no decimals.
		/// </summary>
		public static IUnitConverter<Time> TimeConverter { get; set; } = new UnitConverter<Time>
		{
			SelectedUnit = new UnitSettings<Time>
			{
				DefaultUnit = Time.Day,
				MaximumNumbersOfDecimals = 0,
				MinimumSignificantFigures = 0,

			}
		};
		public static IUnitConverter<Stress> StressConverter { get; set; } = new UnitConverter<Stress>
		{
			SelectedUnit = new UnitSettings<Stress>
			{
				DefaultUnit = Stress.MPa,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};
		/// <summary>
		/// The private setter fixes this instance from outside the class, though its SelectedUnit
		/// object can still be changed through the getter if the interface allows it.
		/// </summary>
		public static IUnitConverter<Area> AreaConverter { get; private set; } = new UnitConverter<Area>
		{
			SelectedUnit = new UnitSettings<Area>
			{
				DefaultUnit = Area.mm2,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};
		/// <summary>
		/// This uses centimetres to the fourth power with no decimals, and keeps three significant
		/// figures.
		/// </summary>
		public static IUnitConverter<SecondMomentOfArea> MomentOfInertiaConverter { get; private set; } = new UnitConverter<SecondMomentOfArea>
		{
			SelectedUnit = new UnitSettings<SecondMomentOfArea>
			{
				DefaultUnit = SecondMomentOfArea.cm4,
				MaximumNumbersOfDecimals = 0,
				MinimumSignificantFigures = 3,
			}
		};
		/// <summary>
		/// Section modulus is held as a Volume in cubic metres with no decimals.
		/// </summary>
		public static IUnitConverter<Volume> SectionModulusConverter { get; private set; } = new UnitConverter<Volume>
		{
			SelectedUnit = new UnitSettings<Volume>
			{
				DefaultUnit = Volume.m3,
				MaximumNumbersOfDecimals = 0,
				MinimumSignificantFigures = 3,
			}
		};

		public static IUnitConverter<Density> DensityConverter { get; private set; } = new UnitConverter<Density>
		{
			SelectedUnit = new UnitSettings<Density>
			{
				DefaultUnit = Density.kg_m3,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};

		/// <summary>
		/// Self weight is a force per length, in kilonewtons per metre.
		/// </summary>
		public static IUnitConverter<WeightPerUnitLenght> SelfWeightConverter { get; set; } = new UnitConverter<WeightPerUnitLenght>
		{
			SelectedUnit = new UnitSettings<WeightPerUnitLenght>
			{
				DefaultUnit = WeightPerUnitLenght.kN_m,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};
		/// <summary>
		/// Stiffness is in kilonewton square metres, with the common limit of two decimals and
		/// three significant figures.
		/// </summary>
		public static IUnitConverter<Stiffness> StiffnessConverter { get; set; } = new UnitConverter<Stiffness>
		{
			SelectedUnit = new UnitSettings<Stiffness>
			{
				DefaultUnit = Stiffness.kNm2,
				MaximumNumbersOfDecimals = 2,
				MinimumSignificantFigures = 3,
			}
		};


	}
}
