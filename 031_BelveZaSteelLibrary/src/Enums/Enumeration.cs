/*
 * Base for class-based enumerations. Each subclass exposes its members as public static readonly
 * fields, which GetAll finds by reflection; FromValue searches them by Id and FromName by exact
 * Name. Equality, hashing and ordering all rest on Id, and equality also requires the same runtime
 * type.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;


namespace BelveZa.Steel.Library.Enums
{
    public abstract class Enumeration : IComparable
    {
        public string Name { get; private set; }
        public int Id { get; private set; }

        protected Enumeration(int id, string name) => (Id, Name) = (id, name);

        public override string ToString() => Name;

        /// <summary>
        /// DeclaredOnly limits the search to fields declared on T itself, so T must be the type
        /// that holds the static fields, such as BucklingCurve. Any public static field of another
        /// type would make Cast&lt;T&gt; throw.
        /// </summary>
        public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
            typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                     .Select(f => f.GetValue(null))
                     .Cast<T>();

        public static T FromValue<T>(int value) where T : Enumeration
        {
            var matchingItem = Parse<T, int>(value, "value", item => item.Id == value);
            return matchingItem;
        }

        public static T FromName<T>(string name) where T : Enumeration
        {
            var matchingItem = Parse<T, string>(name, "name", item => item.Name == name);
            return matchingItem;
        }

        private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
        {          
            // Returns the first match. If two members share an Id or a Name, the later one is
            // never returned.
            var matchingItem = GetAll<T>().FirstOrDefault(predicate);

            if (matchingItem == null)
            {
                throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");
            }

            return matchingItem;
        }

        public override bool Equals(object obj)
        {
            var otherValue = obj as Enumeration;

            if (otherValue == null)
                return false;

            // Runtime types are compared rather than T, so two members with equal Ids but
            // different private subclasses are unequal.
            var typeMatches = GetType().Equals(obj.GetType());
            var valueMatches = Id.Equals(otherValue.Id);

            return typeMatches && valueMatches;
        }

        public override int GetHashCode() => Id.GetHashCode();
        public int CompareTo(object other) => Id.CompareTo(((Enumeration)other).Id);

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

           
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Enumeration lhs, Enumeration rhs) => !(lhs == rhs);
    }

}
