/*
 * Defines six fixed steel grades as shared static readonly instances, each carrying only a name.
 * GetAll returns them by reflecting over the public static fields, and ToString returns the name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Steel
{
    /// <summary>
    /// Steel Grades expressed in Eurocode 3
    /// </summary>
    [JsonConverter(typeof(JsonConverters.SteelGradeConverter))]
    internal class StandardSteelGrade : SteelGrade
    {
        /// <summary>
        /// Gets all standard steel grades
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<StandardSteelGrade> GetAll()
        {
            // These are fields rather than properties that build a new object per read, so every
            // caller of GetAll or S355 gets the same instance, and an event handler attached to it
            // is attached for every holder.
            return typeof(StandardSteelGrade)
                .GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Select(f => f.GetValue(null)).Cast<StandardSteelGrade>();
        }

        /// <summary>
        /// Private, so these six fields are the only standard grades.
        /// </summary>
        private StandardSteelGrade(string name)
        {
            Name = name;
        }

        /// <inheritdoc/>
        public override string Name { get; }

        //#############Steel Grades######################

        public static readonly StandardSteelGrade S235 = new StandardSteelGrade("S235");
        public static readonly StandardSteelGrade S275 = new StandardSteelGrade("S275");
        public static readonly StandardSteelGrade S355 = new StandardSteelGrade("S355");
        public static readonly StandardSteelGrade S420 = new StandardSteelGrade("S420");
        public static readonly StandardSteelGrade S450 = new StandardSteelGrade("S450");
        public static readonly StandardSteelGrade S460 = new StandardSteelGrade("S460");

        #region Overrides
        /// <summary>
        /// Gets the Name of the Grade
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the name alone, for example "S355".
            return Name;
        }
        #endregion
    }
}
