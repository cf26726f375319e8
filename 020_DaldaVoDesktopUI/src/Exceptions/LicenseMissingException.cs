using DaldaVo.DesktopUI.Enums;
using System;

namespace DaldaVo.DesktopUI.Exceptions;

/// <summary>
/// Exception class for a missing license
/// </summary>
class LicenseMissingException : Exception
{
    /// <summary>
    /// Keeps the license the exception refers to alongside the message.
    /// </summary>
    internal LicenseMissingException(License license, string message)
                                                                : base(message)
    {
        License = license;
    }

    internal License License { get; }
}
