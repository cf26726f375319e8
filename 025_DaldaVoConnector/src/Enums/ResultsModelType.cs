/*
 * Results format version requested for calculations; serialized as its numeric position.
 */
namespace DaldaVo.Connector.Enums
{
    enum ResultsModelType
    {
        V1,

        V2,

        V3,
    }
}
