/*
 * Looks up kh for a notional size h0 by linear interpolation in a fixed table of (h0, kh) pairs.
 * Values that match the first or last entry to three decimals are returned directly.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete
{
    /// <summary>
    /// Table 3.3 - kh
    /// </summary>
    public class Table3_3_kh
    {
        public string TableNo => "Table 3.3";

        public double GetKh(double h0)
        {
            // h0 below 0 throws. The last entry is infinity, so no finite h0 is too large.
            if (h0 < this.TableValues.First().h0 || h0 > this.TableValues.Last().h0)
                throw new Exception($"h0 is out of range - {h0}");

            if (Math.Round(h0, 3) == Math.Round(TableValues.First().h0, 3))
            {
                return TableValues.First().kh;
            }
            else if (Math.Round(h0, 3) == Math.Round(TableValues.Last().h0, 3))
            {
                return TableValues.Last().kh;
            }
            else
            {
                // h0 is inserted with a placeholder kh and the list is sorted. Its neighbours at
                // i-1 and i+1 then bracket it. For example, 0.25 gives 0.85 + 0.05·(-0.1)/0.1 =
                // 0.8. Any h0 above 0.5 interpolates towards infinity and yields 0.7.
                var tableValues = new List<(double h0, double kh)>();
                tableValues.Add((h0, 0));
                tableValues.AddRange(TableValues);
                tableValues = tableValues.OrderBy(item => item.h0).ToList();

                int i = tableValues.FindIndex(item => item.h0 == h0);
                var a2 = tableValues[i - 1];
                var a3 = tableValues[i + 1];

                double kh1 = a2.kh;
                double kh2 = a3.kh;

                double h1 = a2.h0;
                double h2 = a3.h0;

                double h0_tmp = h0;
                double kh = kh1 + (h0_tmp - h1) * (kh2 - kh1) / (h2 - h1);

                return kh;
            }
        }

        /// <summary>
        /// Kept in ascending h0 order, because GetKh treats the first and last entries as the
        /// bounds.
        /// </summary>
        public List<(double h0, double kh)> TableValues { get; } = new List<(double h0, double kh)>()
        {
            (0, 1),
            (0.1, 1),
            (0.2, 0.85),
            (0.3, 0.75),
            (0.5, 0.7),
            (double.PositiveInfinity, 1),
        };
    }
}
