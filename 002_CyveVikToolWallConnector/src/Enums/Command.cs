/*
 * Request kinds the connector puts in APIInputMessageModel.Command.
 */
namespace CyveVik.Tool.Wall.Connector.Enums
{
    internal enum Command
    {
        Calculate,
        SavePdf,
        OpenModel,
        RetrieveModel,
        SaveCyveVikFile,
    }
}
