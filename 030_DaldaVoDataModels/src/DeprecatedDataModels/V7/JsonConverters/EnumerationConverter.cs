/*
 * Stores an Enumeration-derived value as its integer Id and turns the number back into the
 * matching T through Enumeration.FromValue on reading; a non-numeric token makes GetInt32 throw
 * before any lookup happens.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.JsonConverters;
internal class EnumerationConverter<T> : JsonConverter<T> where T : Enumeration
{
    public override bool CanConvert(Type type)
    {
        return typeof(Enumeration).IsAssignableFrom(type);
    }

    public override T? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        int id = reader.GetInt32();

        return Enumeration.FromValue<T>(id);
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value.Id);
    }
}
