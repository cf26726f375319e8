/*
 * Base for class-based enumerations: each value is an instance with an Id and a Name, and the set
 * of values is found by reflecting over the public static fields declared on the concrete type.
 * Lookup by id or name goes through Parse, which throws on unknown input. Equality, hashing and
 * ordering all use Id, and equality also requires the same runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BelveZa.Timber.Library.Enums
{
    public abstract class Enumeration : IComparable
    {
        public string Name { get; private set; }

        public int Id { get; private set; }

        protected Enumeration(int id, string name) => (Id, Name) = (id, name);

        public override string ToString() => Name;

        /// <summary>
        /// DeclaredOnly limits the scan to fields of T itself, so values declared on a base type
        /// are not returned.
        /// </summary>
        public static IEnumerable<T> GetAll<T>() where T : Enumeration => typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Select(f => f.GetValue(null)).Cast<T>();

        public static T FromValue<T>(int value) where T : Enumeration
        {
            return Parse<T, int>(value, "value", item => item.Id == value);
        }

        public static T FromName<T>(string name) where T : Enumeration
        {
            return Parse<T, string>(name, "name", item => item.Name == name);
        }

        /// <summary>
        /// FirstOrDefault takes the first match, so a duplicated Id or Name resolves to whichever
        /// field reflection lists first; no match throws InvalidOperationException.
        /// </summary>
        private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
        {
            var matchingItem = GetAll<T>().FirstOrDefault(predicate);

            if (matchingItem == null)
                throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");

            return matchingItem;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Enumeration otherValue))
            {
                return false;
            }

            // The runtime type is compared, so two instances of different subclasses with the same
            // Id are unequal.
            var typeMatches = GetType().Equals(obj.GetType());
            var valueMatches = Id.Equals(otherValue.Id);

            return typeMatches && valueMatches;
        }

        public override int GetHashCode() => Id.GetHashCode();

        public int CompareTo(object other) => Id.CompareTo(((Enumeration)other).Id);

        /// <summary>
        /// Null on the left is handled here; a null right side reaches Equals, whose type test
        /// returns false.
        /// </summary>
        public static bool operator ==(Enumeration lhs, Enumeration rhs)
        {
            if (lhs is null)
            {
                if (rhs is null)
                {
                    return true; // both are null
                }
                return false; // only left is null
            }

            // calls Enumeration::Equals
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Enumeration lhs, Enumeration rhs) => !(lhs == rhs);
    }
}
