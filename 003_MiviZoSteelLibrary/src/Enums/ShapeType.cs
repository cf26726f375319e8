/*
 * Marks a shape as filled or as a hole. Filled is the default.
 */
namespace MiviZo.Steel.Library.Enums;

public enum ShapeType
{
    Filled,
    Hole,
}
