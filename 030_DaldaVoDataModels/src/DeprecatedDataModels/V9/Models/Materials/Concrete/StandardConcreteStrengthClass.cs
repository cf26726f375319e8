/*
 * A concrete strength class restricted to a fixed list of names, defaulting to "C30". The name can
 * be set through the constructor, SetName or Name2, which JSON reads and writes under the key
 * "Name" because the overridden Name is read-only and ignored. Every path goes through SetName, so
 * validation and the change event behave the same whichever is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete
{
    internal class StandardConcreteStrengthClass : ConcreteStrengthClass
    {
        public static IEnumerable<string> StanddardConcreteStrengthClasses = new List<string>{
            "C12",
            "C16",
            "C20",
            "C25",
            "C30",
            "C35",
            "C40",
            "C45",
            "C50",
            "C55",
            "C60",
            "C70",
            "C80",
            "C90"
        }.AsReadOnly();

        private string _name = "C30";
        public StandardConcreteStrengthClass()
        {
        }
        public StandardConcreteStrengthClass(string name)
        {
            SetName(name);
        }
        [JsonIgnore]
        public override string Name
        {
            get => _name;
        }
        [JsonPropertyName("Name")]
        public string Name2
        {
            get => _name;
            set => SetName(value);
        }

        public void SetName(string name)
        {
            // A name equal to the current one returns before validation, so setting "C30" on a new
            // instance raises no event.
            if (name == Name)
                return;
            // Contains uses ordinal string equality, so "c30" or a null name throws
            // ArgumentException.
            if (!StanddardConcreteStrengthClasses.Contains(name))
                throw new ArgumentException($"'{name}' is not a valid input", nameof(name));
            _name = name;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
