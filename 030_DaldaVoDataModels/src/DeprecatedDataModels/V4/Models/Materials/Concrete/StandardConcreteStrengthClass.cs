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
            // Reads every public static property declared here; each must be a
            // StandardConcreteStrengthClass, or Cast throws on enumeration. Each read returns a new
            // instance.
            return typeof(StandardConcreteStrengthClass)
                .GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Select(p => p.GetValue(null)).Cast<StandardConcreteStrengthClass>();
        }

        /// <summary>
        /// Private, so the fourteen properties below are the only standard classes.
        /// </summary>
        private StandardConcreteStrengthClass(string name)
        {
            Name = name;
        }

        /// <inheritdoc/>
        public override string Name { get; }

        #region Concrete
        /// <summary>
        /// Each read returns a new instance, so every holder has its own. AggregateSize comes from
        /// the base class and stays settable, so changing it on one holder's C30, for example,
        /// leaves every other holder of C30 unchanged.
        /// </summary>
        public static StandardConcreteStrengthClass C12 => new StandardConcreteStrengthClass("C12");
        public static StandardConcreteStrengthClass C16 => new StandardConcreteStrengthClass("C16");
        public static StandardConcreteStrengthClass C20 => new StandardConcreteStrengthClass("C20");
        public static StandardConcreteStrengthClass C25 => new StandardConcreteStrengthClass("C25");
        public static StandardConcreteStrengthClass C30 => new StandardConcreteStrengthClass("C30");
        public static StandardConcreteStrengthClass C35 => new StandardConcreteStrengthClass("C35");
        public static StandardConcreteStrengthClass C40 => new StandardConcreteStrengthClass("C40");
        public static StandardConcreteStrengthClass C45 => new StandardConcreteStrengthClass("C45");
        public static StandardConcreteStrengthClass C50 => new StandardConcreteStrengthClass("C50");
        public static StandardConcreteStrengthClass C55 => new StandardConcreteStrengthClass("C55");
        public static StandardConcreteStrengthClass C60 => new StandardConcreteStrengthClass("C60");
        public static StandardConcreteStrengthClass C70 => new StandardConcreteStrengthClass("C70");
        public static StandardConcreteStrengthClass C80 => new StandardConcreteStrengthClass("C80");
        public static StandardConcreteStrengthClass C90 => new StandardConcreteStrengthClass("C90");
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
