/*
 * One grid row for a longitudinal bar. It holds preformatted strings for position, size and area,
 * an editable compression method, and the original bar. GetUpdatedLongitudinal builds a new bar
 * from the original's rebar, positions and material together with the row's current method.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.DesktopUI.Library.Windows.ViewModel;

public class LongitudinalReinforcementDetailListItemViewModel
{
    public LongitudinalReinforcementDetailListItemViewModel(string yPosition, 
        string zPosition, string size, string @as, 
        ConfinedReinforcementForCompressionMethod confinedReinforcementForCompressionMethod,
        bool useInCompression,
        LongitudinalReinforcement longitudinalReinforcement)
    {
        this.yPosition = yPosition;
        this.zPosition = zPosition;
        Size = size;
        As = @as;
        ConfinedReinforcementForCompressionMethod = confinedReinforcementForCompressionMethod;
        UseInCompression = useInCompression;
        LongitudinalReinforcement = longitudinalReinforcement;
    }

    public string yPosition { get; }
    public string zPosition { get; }
    public string Size { get; }
    public string As { get; }
    /// <summary>
    /// The only settable property; grid edits write here.
    /// </summary>
    public ConfinedReinforcementForCompressionMethod ConfinedReinforcementForCompressionMethod { get; set; }
    /// <summary>
    /// Read-only; it is shown only next to the Auto method.
    /// </summary>
    public bool UseInCompression { get; }

    public string ConfinedReinforcementForCompressionMethodDisplayName
    {
        get
        {
            // Only the automatic method shows the compression flag, for example "Auto
            // (true)"; other methods show the name alone.
            if(ConfinedReinforcementForCompressionMethod == ConfinedReinforcementForCompressionMethod.Auto)
                return ConfinedReinforcementForCompressionMethod.ToString() + " (" + UseInCompression.ToString().ToLower() + ")";
            else
                return ConfinedReinforcementForCompressionMethod.ToString();
        }
    }


    /// <summary>
    /// Kept so a rebuild uses the bar's raw values, not the display strings.
    /// </summary>
    public LongitudinalReinforcement LongitudinalReinforcement { get; }

    /// <summary>
    /// UseInCompression is not passed on; only the method chosen in the row goes into the new bar.
    /// </summary>
    internal LongitudinalReinforcement GetUpdatedLongitudinal()
    {
        return new LongitudinalReinforcement(
            LongitudinalReinforcement.Rebar,
            LongitudinalReinforcement.yPosition,
            LongitudinalReinforcement.zPosition,
            LongitudinalReinforcement.Material,
            ConfinedReinforcementForCompressionMethod
            );
    }
}
