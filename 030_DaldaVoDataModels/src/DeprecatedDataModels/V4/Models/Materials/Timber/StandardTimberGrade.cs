/*
 * Defines ten fixed timber grades as shared static readonly instances, each pairing a name with a
 * TimberType: four are SolidTimber and six Glulam. GetAll collects them by reflecting over public
 * static fields, and ToString returns the name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Timber
{
    /// <summary>
    /// Timber grades as specified by the DaldaVo software
    /// </summary>
    [JsonConverter(typeof(JsonConverters.TimberGradeConverter))]
    internal class StandardTimberGrade : TimberGrade
    {
        /// <summary>
        /// Gets all standard timber grades
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<StandardTimberGrade> GetAll()
        {
            // Only public static fields are read, so the Name and Type instance properties are not
            // picked up, and each entry is the same shared object on every call.
            return typeof(StandardTimberGrade)
                .GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Select(f => f.GetValue(null)).Cast<StandardTimberGrade>();
        }

        /// <summary>
        /// Private, so the ten fields are the only instances; the timber type is fixed here because
        /// Type has no setter.
        /// </summary>
        private StandardTimberGrade(string name, TimberType type) 
        {
            Name = name;
            Type = type;
        }

        /// <inheritdoc/>
        public override string Name { get; }

        //#############Solid timber######################

        public static readonly StandardTimberGrade C14 = new StandardTimberGrade("C14", TimberType.SolidTimber);
        public static readonly StandardTimberGrade C18 = new StandardTimberGrade("C18", TimberType.SolidTimber);
        public static readonly StandardTimberGrade C24 = new StandardTimberGrade("C24", TimberType.SolidTimber);
        /// <summary>
        /// These timber names are separate from the concrete C30 property on
        /// StandardConcreteStrengthClass; the two belong to different types.
        /// </summary>
        public static readonly StandardTimberGrade C30 = new StandardTimberGrade("C30", TimberType.SolidTimber);

        //#############Glulam timber######################

        public static readonly StandardTimberGrade GL24c = new StandardTimberGrade("GL24c", TimberType.Glulam);
        /// <summary>
        /// Glulam grades come in pairs with the same number and a "c" or "h" suffix, each a
        /// distinct instance with its own name.
        /// </summary>
        public static readonly StandardTimberGrade GL24h = new StandardTimberGrade("GL24h", TimberType.Glulam);
        public static readonly StandardTimberGrade GL28c = new StandardTimberGrade("GL28c", TimberType.Glulam);
        public static readonly StandardTimberGrade GL28h = new StandardTimberGrade("GL28h", TimberType.Glulam);
        public static readonly StandardTimberGrade GL30c = new StandardTimberGrade("GL30c", TimberType.Glulam);
        public static readonly StandardTimberGrade GL30h = new StandardTimberGrade("GL30h", TimberType.Glulam);


        /// <summary>
        /// Gets the name of the grade
        /// </summary>
        /// <returns></returns>
        public override string ToString() { return Name; }

        /// <summary>
        /// The type of timber of this grade
        /// </summary>
        public TimberType Type { get;  }
    }
}
