using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Materials.Concrete;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.JsonConverters;
/// <summary>
/// Standard concrete strength class entries are saved as their name string and custom ones as a full object; on reading,
/// the token type decides which.
/// </summary>
internal class ConcreteStrengthClassConverter : JsonConverter<ConcreteStrengthClass>
{
    public override bool CanConvert(Type type)
    {
        return typeof(ConcreteStrengthClass).IsAssignableFrom(type);
    }

    public override ConcreteStrengthClass? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.String)
        {
            return ReadAsStandardConcreteStrengthClass(ref reader);
        }
        return JsonSerializer.Deserialize<CustomConcreteStrengthClass>(ref reader, options);
    }

    public override void Write(Utf8JsonWriter writer, ConcreteStrengthClass value, JsonSerializerOptions options)
    {
        if (value is CustomConcreteStrengthClass customGradeValue)
        {
            JsonSerializer.Serialize(writer, customGradeValue, options);
            return;
        }
        else if (value is StandardConcreteStrengthClass)
        {
            writer.WriteStringValue(value.Name);
        }
    }

    private StandardConcreteStrengthClass ReadAsStandardConcreteStrengthClass(ref Utf8JsonReader reader)
    {
        var name = reader.GetString();
        // The constructor checks the name against the standard list and throws on an unknown one.
        return new StandardConcreteStrengthClass(name!);
    }
}
