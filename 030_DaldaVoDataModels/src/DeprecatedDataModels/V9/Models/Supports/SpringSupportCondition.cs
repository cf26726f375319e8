/*
 * A support condition whose type is always Spring and which carries a stiffness that is fixed at
 * construction and cannot change afterwards.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports
{
	[JsonConverter(typeof(SupportConditionConverter))]
	internal class SpringSupportCondition : SupportCondition
	{
		public SpringSupportCondition(double springStiffness) : base(SupportConditionType.Spring)
		{
			// Stiffness must be positive, finite and below double.MaxValue; NaN, zero, negatives
			// and positive infinity throw.
			if (double.IsNaN(springStiffness) || springStiffness <= 0 || springStiffness >= double.MaxValue)
			{
				throw new ArgumentException($"'{springStiffness}' is not a valid input", nameof(springStiffness));
			}
			this.SpringStiffness = springStiffness;
		}

		public double SpringStiffness { get; }
	}
}
