/*
 * Format tag sent with RetrieveModel requests; V3 is its only value.
 */
namespace CyveVik.Tool.Wall.Connector.Enums
{
    internal enum OutputDataModelType
    {
        V3,
    }
}
