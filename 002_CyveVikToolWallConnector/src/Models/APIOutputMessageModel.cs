/*
 * Response parsed from each line the application returns. ResultsAsJson holds a nested JSON
 * string, which callers deserialize separately.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CyveVik.Tool.Wall.Connector.Models
{
    internal class APIOutputMessageModel
    {
        public bool Success { get; set; }
        public string Message { get; set; } = "";
        public string? ResultsAsJson { get; set; }

        internal string ToJson()
        {
            return JsonSerializer.Serialize(this);
        }
    }
}
