/*
 * Kinds of steel design check; None is the first member, so it is the enum's default value.
 */
namespace BelveZa.Steel.Library.Enums;

public enum CheckFamily
{
    None,
    Tension,
    Compression,
    BendingY,
    BendingZ,
    ShearY,
    ShearZ,
    ElasticStress,
    BendingAndShear,
    BendingAndAxial,
    LTB,
    BucklingY,
    BucklingZ,
    TorsionalBuckling,
    BendingAndCompression,
}
