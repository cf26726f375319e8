/*
 * Serves as a base for class-based enumerations, where each value carries an Id and a Name. The
 * set of values of a type T is the public static fields declared directly on T, found by
 * reflection. FromValue and FromName search that set in declaration order and throw
 * InvalidOperationException when nothing matches. Equality, hashing and ordering all go through
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Enums
{
    internal abstract class Enumeration(int id, string name) : IComparable
    {
        public string Name { get; private set; } = name;

        public int Id { get; private set; } = id;

        public override string ToString() => Name;

        /// <summary>
        /// GetValue(null) reads each static field, and Cast&lt;T&gt; requires every such field
        /// declared on T to hold a T.
        /// </summary>
        public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
            typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                     .Select(f => f.GetValue(null))
                     .Cast<T>();

        public override bool Equals(object? obj)
        {
            if (obj is not Enumeration otherValue)
            {
                return false;
            }

            // Both checks are needed: an instance of another subclass with the same Id, say 0, is
            // not equal to Eurocode.
            var typeMatches = GetType().Equals(obj.GetType());
            var valueMatches = Id.Equals(otherValue.Id);

            return typeMatches && valueMatches;
        }

        public static T FromValue<T>(int value) where T : Enumeration
        {
            return Parse<T, int>(value, "value", item => item.Id == value);
        }

        private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
        {
            var matchingItem = GetAll<T>().FirstOrDefault(predicate);

            return matchingItem ?? throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");
        }

        public static T FromName<T>(string name) where T : Enumeration
        {
            // Comparison is exact and case-sensitive, so "eurocode" throws where "Eurocode"
            // matches.
            return Parse<T, string>(name, "name", item => item.Name == name);
        }

        public override int GetHashCode() => Id.GetHashCode();

        public int CompareTo(object? other) => other is null ? -1 : Id.CompareTo(((Enumeration?)other)?.Id);

        public static bool operator ==(Enumeration? lhs, Enumeration? rhs)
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
            // Equals handles case of null on right side.
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Enumeration lhs, Enumeration rhs) => !(lhs == rhs);
    }
}
