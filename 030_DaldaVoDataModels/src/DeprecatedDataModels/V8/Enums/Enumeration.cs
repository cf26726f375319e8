/*
 * Base for class-based enumerations: each value is an instance held in a public static field of
 * its type, found by reflection for lookup by Id or name. Equality, hashing and ordering all rest
 * on Id, and equality also requires the exact same runtime type.
 */
using System.Reflection;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;

internal abstract class Enumeration : IComparable
{
    protected Enumeration(int id, string name)
    {
        Name = name;
        Id = id;
    }

    /// <summary>
    ///     Get all properties that derives from Enumeration defined as public static fields
    /// </summary>
    public static IEnumerable<T> GetAll<T>() where T : Enumeration
    {
        // DeclaredOnly skips inherited fields, and every public static field declared on T must
        // hold a T, or Cast throws.
        return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
            .Select(f => f.GetValue(null))
            .Cast<T>();
    }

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
        // With duplicate Ids or names, the first item GetAll yields wins.
        var matchingItem = GetAll<T>().FirstOrDefault(predicate);

        if (matchingItem == null)
            throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");

        return matchingItem;
    }

    public static bool operator ==(Enumeration lhs, Enumeration rhs)
    {
        if (lhs is null)
        {
            if (rhs is null)
            {
                return true;
            }

            return false;
        }

        return lhs.Equals(rhs);
    }

    public static bool operator !=(Enumeration lhs, Enumeration rhs)
    {
        return !(lhs == rhs);
    }

    public string Name { get; }

    public int Id { get; }

    public override string ToString()
    {
        return Name;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is Enumeration otherValue))
        {
            return false;
        }

        // Comparing runtime types keeps two subclasses with the same Id unequal, while GetHashCode
        // still uses Id alone.
        var typeMatches = GetType().Equals(obj.GetType());
        var valueMatches = Id.Equals(otherValue.Id);

        return typeMatches && valueMatches;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

    public int CompareTo(object other)
    {
        // A null other sorts this instance first, and an argument that is not an Enumeration
        // throws InvalidCastException from the cast.
        if (other == null) return -1;
        return Id.CompareTo(((Enumeration)other).Id);
    }
}
