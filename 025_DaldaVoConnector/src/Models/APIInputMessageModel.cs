/*
 * Request sent as one JSON line over the pipe; each command sets some fields and leaves the rest
 * null.
 */
using DaldaVo.Connector.Enums;


namespace DaldaVo.Connector.Models
{
    class APIInputMessageModel
    {

        public Command Command { get; set; }

        public string? ModelAsJson { get; set; }

        public string? FilePathName { get; set; }

        public ResultsModelType? ResultsModelType { get; set; }

        public OutputDataModelType? OutputDataModelType { get; set; }

    }

}
