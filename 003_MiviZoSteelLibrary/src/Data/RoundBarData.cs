/*
 * Provides five round bar sections, each built anew on every property read. All returns them in a
 * fresh list in ascending size.
 */
using MiviZo.Steel.Library.Models.Sections;

namespace MiviZo.Steel.Library.Data;

public class RoundBarData : ISectionData
{
    internal RoundBarData() { }

    public List<ISection> All =>
    [
        R16,
        R20,
        R24,
        R30,
        R35,
    ];



    /// <summary>
    /// The first argument is the number in the name divided by 1000, so R16 gives 0.016.
    /// </summary>
    public RoundBar R16 =>
        new(
            0.016,
            "R16"
        );

      public RoundBar R20 =>
        new(
            0.02,
            "R20"
        );



      public RoundBar R24 =>
        new(
            0.024,
            "R24"
        );



      public RoundBar R30 =>
        new(
            0.03,
            "R30"
        );

      public RoundBar R35 =>
        new(
            0.035,
            "R35"
        );

    
}
