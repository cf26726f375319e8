/*
 * Selectable design codes; each Description attribute supplies the display text that
 * DescriptionString returns.
 */
using System.ComponentModel;

namespace MeltaZo.Library.Enums
{
    public enum DesignCode
    {

        [Description("Eurocode")]
        EuroCode,

        [Description("Eurocode DKNA")]
        EuroCodeDKNA,

        [Description("Eurocode SSNA")]
        EuroCodeSSNA

    }

}
