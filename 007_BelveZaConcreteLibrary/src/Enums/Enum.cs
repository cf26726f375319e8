/*
 * Provides class-based enumerations whose values are public static fields of the subclass, each
 * identified by an integer Id and a Name. A System.Text.Json converter writes and reads them as
 * that Id.
 */
using System.Text.Json.Serialization;

namespace BelveZa.Concrete.Library.Enums;

public abstract class Enumeration : IComparable
{
    public string Name { get; private set; }

    public int Id { get; private set; }

    protected Enumeration(int id, string name)
    {
        Id = id;
        Name = name;
    }
    public override string ToString() => Name;

    /// <summary>
    /// Reads only the public static fields declared on T itself; every such field must hold a T,
    /// because Cast throws otherwise.
    /// </summary>
    public static IEnumerable<T> GetAll<T>() where T : Enumeration =>
        typeof(T).
        GetFields(System.Reflection.BindingFlags.Public |
                  System.Reflection.BindingFlags.Static |
                  System.Reflection.BindingFlags.DeclaredOnly).
        Select(f => f.GetValue(null)).
        Cast<T>();


    public static T FromValue<T>(int value) where T : Enumeration
    {
        return Parse<T, int>(value, "value", item => item.Id == value);
    }

    public static T FromName<T>(string name) where T : Enumeration
    {
        return Parse<T, string>(name, "name", item => item.Name == name);
    }

    /// <summary>
    /// Scans GetAll in order and the first match wins, so duplicate Ids or Names resolve to
    /// whichever field reflection lists first; no match throws InvalidOperationException.
    /// </summary>
    private static T Parse<T, K>(K value, string description, Func<T, bool> predicate) where T : Enumeration
    {
        var matchingItem = GetAll<T>().FirstOrDefault(predicate);

        if (matchingItem == null)
            throw new InvalidOperationException($"'{value}' is not a valid {description} in {typeof(T)}");

        return matchingItem;
    }

    /// <summary>
    /// Two values are equal only when they have the same runtime type and Id. GetHashCode uses just
    /// the Id, which stays consistent because equal values always share an Id.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not Enumeration otherValue)
            return false;

        var typeMatches = GetType().Equals(obj.GetType());
        var valueMatches = Id.Equals(otherValue.Id);

        return typeMatches && valueMatches;
    }

    public override int GetHashCode() => Id.GetHashCode();

    public int CompareTo(object other) => Id.CompareTo(((Enumeration)other).Id);

    public static bool operator ==(Enumeration lhs, Enumeration rhs)
    {
        if (lhs is null)
        {
            if (rhs is null)
            {
                return true;
            } return false;
        }
        return lhs.Equals(rhs);
    }

    public static bool operator !=(Enumeration lhs, Enumeration rhs) => !(lhs == rhs);

}

public class EnumerationConverter<T> : JsonConverter<T> where T : Enumeration
{
    public override bool CanConvert(Type type)
    {
        return typeof(T).IsAssignableFrom(type);
    }


    /// <summary>
    /// Expects a JSON number; an Id with no matching field throws from FromValue.
    /// </summary>
    public override T Read(ref System.Text.Json.Utf8JsonReader reader, Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
    {
        var value = reader.GetInt32();
        return Enumeration.FromValue<T>(value);
    }

    public override void Write(System.Text.Json.Utf8JsonWriter writer, T value, System.Text.Json.JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value.Id);
    }
}
