/*
 * Base for class-based enumerations whose instances are public static fields on the derived type.
 * Lookups scan those fields by reflection. Identity is the pair of runtime type and Id, which is
 * also what == and != use.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;

internal abstract class Enumeration : IComparable
{
    public string Name { get; }

    public int Id { get; }

    /// <summary>
    /// DeclaredOnly skips public static fields inherited from base types. Every public static field
    /// declared on T must hold a T, or Cast throws when the result is enumerated.
    /// </summary>
    public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
        typeof(T).GetFields(System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.Static |
                            System.Reflection.BindingFlags.DeclaredOnly)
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
        // The first match wins, so two fields with the same Id or Name return whichever one
        // reflection lists first. No match throws InvalidOperationException naming both the value
        // and the type.
        var matchingItem = GetAll<T>().FirstOrDefault(predicate);

        if (matchingItem == null)
            throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");

        return matchingItem;
    }
    
    protected Enumeration(int id, string name)
    {
        Name = name;
        Id = id;
    }

    public override string ToString() => Name;

    public override bool Equals(object? obj)
    {
        if (obj is not Enumeration otherValue)
            return false;

        // Instances of two different subclasses with the same Id compare unequal. GetHashCode uses
        // the Id alone, which still gives equal items equal hashes.
        var typeMatches = GetType().Equals(obj.GetType());
        var valueMatches = Id.Equals(otherValue.Id);

        return typeMatches && valueMatches;
    }

    public override int GetHashCode() => Id.GetHashCode();

    /// <summary>
    /// Compares the integer Value of the Enumeration
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public int CompareTo(object? other) => other == null ? -1 : Id.CompareTo(((Enumeration)other).Id);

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

        // Equals handles the case of null on right side.
        return lhs.Equals(rhs);
    }

    public static bool operator !=(Enumeration lhs, Enumeration rhs) => !(lhs == rhs);
}
