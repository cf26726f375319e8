/*
 * Abstract base for steel grades: subclasses provide Name and raise the shared change event
 * through InvokePropertyChanged, while the converter named in the attribute handles JSON for this
 * type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V5.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models.Materials.Steel;

[JsonConverter(typeof(SteelGradeConverter))]
internal abstract class SteelGrade {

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
