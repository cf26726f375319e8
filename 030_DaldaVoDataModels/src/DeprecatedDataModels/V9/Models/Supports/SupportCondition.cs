/*
 * An immutable support condition whose Type is set once: the public constructor maps true to Fixed
 * and false to Free, and the protected one lets subclasses such as SpringSupportCondition choose
 * other types.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports
{
	[JsonConverter(typeof(SupportConditionConverter))]
	internal class SupportCondition
	{
		public SupportCondition(bool isFixed)
		{
			if (isFixed)
			{
				Type = SupportConditionType.Fixed;
			}
			else
			{
				Type = SupportConditionType.Free;
			}
		}

		protected SupportCondition(SupportConditionType type)
		{
			Type = type;
		}

		public SupportConditionType Type { get; }

		public override string ToString()
		{
			return $"{Type}";
		}
	}
}
