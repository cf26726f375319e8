using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Timber;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;

/// <summary>
/// Standard grades are saved as their name string and custom grades as a full object; on reading,
/// the token type decides which.
/// </summary>
internal class TimberGradeConverter : JsonConverter<TimberGrade>
{
public override bool CanConvert(Type type)
{
    return typeof(TimberGrade).IsAssignableFrom(type);
}

    public override TimberGrade? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.String)
        {
            return ReadAsStandardTimberGrade(ref reader);
        }
        return JsonSerializer.Deserialize<CustomTimberGrade>(ref reader, options);
    }

    public override void Write(Utf8JsonWriter writer, TimberGrade value, JsonSerializerOptions options)
    {
        if (value is CustomTimberGrade customGradeValue)
        {
            JsonSerializer.Serialize(writer, customGradeValue, options);
            return;
        }
        else if (value is StandardTimberGrade)
        {
            writer.WriteStringValue(value.Name);
        }
    }

    private StandardTimberGrade ReadAsStandardTimberGrade(ref Utf8JsonReader reader)
    {
        var name = reader.GetString();
        // Matching is by exact, case-sensitive name and returns the instance from GetAll. An
        // unknown name throws instead of returning null.
        var standardgrade = StandardTimberGrade.GetAll().ToList().Find(item => item.Name == name);
        if (standardgrade == null)
        {
            throw new Exception($"No standard timber grade named {name} found");
        }
        return standardgrade;
    }
}
