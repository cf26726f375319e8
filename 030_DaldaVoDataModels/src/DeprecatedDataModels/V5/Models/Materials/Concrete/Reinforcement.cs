/*
 * Abstract base for reinforcement materials: subclasses supply Name and call InvokePropertyChanged
 * to raise the shared change event, while the converter named in the attribute handles JSON for
 * this type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Concrete;

[JsonConverter(typeof(ReinforcementConverter))]
internal abstract class Reinforcement {

  #region Events

  public event EventHandler<EventArgs> PropertiesChangedEvent;

  protected void InvokePropertyChanged(object sender, EventArgs e) {
    PropertiesChangedEvent?.Invoke(sender, e);
  }

  #endregion Events

  #region Properties

  public abstract string Name { get; }

  #endregion Properties
}
