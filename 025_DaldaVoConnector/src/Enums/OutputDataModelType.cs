/*
 * Model format version requested when retrieving; serialized as its numeric position.
 */
namespace DaldaVo.Connector.Enums
{
    enum OutputDataModelType
    {
        V10,

        V11,

        V12,

        V13,
    }
}
