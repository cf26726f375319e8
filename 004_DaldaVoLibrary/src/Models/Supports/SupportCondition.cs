using System;

namespace DaldaVo.Library.Models.Supports
{
    public class SupportCondition
    {
        /// <summary>
        /// Gives only Fixed or Free; other types come from derived classes through the protected
        /// constructor.
        /// </summary>
        public SupportCondition(bool isFixed)
        {
            if (isFixed)
            {
                Type = Enums.SupportConditionType.Fixed;
            }
            else
            {
                Type = Enums.SupportConditionType.Free;
            }
        }

        protected SupportCondition(Enums.SupportConditionType type)
        {
            Type = type;
        }

        public Enums.SupportConditionType Type { get; }

        /// <summary>
        /// Prints only the type name, for example "Fixed".
        /// </summary>
        public override string ToString()
        {
            return $"{Type}";
        }
    }
}
