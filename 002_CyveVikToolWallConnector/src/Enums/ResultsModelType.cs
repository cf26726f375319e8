/*
 * Format tag sent with Calculate, Open and Save requests; V3 only.
 */
namespace CyveVik.Tool.Wall.Connector.Enums
{
    internal enum ResultsModelType
    {
        V3,
    }
}
