namespace DaldaVo.Library.V6.Enums;

/// <summary> Aggregate types for concrete </summary>
public enum ConcreteAggregate : int
{
    /// <summary> Siliceous </summary>
    Siliceous = 0,

    /// <summary> Calcareous </summary>
    Calcareous = 1,
}
