/*
 * Contract for raising PropertiesChangedEvent; the plain EventArgs carries no detail of what
 * changed.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models
{
    internal interface IPropertyChanged
    {
        event System.EventHandler<System.EventArgs> PropertiesChangedEvent;
    }
}
