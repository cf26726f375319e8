/*
 * Maps the model's design code to the timber library's design code and to the steel section
 * catalog to use.
 */
using BelveZa.Timber.Library.Enums;
using System;

namespace DaldaVo.DesktopUI.Extensions;
internal static class DesignCodeExtension
{
    internal static DesignCode GetTimberDesignCode(this Library.Models.Enums.DesignCode designCode)
    {
        if (designCode == null) throw new ArgumentNullException(nameof(designCode));
        // Each Eurocode variant maps to its own timber code, and any other value throws
        // ArgumentOutOfRangeException.
        if (designCode == Library.Models.Enums.DesignCode.Eurocode) return DesignCode.EuroCode;
        else if (designCode == Library.Models.Enums.DesignCode.EurocodeDKNA) return DesignCode.EuroCodeDKNA;
        else if (designCode == Library.Models.Enums.DesignCode.EurocodeSSNA) return DesignCode.EuroCodeSSNA;
        else throw new ArgumentOutOfRangeException(nameof(designCode));
    }

    public static MiviZo.Steel.Library.Enums.SectionCatalog GetSteelSectionCatalog(this Library.Models.Enums.DesignCode designCode)
    {
        // Plain Eurocode and the DKNA variant share one catalog, while SSNA uses another; any code
        // not listed here throws.
        if (designCode == Library.Models.Enums.DesignCode.Eurocode) return MiviZo.Steel.Library.Enums.SectionCatalog.TekniskStaabi;
        else if (designCode == Library.Models.Enums.DesignCode.EurocodeDKNA) return MiviZo.Steel.Library.Enums.SectionCatalog.TekniskStaabi;
        else if (designCode == Library.Models.Enums.DesignCode.EurocodeSSNA) return MiviZo.Steel.Library.Enums.SectionCatalog.Tibnor;
        else throw new ArgumentNullException(nameof(designCode));
    }


}
