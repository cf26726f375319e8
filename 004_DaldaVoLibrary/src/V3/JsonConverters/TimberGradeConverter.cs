/*
 * Converts timber grades to and from JSON in two shapes. A standard grade is a bare string holding
 * its name, looked up in the standard grade list on read. A custom grade is a full object passed
 * back to the serializer. Reading chooses the shape from the current token type, and writing
 * chooses it from the value's runtime type.
 */
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using DaldaVo.Library.V3.Models.Materials.Timber;

namespace DaldaVo.Library.V3.JsonConverters;

/// <summary>
/// JsonConverter for handling the timber grade.  The important part of the
/// timber grade is the name which is the lookup reference for the grading
/// tables.
/// </summary>
internal class TimberGradeConverter : JsonConverter<TimberGrade>
{
    /// <summary>
    /// Custom grades are excluded so that the nested CustomTimberGrade Serialize and Deserialize
    /// calls use default object handling instead of re-entering this converter.
    /// </summary>
    public override bool CanConvert(System.Type type) =>
        typeof(TimberGrade).IsAssignableFrom(type) && !typeof(CustomTimberGrade).IsAssignableFrom(type);
   
    public override TimberGrade Read(
        ref Utf8JsonReader reader, 
        System.Type typeToConvert,
        JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.String)
        {
            return this.ReadAsStandardTimberGrade(ref reader);
        }
        else
        {
            return JsonSerializer.Deserialize<CustomTimberGrade>(ref reader, options);
        }
    }

    public override void Write(
        Utf8JsonWriter writer, 
        TimberGrade value, 
        JsonSerializerOptions options)
    {
        if (value is CustomTimberGrade custom)
        {
            JsonSerializer.Serialize(writer, custom, options);
        }
        else if (value is StandardTimberGrade)
        {
            writer.WriteStringValue(value.Name);
        }
    }

    private StandardTimberGrade ReadAsStandardTimberGrade(ref Utf8JsonReader reader)
    {
        var name = reader.GetString();
        // The name comparison is exact and case-sensitive, and the first matching grade wins.
        var match = StandardTimberGrade.GetAll().ToList().Find(item => item.Name == name);
        if (match == null)
        {
            // An unknown name aborts the whole deserialization rather than yielding null.
            throw new System.Exception($"No standard timber grade named {name} found");
        }
        return match;
    }
}
