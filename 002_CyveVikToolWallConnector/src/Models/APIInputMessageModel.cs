/*
 * Request serialized to one JSON line per call. Each command fills only the properties it needs;
 * unset nullable ones serialize as null.
 */
using CyveVik.Tool.Wall.Connector.Enums;

namespace CyveVik.Tool.Wall.Connector.Models
{
    internal class APIInputMessageModel
    {
        public Command Command { get; set; }
        public string? ModelAsJson { get; set; }
        public string? FilePathName { get; set; }
        public ResultsModelType? ResultsModelType { get; set; }
        public OutputDataModelType? OutputDataModelType { get; set; }
    }
}
