/*
 * Base for class-based enumerations, where each value carries an Id and a Name, and Name is also
 * its ToString text. Two values are equal only when their runtime type and Id both match, and
 * values hash and sort by Id. Values are found by Id or Name through reflection over the public
 * static fields a subclass declares, and Parse turns a failed lookup into an exception.
 */
using System.Reflection;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;

internal abstract class Enumeration : IComparable
{
    public string Name { get; }
    public int Id { get; }

    protected Enumeration(int id, string name)
    {
        Name = name;
        Id = id;
    }

    public override string ToString()
    {
        return Name;
    }

    public static IEnumerable<T> GetAll<T>() where T : Enumeration
    {
        // DeclaredOnly limits this to fields declared on T itself; every such field must hold a T,
        // or Cast throws InvalidCastException while enumerating.
        var fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

        return fields.Select(f => f.GetValue(null)).Cast<T>();
    }

    public override bool Equals(object? obj)
    {
        if (obj is not Enumeration otherValue)
        {
            return false;
        }

        // Comparing runtime types keeps values of different subclasses apart even when their Ids
        // are equal.
        var typeMatches = GetType().Equals(obj.GetType());
        var valueMatches = Id.Equals(otherValue.Id);

        return typeMatches && valueMatches;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

    /// <summary>
    /// A null argument returns -1, and a non-Enumeration argument throws InvalidCastException.
    /// </summary>
    public int CompareTo(object? other) => other is null ? -1 : Id.CompareTo(((Enumeration)other).Id);
    public static T FromValue<T>(int value) where T : Enumeration
    {
        return Parse<T, int>(value, "value", item => item.Id == value);
    }

    public static T FromName<T>(string name) where T : Enumeration
    {
        return Parse<T, string>(name, "name", item => item.Name == name);
    }
    public static bool operator ==(Enumeration? lhs, Enumeration? rhs)
    {
        // Null on the left equals only null on the right, so two nulls compare equal.
        return lhs?.Equals(rhs) ?? rhs is null;
    }

    public static bool operator !=(Enumeration? lhs, Enumeration? rhs) => !(lhs == rhs);

    private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
    {
        // The first match wins, and no match throws InvalidOperationException naming the value and
        // T.
        var matchingItem = GetAll<T>().FirstOrDefault(predicate);

        return matchingItem switch
        {
            null => throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}"),
            _ => matchingItem
        };
    }
}
