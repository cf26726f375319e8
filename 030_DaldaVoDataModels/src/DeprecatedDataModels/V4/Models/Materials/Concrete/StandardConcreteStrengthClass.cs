using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete
{
    /// <summary>
    /// Represents a concrete material which contains all the neccesary information for a <see cref="ISection{TMaterial}"/> to function.
    /// </summary>
    [JsonConverter(typeof(JsonConverters.ConcreteStrengthClassConverter))]
    internal class StandardConcreteStrengthClass : ConcreteStrengthClass
    {
        /// <summary>
        /// Gets all standard concrete strength classes
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<StandardConcreteStrengthClass> GetAll()
        {
            // Reads every public static field declared here; each must be a
            // StandardConcreteStrengthClass, or Cast throws on enumeration. It returns the shared
            // instances.
            return typeof(StandardConcreteStrengthClass)
                .GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Select(f => f.GetValue(null)).Cast<StandardConcreteStrengthClass>();
        }

        /// <summary>
        /// Private, so the fourteen fields below are the only standard classes.
        /// </summary>
        private StandardConcreteStrengthClass(string name)
        {
            Name = name;
        }

        /// <inheritdoc/>
        public override string Name { get; }

        #region Concrete
        /// <summary>
        /// Each instance is shared by every holder. AggregateSize comes from the base class and
        /// stays settable, so changing it on C30, for example, changes it for every holder of C30
        /// and notifies all of C30's subscribers.
        /// </summary>
        public static readonly StandardConcreteStrengthClass C12 = new StandardConcreteStrengthClass("C12");
        public static readonly StandardConcreteStrengthClass C16 = new StandardConcreteStrengthClass("C16");
        public static readonly StandardConcreteStrengthClass C20 = new StandardConcreteStrengthClass("C20");
        public static readonly StandardConcreteStrengthClass C25 = new StandardConcreteStrengthClass("C25");
        public static readonly StandardConcreteStrengthClass C30 = new StandardConcreteStrengthClass("C30");
        public static readonly StandardConcreteStrengthClass C35 = new StandardConcreteStrengthClass("C35");
        public static readonly StandardConcreteStrengthClass C40 = new StandardConcreteStrengthClass("C40");
        public static readonly StandardConcreteStrengthClass C45 = new StandardConcreteStrengthClass("C45");
        public static readonly StandardConcreteStrengthClass C50 = new StandardConcreteStrengthClass("C50");
        public static readonly StandardConcreteStrengthClass C55 = new StandardConcreteStrengthClass("C55");
        public static readonly StandardConcreteStrengthClass C60 = new StandardConcreteStrengthClass("C60");
        public static readonly StandardConcreteStrengthClass C70 = new StandardConcreteStrengthClass("C70");
        public static readonly StandardConcreteStrengthClass C80 = new StandardConcreteStrengthClass("C80");
        public static readonly StandardConcreteStrengthClass C90 = new StandardConcreteStrengthClass("C90");
        #endregion


        /// <summary>
        /// Name of the grade
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }
    }

}
