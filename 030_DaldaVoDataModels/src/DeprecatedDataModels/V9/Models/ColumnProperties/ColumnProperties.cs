/*
 * Abstract base for column property models that gives subclasses one shared change event, raised
 * through InvokePropertyChanged; JSON reading and writing goes through ColumnPropertiesConverter.
 */
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties;


[JsonConverter(typeof(ColumnPropertiesConverter))]
internal abstract class ColumnProperties
{
    #region Public events

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    #endregion Public events


    #region Protected methods

    protected void InvokePropertyChanged(object sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    #endregion Protected methods

}
