/*
 * Defines the standard steel grades as shared static instances. The constructor is private, so no
 * other grade of this class can be created and callers can compare grades by reference. GetAll
 * finds the instances by reflecting over the public static fields.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Steel
{
    [JsonConverter(typeof(SteelGradeConverter))]
    internal class StandardSteelGrade : SteelGrade
    {
        public static IEnumerable<StandardSteelGrade> GetAll()
        {
            // Every public static field declared here must hold a StandardSteelGrade, or the Cast
            // throws once the result is enumerated; with the six fields shown it yields six
            // grades.
            return typeof(StandardSteelGrade)
                .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(f => f.GetValue(null))
                .Cast<StandardSteelGrade>();
        }

        public static readonly StandardSteelGrade S235 = new StandardSteelGrade("S235");
        public static readonly StandardSteelGrade S275 = new StandardSteelGrade("S275");
        public static readonly StandardSteelGrade S355 = new StandardSteelGrade("S355");
        public static readonly StandardSteelGrade S420 = new StandardSteelGrade("S420");
        public static readonly StandardSteelGrade S450 = new StandardSteelGrade("S450");
        public static readonly StandardSteelGrade S460 = new StandardSteelGrade("S460");

        private StandardSteelGrade(string name)
        {
            Name = name;
        }

        public override string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
