/*
 * Returns temperature reduction factors for the yield strength and elastic modulus of reinforcing
 * steel by reading piecewise-linear tables. Section3_2_3_DKNA sends each steel type to a table.
 * Hot-rolled and cold-worked yield ratios come from Table1_ReinforcingReductionFactor_DKNA.
 * Quenched yield and modulus ratios come from Table2_ReinforcingReductionFactor_DKNA. Hot-rolled
 * and cold-worked modulus ratios stay with the base class. Each table checks that the temperature
 * lies between its first and last rows, returns an end row directly on a three-decimal match, and
 * otherwise interpolates linearly between the two rows around it.
 */
using BelveZa.Concrete.Library.EN1992_1_2.Section3_2_3_ReinforcingSteel;
using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.Section3_2_3_ReinforcingSteel
{
	public class Section3_2_3_DKNA : Section3_2_3
	{
		/// <summary>
		/// Both tables are created once per instance and hold only their fixed rows.
		/// </summary>
		private readonly Table1_ReinforcingReductionFactor_DKNA _table1 = new Table1_ReinforcingReductionFactor_DKNA();
		private readonly Table2_ReinforcingReductionFactor_DKNA _table2 = new Table2_ReinforcingReductionFactor_DKNA();
		
		
		public override double Get_fsyRatio(double temp, ReinforceingSteelType reinforceingSteelType)
		{
			switch (reinforceingSteelType)
			{
				case ReinforceingSteelType.HotRolled:
				case ReinforceingSteelType.ColdWorked:
					return _table1.Get_fsyRatio(temp, reinforceingSteelType);

				case ReinforceingSteelType.Quenched:
					return _table2.Get_fsyRatio(temp, reinforceingSteelType);

				default:
					throw new Exception($"Unknown Reinforceing Steel Type - {reinforceingSteelType}");
			}
		}
		
		/// <summary>
		/// Table1 has no modulus column, so only the quenched type is sent to a table here and the
		/// other two types use the base calculation.
		/// </summary>
		public override double Get_ERatio(double temp, ReinforceingSteelType reinforceingSteelType)
		{
			switch (reinforceingSteelType)
			{
				case ReinforceingSteelType.HotRolled:
				case ReinforceingSteelType.ColdWorked:
					return base.Get_ERatio(temp, reinforceingSteelType);

				case ReinforceingSteelType.Quenched:
					return _table2.Get_ERatio(temp, reinforceingSteelType);

				default:
					throw new Exception($"Unknown Reinforceing Steel Type - {reinforceingSteelType}");
			}
		}
	}
	
	
	public class Table1_ReinforcingReductionFactor_DKNA
	{
		public double Get_fsyRatio(double temp, ReinforceingSteelType reinforceingSteelType)
		{
			var values = GetValues(temp, reinforceingSteelType);
			
			return values.Item2;
		}
		

		/// <summary>
		/// The range runs from 0 to positive infinity, so only negative temperatures throw. Any
		/// temperature above 1200 interpolates against the infinite row, where (x - x0) * 0 /
		/// infinity gives 0.
		/// </summary>
		private (double, double) GetValues(double temp, ReinforceingSteelType reinforceingSteelType)
		{
			var tableValues = GetRelevantTableValues(reinforceingSteelType);

			if (temp < tableValues.First().Item1 || temp > tableValues.Last().Item1)
				throw new Exception($"temperature is out of range - {temp}");


			// End rows are matched after rounding to three decimals. For example, 0.0004 returns
			// the 0 row unchanged, carrying the stored temperature rather than the input.
			if (Math.Round(temp, 3) == Math.Round(tableValues.First().Item1, 3))
			{
				return tableValues.First();
			}
			else if (Math.Round(temp, 3) == Math.Round(tableValues.Last().Item1, 3))
			{
				return tableValues.Last();
			}
			else
			{
				(double, double) point = (temp, 0);
				// The query point goes in first before sorting, and OrderBy is stable. When temp
				// equals a table temperature such as 100, the point sorts ahead of that row and
				// FindIndex finds the point. The right neighbour is then the matching row, so x
				// equals x1 and the result is exactly 0.96.
				List<(double, double)> list = [point];
				
				list.AddRange(tableValues);
				
				list = list.OrderBy(item => item.Item1).ToList();

				var index = list.FindIndex(item => item.Item1 == temp);

				// Both neighbours exist because the end rows were returned above. Example:
				// hot-rolled at 150 lies between (100, 0.96) and (200, 0.88), giving 0.96 + 50 *
				// (-0.08) / 100 = 0.92.
				var left = list[index - 1];
				var right = list[index + 1];
				var (x0, x1) = (left.Item1, right.Item1);
				var x = temp;
				point.Item2 = gp(x, x0, x1, left.Item2, right.Item2);
				
				return point;
			}
		}
		
		/// <summary>
		/// Only hot-rolled and cold-worked have rows here, and quenched throws, so callers must
		/// send quenched steel to Table2.
		/// </summary>
		private List<(double temp, double fsyRatio)> GetRelevantTableValues(ReinforceingSteelType reinforceingSteelType)
		{
			switch (reinforceingSteelType)
			{
				case ReinforceingSteelType.HotRolled:
					return TableValuesHotRolled;
				
				case ReinforceingSteelType.ColdWorked:
					return TableValuesColdFormed;
				
				default:
					throw new Exception($"Unknown Reinforceing Steel Type - {reinforceingSteelType}");
			}
		}

		/// <summary>
		/// Rows must stay sorted by distinct temperatures. The first row sets the lower bound, and
		/// the infinite last row removes any upper bound.
		/// </summary>
		public List<(double temp, double fsyRatio)> TableValuesHotRolled { get; } =
			[
				(0, 1.00), (20, 1.00), (100, 0.96), (200, 0.88), (300, 0.77),
				(400, 0.65), (500, 0.47), (600, 0.27), (700, 0.13), (800, 0.05),
				(900, 0.02), (1000, 0.01), (1100, 0.000), (1200, 0.000),
				(double.PositiveInfinity, 0.000),
			];

		public List<(double temp, double fsyRatio)> TableValuesColdFormed { get; } =
			[
				(0, 1.00), (20, 1.00), (100, 0.99), (200, 0.95), (300, 0.89),
				(400, 0.78), (500, 0.57), (600, 0.30), (700, 0.12), (800, 0.05),
				(900, 0.02), (1000, 0.01), (1100, 0.000), (1200, 0.000),
				(double.PositiveInfinity, 0.000),
			];

		public string TableNo { get; } = "Table 1 DKNA";


		/// <summary>
		/// Linear interpolation between (x0, y0) and (x1, y1). It needs x1 to differ from x0, which
		/// the strictly increasing rows ensure.
		/// </summary>
		internal static double gp(double x, double x0, double x1, double y0, double y1)
		{
			var y = y0 + ((x - x0) * (y1 - y0) / (x1 - x0));
			
			return y;
		}
	}
	
	
	public class Table2_ReinforcingReductionFactor_DKNA
	{
		public double Get_fsyRatio(double temp, ReinforceingSteelType reinforceingSteelType)
		{
			var values = GetValues(temp, reinforceingSteelType);
			
			return values.Item2;
		}
		
		public double Get_ERatio(double temp, ReinforceingSteelType reinforceingSteelType)
		{
			var values = GetValues(temp, reinforceingSteelType);
			
			return values.Item3;
		}
		
		
		/// <summary>
		/// Uses the same lookup as Table1, but interpolates both ratio columns from the same pair
		/// of rows around the temperature.
		/// </summary>
		private (double, double, double) GetValues(double temp, ReinforceingSteelType reinforceingSteelType)
		{
			var tableValues = GetRelevantTableValues(reinforceingSteelType);

			if (temp < tableValues.First().Item1 || temp > tableValues.Last().Item1)
				throw new Exception($"temperature is out of range - {temp}");


			if (Math.Round(temp, 3) == Math.Round(tableValues.First().Item1, 3))
			{
				return tableValues.First();
			}
			else if (Math.Round(temp, 3) == Math.Round(tableValues.Last().Item1, 3))
			{
				return tableValues.Last();
			}
			else
			{
				(double, double, double) point = (temp, 0, 0);
				List<(double, double, double)> list = [point];
				
				list.AddRange(tableValues);
				
				list = list.OrderBy(item => item.Item1).ToList();

				var index = list.FindIndex(item => item.Item1 == temp);

				var left = list[index - 1];
				var right = list[index + 1];
				var (x0, x1) = (left.Item1, right.Item1);
				var x = temp;
				// Example: quenched at 550 lies between (500, 0.55, 0.79) and (600, 0.27, 0.48).
				// The yield ratio is 0.55 + 50 * (-0.28) / 100 = 0.41, and the modulus ratio is
				// 0.79 + 50 * (-0.31) / 100 = 0.635.
				point.Item2 = gq(x, x0, x1, left.Item2, right.Item2);
				point.Item3 = gq(x, x0, x1, left.Item3, right.Item3);

				return point;
			}
		}
		
		/// <summary>
		/// Only the quenched type is accepted, and every other type throws.
		/// </summary>
		private List<(double temp, double fsyRatio, double ERatio)> GetRelevantTableValues(
			ReinforceingSteelType reinforceingSteelType)
		{
			switch (reinforceingSteelType)
			{
				case ReinforceingSteelType.Quenched:
					return TableValuesQuenced;
				
				default:
					throw new Exception($"Unknown Reinforceing Steel Type - {reinforceingSteelType}");
			}
		}
		
		/// <summary>
		/// Columns are temperature, yield-strength ratio and modulus ratio, under the same ordering
		/// rule as Table1.
		/// </summary>
		public List<(double temp, double fsyRatio, double ERatio)> TableValuesQuenced { get; } =
			[
				(0, 1.00, 1.00), (20, 1.00, 1.00), (100, 0.98, 1.00), (200, 0.94, 1.00), 
				(300, 0.89, 0.99), (400, 0.78, 0.96), (500, 0.55, 0.79), (600, 0.27, 0.48), 
				(700, 0.10, 0.21), (800, 0.00, 0.08), (900, 0.00, 0.03), (1000, 0.00, 0.01), 
				(1100, 0.00, 0.01), (1200, 0.00, 0.000), (double.PositiveInfinity, 0.000, 0.000),
			];

		public string TableNo { get; } = "Table 2 DKNA";


		/// <summary>
		/// Uses the same interpolation formula as Table1's gp.
		/// </summary>
		internal static double gq(double x, double x0, double x1, double y0, double y1)
		{
			var y = y0 + ((x - x0) * (y1 - y0) / (x1 - x0));
			
			return y;
		}
	}
}
