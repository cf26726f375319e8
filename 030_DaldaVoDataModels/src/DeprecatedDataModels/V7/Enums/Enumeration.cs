/*
 * Base class for class-based enumerations: each subclass exposes its instances as public static
 * fields, which GetAll finds by reflection and which FromValue and FromName search by Id or Name.
 * Equality, hashing and ordering all rest on Id, and equality also requires the same runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;

/// <summary>
/// Enumeration as proposed in Microsofts Architectural Guidance
/// Usage <https://learn.microsoft.com/en-us/dotnet/architecture/microservices/microservice-ddd-cqrs-patterns/enumeration-classes-over-enum-types#how-to-create-an-enumeration-class>
/// Github <https://github.com/dotnet/eShop/blob/main/src/Ordering.Domain/SeedWork/Enumeration.cs>
/// </summary>
internal abstract class Enumeration : IComparable
{
    public string Name { get; }
    public int Id { get; }
    
    protected Enumeration(int id, string name)
    {
        Name = name;
        Id = id;
    }
    
    public override string ToString() => Name;

    /// <summary>
    /// Reads every public static field declared directly on T, readonly or not. An alias field
    /// therefore yields a duplicate entry, and a field of another type makes Cast throw
    /// InvalidCastException. Reflection does not promise that fields come back in declaration
    /// order.
    /// </summary>
    public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
        typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
            .Select(f => f.GetValue(null))
            .Cast<T>();
    
    public static T FromValue<T>(int value) where T : Enumeration
    {
        // Example: FromValue<DesignCode>(1) returns EurocodeDKNA, while FromValue<DesignCode>(5)
        // throws InvalidOperationException.
        return Parse<T, int>(value, "value", item => item.Id == value);
    }
    
    public static T FromName<T>(string name) where T : Enumeration
    {
        // The match is ordinal and case-sensitive, so "eurocode" does not find Eurocode.
        return Parse<T, string>(name, "name", item => item.Name == name);
    }

    private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
    {
        // When several fields match, the first one that reflection returns wins.
        var matchingItem = GetAll<T>().FirstOrDefault(predicate);
        if (matchingItem == null)
        {
            throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");
        }

        return matchingItem;
    }
    
    public override bool Equals(object? obj)
    {
        if (obj is not Enumeration otherValue)
        {
            return false;
        }
        
        // Because runtime types are compared, instances of different subclasses are never equal,
        // even when their Ids are the same.
        var typeMatches = GetType().Equals(obj.GetType());
        var valueMatches = Id.Equals(otherValue.Id);

        return typeMatches && valueMatches;
    }
    
    /// <summary>
    /// Hashing on Id alone stays consistent with Equals, because equal objects always share an Id.
    /// </summary>
    public override int GetHashCode() => Id.GetHashCode();

    public static bool operator ==(Enumeration? lhs, Enumeration? rhs)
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

    public static bool operator !=(Enumeration? lhs, Enumeration? rhs) => !(lhs == rhs);
    
    public int CompareTo(object? other)
    {
        // A null argument sorts after this instance. A non-Enumeration argument throws
        // InvalidCastException, and instances of different types are ordered by Id alone.
        if (other is null) return -1;
        return Id.CompareTo(((Enumeration)other).Id);
    }
}
