/*
 * Request kinds sent in each message; default serialization writes their numeric position.
 */
namespace DaldaVo.Connector.Enums
{
    enum Command
    {
        Calculate,

        SavePdf,

        OpenModel,

        RetrieveModel,
    }
}
