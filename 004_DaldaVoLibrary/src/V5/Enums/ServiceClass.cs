using System.Linq;

namespace DaldaVo.Library.V5.Enums;

/// <summary> Service classes from 1 to 3 </summary>
public enum ServiceClass : int
{
    /// <summary> Service class 1 </summary>
    ServiceClass1 = 0,

    /// <summary> Service class 2 </summary>
    ServiceClass2 = 1,

    /// <summary> Service class 3 </summary>
    ServiceClass3 = 2,
}
