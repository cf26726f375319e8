namespace DaldaVo.Library.V4.Enums;

/// <summary> Aggregate types for concrete </summary>
public enum ConcreteAggregate : int
{
    /// <summary> Siliceous </summary>
    Siliceous = 0,

    /// <summary> Calcareous </summary>
    Calcareous = 1,
}
