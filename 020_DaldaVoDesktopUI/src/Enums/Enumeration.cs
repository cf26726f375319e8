/*
 * Gives enum-like classes a shared base whose values are the public static fields of a derived
 * type. GetAll collects those fields by reflection. FromValue and FromName search them through
 * Parse, which throws when nothing matches. Instances are equal only when both their runtime types
 * and their Ids match, and ordering also goes by Id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DaldaVo.DesktopUI.Enums;

/// <summary>
/// Base class for extendable enums.
/// </summary>
public abstract class Enumeration : IComparable
{
    /// <summary>
    /// Only fields declared on T itself are read, so GetAll&lt;License&gt;() yields Starter,
    /// Student and Pro. A public static field of any other type makes Cast throw.
    /// </summary>
    public static IEnumerable<T> GetAll<T>() where T : Enumeration

        => typeof(T).GetFields(BindingFlags.Public |
                               BindingFlags.Static |
                               BindingFlags.DeclaredOnly)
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

    /// <summary>
    /// For example, FromValue&lt;License&gt;(5) finds no item and throws "'5' is not a valid value
    /// in DaldaVo.DesktopUI.Enums.License".
    /// </summary>
    private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
    {
        var matchingItem = GetAll<T>().FirstOrDefault(predicate);

        if (matchingItem == null)
        {
            throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");
        }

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

            // Only the left side is null.
            return false;
        }
        // Equals handles case of null on right side.
        return lhs.Equals(rhs);
    }

    public static bool operator !=(Enumeration lhs, Enumeration rhs) => !(lhs == rhs);

    protected Enumeration(int id, string name)
    {
        Name = name;
        Id = id;
    }

    public string Name { get; }

    public int Id { get; }

    public override string ToString() => Name;

    /// <summary>
    /// Matching Ids are not enough: an instance of a different subclass with the same Id compares
    /// unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not Enumeration otherValue)
        {
            return false;
        }

        var typeMatches = GetType().Equals(obj.GetType());
        var valueMatches = Id.Equals(otherValue.Id);

        return typeMatches && valueMatches;
    }

    /// <summary>
    /// Hashing Id alone stays consistent with Equals, since equal instances always share an Id.
    /// </summary>
    public override int GetHashCode() => Id.GetHashCode();

    /// <summary>
    /// A null argument gives -1, placing this instance before null; any other argument is cast to
    /// Enumeration and compared by Id.
    /// </summary>
    public int CompareTo(object other)
    {
        return other is null ? -1 : Id.CompareTo(((Enumeration)other).Id);
    }
}
