/*
 * Base for class-based enumerations, where each value is a public static field of a derived type.
 * GetAll finds those fields by reflection, and FromValue and FromName search them by Id or Name.
 * Equality, hashing and ordering all rest on Id, and equality also requires the same runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;

internal abstract class Enumeration : IComparable
{
    /// <summary>
    /// Only public static fields declared on T itself are read, in reflection order; every such
    /// field must hold a T, or Cast throws when enumerated.
    /// </summary>
    public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
        typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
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

    /// <summary>
    /// Returns the first match, so a duplicated Id or Name resolves to whichever field reflection
    /// yields first; no match throws.
    /// </summary>
    private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
    {
        var matchingItem = GetAll<T>().FirstOrDefault(predicate);

        if (matchingItem == null)
            throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");

        return matchingItem;
    }

    public static bool operator ==(Enumeration? lhs, Enumeration? rhs)
    {
        if (lhs is null)
        {
            if (rhs is null)
                return true;
            return false;
        }

        return lhs.Equals(rhs);
    }

    public static bool operator !=(Enumeration? lhs, Enumeration? rhs) =>
        !(lhs == rhs);

    public string Name { get; }
    public int Id { get; }

    protected Enumeration(int id, string name)
    {
        Name = name;
        Id = id;
    }

    public override string ToString() => Name;


    /// <summary>
    /// Two values with the same Id but different derived types are not equal, though their hash
    /// codes coincide.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not Enumeration otherValue)
            return false;

        var typeMatches = GetType().Equals(obj.GetType());
        var valueMatches = Id.Equals(otherValue.Id);

        return typeMatches && valueMatches;
    }

    public override int GetHashCode() => Id.GetHashCode();

    public int CompareTo(object? other)
    {
        // Any non-null value sorts before null; a non-Enumeration argument makes the cast throw.
        if (other == null)
            return -1;

        return Id.CompareTo(((Enumeration)other).Id);
    }
}
