/*
 * Base for class-based enumerations: subclasses expose their values as public static fields, which
 * GetAll finds by reflection and FromValue and FromName search by Id or Name. Equality, hashing
 * and ordering all go by Id, and equality also requires the same runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DaldaVo.Library.Models.Enums
{
    public abstract class Enumeration : IComparable
    {
        #region Static methods
        /// <summary>
        /// Reads only public static fields declared on T itself, not on its base classes; each such
        /// field must hold a T, or Cast throws.
        /// </summary>
        public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
            typeof(T).GetFields(BindingFlags.Public |
                                BindingFlags.Static |
                                BindingFlags.DeclaredOnly)
                     .Select(f => f.GetValue(null))
                     .Cast<T>();

        public static T FromValue<T>(int value) where T : Enumeration
        {
            return Parse<T, int>(value, "value", item => item.Id == value);
        }

        public static T FromName<T>(string name) where T : Enumeration
        {
            return Parse<T, string>(name, "name", item => item.Name == name);
        }

        private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
        {
            // The first match wins, so a field that repeats an instance, such as
            // DesignCode.DefaultDesignCode, does no harm; Name matching is exact and
            // case-sensitive.
            var matchingItem = GetAll<T>().FirstOrDefault(predicate);

            if (matchingItem == null)
            {
                throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");
            }

            return matchingItem;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Handles a null left side without calling Equals on it; a non-null lhs with a null rhs
        /// goes to Equals, which returns false.
        /// </summary>
        public static bool operator ==(Enumeration lhs, Enumeration rhs)
        {
            if (lhs is null)
            {
                if (rhs is null)
                {
                    return true;
                }

                // Only the left side is null.
                return false;
            }

            return lhs.Equals(rhs);
        }
        public static bool operator !=(Enumeration lhs, Enumeration rhs) => !(lhs == rhs);
        #endregion

        protected Enumeration(int id, string name)
        {
            Name = name;
            Id = id;
        }

        #region Properties
        public string Name { get; }

        public int Id { get; }
        #endregion

        #region Methods
        public override string ToString() => Name;

        //Required to look up in dictionaries
        public override bool Equals(object obj)
        {
            if (obj is not Enumeration otherValue)
            {
                return false;
            }

            // Exact type check: an instance of one subclass never equals an instance of its base
            // or of a sibling type, even when the Ids match.
            var typeMatches = GetType().Equals(obj.GetType());
            var valueMatches = Id.Equals(otherValue.Id);

            return typeMatches && valueMatches;
        }
        public override int GetHashCode() => Id.GetHashCode();

        /// <summary>
        /// A null argument yields -1; an argument that is not an Enumeration makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object other) => other == null ? -1 : Id.CompareTo(((Enumeration)other).Id);
        #endregion
    }
}
