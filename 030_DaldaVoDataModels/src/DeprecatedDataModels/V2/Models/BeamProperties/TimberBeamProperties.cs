using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Materials;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.BeamProperties;
/// <summary>
/// Timber section given by a section name and a grade. Changes raised by the grade object are
/// passed on as changes of this beam.
/// </summary>
internal class TimberBeamProperties : BeamProperties
{
    private string _sectionName = "195x195";
    private TimberGrade _timberGrade = StandardTimberGrade.C24;

    /// <summary>
    /// Subscribes to the default grade; the TimberGrade setter moves this subscription whenever the
    /// grade is replaced.
    /// </summary>
    public TimberBeamProperties()
    {
        // Use CustomTimberGrade_PropertiesChangedEvent if the template TimberGrade is switched out
        TimberGrade.PropertiesChangedEvent += CustomTimberGrade_PropertiesChangedEvent;
    }

    /// <summary>
    /// Gets or sets the name of the crosssection
    /// </summary>
    /// <example>200x200</example>
    public string SectionName
    {
        get { return _sectionName; }

        set
        {
            if (value == SectionName) { return; }

            _sectionName = value;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="Materials.TimberGrade"/> of the crossection.
    /// </summary>
    public TimberGrade TimberGrade
    {
        get { return _timberGrade; }

        set
        {
            // Null throws before the equality test. The old grade is unsubscribed before the field
            // changes, so only the current grade forwards its changes here.
            ArgumentNullException.ThrowIfNull(value, nameof(TimberGrade));
            if (value == _timberGrade) { return; }

            // Remove event subscription on the existing CustomTimberGrade before switching out
            TimberGrade.PropertiesChangedEvent -= CustomTimberGrade_PropertiesChangedEvent;

            _timberGrade = value;

            // Add event subscription on the switched out CustomTimberGrade
            TimberGrade.PropertiesChangedEvent += CustomTimberGrade_PropertiesChangedEvent;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc cref="object.ToString"/>
    /// <example>195x195 C24</example>
    public override string ToString()
    {
        // Example: section "195x195" with grade C24 gives "195x195 C24".
        return SectionName + ' ' + TimberGrade.Name;
    }

    /// <summary>
    /// Invokes <see cref="PropertiesChangedEvent"/> when the <see cref="CustomTimberGrade.PropertiesChangedEvent"/> is invoked.
    /// </summary>
    private void CustomTimberGrade_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        InvokePropertyChanged(this, EventArgs.Empty);
    }
}
