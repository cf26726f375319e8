/*
 * Defines the standard timber grades as shared static instances, each pairing a name with a
 * TimberType. The private constructor keeps the set closed, so no other StandardTimberGrade can be
 * created. GetAll collects the instances by reflecting over the public static fields declared in
 * this class.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Timber
{
    [JsonConverter(typeof(TimberGradeConverter))]
    internal class StandardTimberGrade : TimberGrade
    {
        public static IEnumerable<StandardTimberGrade> GetAll()
        {
            // Every public static field declared in this class must be a StandardTimberGrade; a
            // field of another type would make the Cast throw once GetAll is enumerated. With the
            // fields shown it yields ten grades.
            return typeof(StandardTimberGrade)
                .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(f => f.GetValue(null))
                .Cast<StandardTimberGrade>();
        }

        /// <summary>
        /// The four C grades are built as SolidTimber and the six GL grades as Glulam; the Type
        /// property carries that split to callers.
        /// </summary>
        public static readonly StandardTimberGrade C14 = new StandardTimberGrade("C14", TimberType.SolidTimber);
        public static readonly StandardTimberGrade C18 = new StandardTimberGrade("C18", TimberType.SolidTimber);
        public static readonly StandardTimberGrade C24 = new StandardTimberGrade("C24", TimberType.SolidTimber);
        public static readonly StandardTimberGrade C30 = new StandardTimberGrade("C30", TimberType.SolidTimber);

        public static readonly StandardTimberGrade GL24c = new StandardTimberGrade("GL24c", TimberType.Glulam);
        public static readonly StandardTimberGrade GL24h = new StandardTimberGrade("GL24h", TimberType.Glulam);
        public static readonly StandardTimberGrade GL28c = new StandardTimberGrade("GL28c", TimberType.Glulam);
        public static readonly StandardTimberGrade GL28h = new StandardTimberGrade("GL28h", TimberType.Glulam);
        public static readonly StandardTimberGrade GL30c = new StandardTimberGrade("GL30c", TimberType.Glulam);
        public static readonly StandardTimberGrade GL30h = new StandardTimberGrade("GL30h", TimberType.Glulam);

        private StandardTimberGrade(string name, TimberType type)
        {
            Name = name;
            Type = type;
        }
        public override string Name { get; }
        public TimberType Type { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
