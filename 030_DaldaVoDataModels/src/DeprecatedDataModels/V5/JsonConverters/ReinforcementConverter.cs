/*
 * A name read back must match a Name in StandardReinforcement.GetAll() exactly, with ordinal,
 * case-sensitive comparison, so renaming a standard entry makes existing files fail to load. Any
 * non-string token goes to the serializer as a CustomReinforcement.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
/// <summary>
/// Standard reinforcement entries are saved as their name string and custom ones as a full object; on reading,
/// the token type decides which.
/// </summary>
internal class ReinforcementConverter : JsonConverter<Reinforcement>
{
    public override bool CanConvert(Type type)
    {
        return typeof(Reinforcement).IsAssignableFrom(type);
    }

    public override Reinforcement? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.String)
        {
            return ReadAsStandardReinforcement(ref reader);
        }
        return JsonSerializer.Deserialize<CustomReinforcement>(ref reader, options);
    }

    public override void Write(Utf8JsonWriter writer, Reinforcement value, JsonSerializerOptions options)
    {
        if (value is CustomReinforcement customGradeValue)
        {
            JsonSerializer.Serialize(writer, customGradeValue, options);
            return;
        }
        else if (value is StandardReinforcement)
        {
            // Only the name is written; the entry's other values come back from the standard list
            // on reading.
            writer.WriteStringValue(value.Name);
        }
    }

    private StandardReinforcement ReadAsStandardReinforcement(ref Utf8JsonReader reader)
    {
        var name = reader.GetString();
        // Find returns the first match in GetAll order, so with duplicate names the earlier entry
        // wins.
        var standardgrade = StandardReinforcement.GetAll().ToList().Find(item => item.Name == name);
        if (standardgrade == null)
        {
            // An unknown name ends reading with a plain Exception, not a JsonException.
            throw new Exception($"No standard reinforcement named {name} found");
        }
        return standardgrade;
    }
}
