/*
 * Translates the library design code into the timber library's design code, matching the three
 * Eurocode variants by equality.
 */
using System;
using BelveZa.Timber.Library.Enums;

namespace DaldaVo.Library.Extensions;

internal static class DesignCodeExtension
{
    internal static DesignCode GetTimberDesignCode(this DaldaVo.Library.Models.Enums.DesignCode designCode)
    {
        if (designCode == null) throw new ArgumentNullException(nameof(designCode));

        if (designCode == DaldaVo.Library.Models.Enums.DesignCode.Eurocode)
            return DesignCode.EuroCode;

        if (designCode == DaldaVo.Library.Models.Enums.DesignCode.EurocodeDKNA)
            return DesignCode.EuroCodeDKNA;

        if (designCode == DaldaVo.Library.Models.Enums.DesignCode.EurocodeSSNA)
            return DesignCode.EuroCodeSSNA;

        // Any other code throws instead of falling back to a default.
        throw new ArgumentOutOfRangeException(nameof(designCode));
    }
}
