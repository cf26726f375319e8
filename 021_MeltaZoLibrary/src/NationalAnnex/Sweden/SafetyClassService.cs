/*
 * Holds a fixed lookup from the three safety classes to their gamma_d factors, and returns the
 * factor for a requested class.
 */
using System.Collections.Generic;

namespace MeltaZo.Library.NationalAnnex.Sweden
{
    public class SafetyClassService
    {
        public List<(SafetyClassType Type, double Value)> Content { get; } = new();

        public SafetyClassService()
        {
            Content.Add((SafetyClassType.Class1, 0.83));
            Content.Add((SafetyClassType.Class2, 0.91));
            Content.Add((SafetyClassType.Class3, 1.00));
        }

        public double GetGammaDValue(SafetyClassType safetyClassType)
        {
            // Find returns a default tuple when no entry matches, so a class that is not listed
            // yields 0.0.
            var res = Content.Find(item => item.Type == safetyClassType);
            return res.Value;
        }
    }
}
