using System;
using System.ComponentModel;

namespace DaldaVo.Library.V6.Enums;

/// <summary> Type of locations of imperfection </summary>
public enum ImperfectionType : int
{
    /// <summary> No imperfections </summary>
    [Description("None")]
    None = 0,

    /// <summary> Stronger axis </summary>
    [Description("Z-Axis")]
    StrongAxis = 1,

    /// <summary> Weaker axis </summary>
    [Description("Y-Axis")]
    WeakAxis = 2,
} 
