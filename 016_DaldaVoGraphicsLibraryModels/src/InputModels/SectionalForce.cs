namespace DaldaVo.Graphics.Library.Models.InputModels;

/// <summary>
/// One value of a sectional force diagram at a height on the column, with its display text.
/// </summary>
public class SectionalForce
{
    public SectionalForce(double location, double value, string displayValue)
    {
        this.Location = location;
        this.Value = value;
        this.DisplayValue = displayValue;
    }

    public double Location { get; }
    public double Value { get; }
    public string DisplayValue { get; }
}

/// <summary>
/// A shear force value together with the design shear force at the same height, which the canvas
/// draws as a dashed second curve.
/// </summary>
public class SectionalForceShearForce : SectionalForce
{
    public SectionalForceShearForce(double location, double value, double designValue, string displayValue)
        : base(location, value, displayValue)
    {
        this.DesignValue = designValue;
    }

    public double DesignValue { get; }
}
