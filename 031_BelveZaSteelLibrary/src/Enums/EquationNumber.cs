namespace BelveZa.Steel.Library.Enums;

/// <summary>
/// Equation numbers that the governing-check selection treats apart from the rest.
/// </summary>
public enum EquationNumber
{
    EN1993_1_1_5_7_1034_ShearBuckling_slender_web_panel_Chapter_5_3_3 = 1034,
    SE2000_DeflectionBeam = 2000,
    SE2001_DeflectionCantilever = 2001,
}
