/*
 * One support direction: optional condition type plus optional spring stiffness.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Supports
{
    internal class SupportCondition
    {
        public SupportConditionType? Type { get; set; }
        
        public double? SpringStiffness { get; set; }
    }
}
