namespace DaldaVo.Library.Models.Enums;

/// <summary>
/// Three service classes, numbered implicitly 0 to 2.
/// </summary>
public enum ServiceClass
{
    ServiceClass1,
    ServiceClass2,
    ServiceClass3
}
