/*
 * Reply parsed from one pipe line; ResultsAsJson holds results or a model, Message the error text.
 */
using System.Text.Json;


namespace DaldaVo.Connector.Models
{
    class APIOutputMessageModel
    {
        public string Message { get; set; } = "";

        public bool Success { get; set; } = false;

        public string? ResultsAsJson { get; set; }
        internal string ToJson()
        {
            return JsonSerializer.Serialize(this);
        }
    }
}
