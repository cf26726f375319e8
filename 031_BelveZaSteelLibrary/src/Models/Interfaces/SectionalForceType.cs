/*
 * Internal set of force and moment components, plus one axial-with-both-moments combination and
 * All.
 */
namespace BelveZa.Steel.Library.Models.Interfaces;

internal enum SectionalForceType
{
    NEd = 0,
    VyEd = 1,
    VzEd = 2,
    MyEd = 3,
    MzEd = 4,
    NEd_MyEd_MzEd = 5,
    All = 6
}
