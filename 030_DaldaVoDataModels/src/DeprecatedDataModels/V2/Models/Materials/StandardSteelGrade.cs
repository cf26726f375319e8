/*
 * A fixed catalogue of named steel grades held as public static instances. The private constructor
 * means only this class can create grades, GetAll finds them by reflection, and
 * SteelGradeConverter handles their JSON form.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;
using System.Reflection;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Materials
{
    [JsonConverter(typeof(SteelGradeConverter))]
    internal class StandardSteelGrade : SteelGrade
    {
        /// <summary>
        /// Reflects over every public static field declared here, so any new public static field
        /// must be a StandardSteelGrade or Cast throws; as a method, GetAll itself is not picked
        /// up.
        /// </summary>
        public static IEnumerable<StandardSteelGrade> GetAll()
        {
            return typeof(StandardSteelGrade).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(f => f.GetValue(null)).Cast<StandardSteelGrade>();
        }

        #region Static
        public static readonly StandardSteelGrade S235 = new StandardSteelGrade("S235");
        public static readonly StandardSteelGrade S275 = new StandardSteelGrade("S275");
        public static readonly StandardSteelGrade S355 = new StandardSteelGrade("S355");
        public static readonly StandardSteelGrade S420 = new StandardSteelGrade("S420");
        public static readonly StandardSteelGrade S450 = new StandardSteelGrade("S450");
        public static readonly StandardSteelGrade S460 = new StandardSteelGrade("S460");

        #endregion

        #region Constructors
        private StandardSteelGrade(string name)
        {
            Name = name;
        }
        #endregion

        #region Properties
        public override string Name { get; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
