using DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Materials;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.BeamProperties;
/// <summary>
/// Steel section given by a section name and a grade. Changes raised by the grade object are passed
/// on as changes of this beam.
/// </summary>
internal class SteelBeamProperties : BeamProperties
{
    private string _sectionName = "HE300B";
    private SteelGrade _steelGrade = StandardSteelGrade.S355;

    /// <summary>
    /// Subscribes to the default grade; the SteelGrade setter moves this subscription whenever the
    /// grade is replaced.
    /// </summary>
    public SteelBeamProperties()
    {
        // Use CustomSteelGrade_PropertiesChangedEvent if the template SteelGrade is switched out
        SteelGrade.PropertiesChangedEvent += CustomSteelGrade_PropertiesChangedEvent;
    }

    /// <summary>
    /// Gets or sets the name of the crosssection
    /// </summary>
    /// <example>HE300B</example>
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
    /// Gets or sets the <see cref="Materials.SteelGrade"/> of the crossection.
    /// </summary>
    public SteelGrade SteelGrade
    {
        get { return _steelGrade; }

        set
        {
            // Null throws before the equality test. The old grade is unsubscribed before the field
            // changes, so only the current grade forwards its changes here.
            ArgumentNullException.ThrowIfNull(value, nameof(SteelGrade));
            if (value == SteelGrade) { return; }

            // Remove event subscription on the existing CustomSteelGrade before switching out
            SteelGrade.PropertiesChangedEvent -= CustomSteelGrade_PropertiesChangedEvent;

            _steelGrade = value;

            // Add event subscription on the switched out CustomSteelGrade
            SteelGrade.PropertiesChangedEvent += CustomSteelGrade_PropertiesChangedEvent;
            InvokePropertyChanged(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc cref="object.ToString"/>
    /// <example>HE300B S355</example>
    public override string ToString()
    {
        // Example: section "HE300B" with grade S355 gives "HE300B S355".
        return SectionName + ' ' + SteelGrade.Name.ToString();
    }

    /// <summary>
    /// Invokes <see cref="PropertiesChangedEvent"/> when the <see cref="CustomSteelGrade.PropertiesChangedEvent"/> is invoked.
    /// </summary>
    private void CustomSteelGrade_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        InvokePropertyChanged(this, EventArgs.Empty);
    }
}
