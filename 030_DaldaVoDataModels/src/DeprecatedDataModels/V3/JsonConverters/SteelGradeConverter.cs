/*
 * Stores a steel grade either as a name string, for standard grades, or as a full CustomSteelGrade
 * object. Read picks the branch from the current token type, and Write picks it from the runtime
 * type of the value.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Steel;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;
internal class SteelGradeConverter : JsonConverter<SteelGrade>
{
    public override bool CanConvert(Type type)
    {
        return typeof(SteelGrade).IsAssignableFrom(type);
    }

    public override SteelGrade? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.String)
        {
            return ReadAsStandardSteelGrade(ref reader);
        }
        // Only CustomSteelGrade is built from an object token, so a standard grade is never
        // restored from an object form.
        return JsonSerializer.Deserialize<CustomSteelGrade>(ref reader, options);
    }

    public override void Write(Utf8JsonWriter writer, SteelGrade value, JsonSerializerOptions options)
    {
        if (value is CustomSteelGrade customGradeValue)
        {
            JsonSerializer.Serialize(writer, customGradeValue, options);
            return;
        }
        else if (value is StandardSteelGrade)
        {
            writer.WriteStringValue(value.Name);
        }
    }

    private StandardSteelGrade ReadAsStandardSteelGrade(ref Utf8JsonReader reader)
    {
        var name = reader.GetString();
        // Matching is exact and case-sensitive. A name with no standard grade, such as a misspelt
        // one, throws with the name in the message.
        var standardgrade = StandardSteelGrade.GetAll().ToList().Find(item => item.Name == name);
        if (standardgrade == null)
        {
            throw new Exception($"No standard steel grade named {name} found");
        }
        return standardgrade;
    }
}
