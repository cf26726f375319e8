using DaldaVo.DataModels.DeprecatedDataModels.V1.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.BeamProperties;

/// <summary>
/// Saved through BeamPropertiesConverter, which wraps each instance with a material number so the
/// concrete subclass can be restored.
/// </summary>
[JsonConverter(typeof(BeamPropertiesConverter))]

internal abstract class BeamProperties
{
    /// <summary>
    /// Occurs when the properties of the crosssection changes
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Invokes <see cref="PropertiesChangedEvent"/>.
    /// </summary>
    protected void InvokePropertyChanged(object sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
