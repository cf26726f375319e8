/*
 * Pairs a load group with its multiplier. GroupName rounds the factor to five decimals, so
 * 1.3333333 on a snow group gives "1.33333xSnowLoad".
 */
using System;

namespace MeltaZo.Library.Models
{
    public class LoadGroupFactor
    {
        public LoadGroupFactor(LoadGroup loadGroup, double factor)
        {
            LoadGroup = loadGroup;
            Factor = factor;
        }

        public LoadGroup LoadGroup { get; }
        public double Factor { get; }

        public string GroupName => $"{Math.Round(Factor, 5)}x{LoadGroup.LoadCaseType}";
    }
}
