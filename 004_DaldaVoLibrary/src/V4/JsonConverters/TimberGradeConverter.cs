using DaldaVo.Library.V4.Models.Materials.Timber;
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V4.JsonConverters
{
    internal class TimberGradeConverter : JsonConverter<TimberGrade>
    {
        public override bool CanConvert(Type type)
        {
            // Claims the base type and standard grades; a custom grade is left to the default
            // serializer, so serializing it below does not come back here.
            return typeof(TimberGrade).IsAssignableFrom(type) && !typeof(CustomTimberGrade).IsAssignableFrom(type);
        }

        public override TimberGrade Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // A JSON string token means a standard grade saved by name. Any other token is read as
            // a full custom grade object.
            if(reader.TokenType == JsonTokenType.String)
            {
                return ReadAsStandardTimberGrade(ref reader);
            }

            return JsonSerializer.Deserialize<CustomTimberGrade>(ref reader, options);
        }

        public override void Write(Utf8JsonWriter writer, TimberGrade value, JsonSerializerOptions options)
        {
            // Custom grades are checked first so they are always saved whole. A grade of neither
            // subtype writes nothing.
            if (value is CustomTimberGrade customTimberGrade)
            {
                JsonSerializer.Serialize(writer, customTimberGrade, options);
            }
            else if(value is StandardTimberGrade)
            {
                writer.WriteStringValue(value.Name);
            } 
        }

        private StandardTimberGrade ReadAsStandardTimberGrade(ref Utf8JsonReader reader)
        {
            var name = reader.GetString();
            // Name match is exact and case-sensitive, so a stored name that differs only in case
            // is not found and the load fails.
            var grade = StandardTimberGrade.GetAll().ToList().Find(item => item.Name == name);

            //When loading from JSON, the timber grade may not be in the database of standard timber grades.
            //Perhaps it belongs to a material library that has been deleted.
            if(grade == null)
            {
                throw new Exception($"No standard timber grade named {name} found");
            }
            
            return grade;
        }
    }
}
