/*
 * Holds stirrup spacing, diameter and reinforcement material, checking each value on set and
 * raising PropertiesChangedEvent when one changes. The constructor sets StandardReinforcement.Y
 * through the Material setter, which subscribes to that material's own change event, so edits to
 * the material reach this object's listeners too.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete;

internal class Stirrups {

  #region Fields

  private Reinforcement _material;
  private double _spacing = 0.2;
  private double _diameter = 0.006;

  #endregion Fields

  public Stirrups() {
    Material = StandardReinforcement.Y;
  }

  #region Events

  public event EventHandler<EventArgs> PropertiesChangedEvent;

  #endregion Events

  #region Properties

  public Reinforcement Material {
    get {
      if (_material is null)
        throw new NullReferenceException($"{nameof(Material)} is not set");
      return _material;
    }
    set {
      // Reassigning the same instance returns early, so no event is raised and the handler is not
      // subscribed twice.
      if (value == _material)
        return;
      // Unsubscribing the old material stops its later changes from reaching this object's
      // listeners after it is replaced.
      if (_material != null)
        _material.PropertiesChangedEvent -= Material_PropertiesChangedEvent;
      _material = value ?? throw new ArgumentNullException(nameof(Material));
      _material.PropertiesChangedEvent += Material_PropertiesChangedEvent;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public double Spacing {
    get {
      return _spacing;
    }
    set {
      // Rejects NaN, zero, negatives and values at or above double.MaxValue, which includes
      // positive infinity; an equal value then returns without raising the event.
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(Spacing), $"'{value}' is not a valid input for {nameof(Spacing)}");
      if (value == Spacing)
        return;
      _spacing = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  public double Diameter {
    get {
      return _diameter;
    }
    set {
      // Same range rule as Spacing.
      if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(Diameter), $"'{value}' is not a valid input for {nameof(Diameter)}");
      if (value == Diameter)
        return;
      _diameter = value;
      PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
  }

  #endregion Properties

  /// <summary>
  /// Forwards the material's event with the material, not these stirrups, as sender.
  /// </summary>
  private void Material_PropertiesChangedEvent(object sender, EventArgs e) {
    PropertiesChangedEvent?.Invoke(sender, e);
  }
}
