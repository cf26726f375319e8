/*
 * Checks whether each external program at its configured path is at least a required version. Each
 * check reloads the settings, reads the file version of the executable and compares it with the
 * minimum; a missing file or an unreadable version counts as invalid.
 */
using PolyPDF.Library.Models;
using System;
using System.Diagnostics;
using System.IO;

namespace PolyPDF.Library.Services
{
    public static class ProgramVersionService
    {
        public static readonly Version MinPolyBeamVersion = new Version("2.3.47.0");
        public static readonly Version MinDaldaVoVersion = new Version("1.4.21.0");
        public static readonly Version MinPolyFrameVersion = new Version("1.1.8.0");
        public static readonly Version MinCyveVikVersion = new Version("2.0.28.0");
        public static readonly Version MinCyveVikSWVersion = new Version("1.0.18.0");

        public static bool IsPolyBeamVersionValid()
        {
            var polyPdfSettings = SettingService.Load();
            return IsVersionValid(polyPdfSettings.PolyBeamPath, MinPolyBeamVersion);
        }

        public static bool IsDaldaVoVersionValid()
        {
            var polyPdfSettings = SettingService.Load();
            return IsVersionValid(polyPdfSettings.DaldaVoPath, MinDaldaVoVersion);
        }

        public static bool IsPolyFrameVersionValid()
        {
            var polyPdfSettings = SettingService.Load();
            return IsVersionValid(polyPdfSettings.PolyFramePath, MinPolyFrameVersion);
        }

        public static bool IsCyveVikVersionValid()
        {
            var polyPdfSettings = SettingService.Load();
            return IsVersionValid(polyPdfSettings.CyveVikPath, MinCyveVikVersion);
        }

        public static bool IsCyveVikSWVersionValid()
        {
            var polyPdfSettings = SettingService.Load();
            return IsVersionValid(polyPdfSettings.CyveVikSWPath, MinCyveVikSWVersion);
        }

        private static bool IsVersionValid(string executablePath, Version minimumVersion)
        {
            var currentVersion = GetVersionFromExecutablePath(executablePath);
            if (currentVersion == null) return false;
            return currentVersion >= minimumVersion;
        }

        public static Version? GetVersionFromExecutablePath(string executablePath)
        {
            if (!File.Exists(executablePath)) return null;
            var fileInfo = FileVersionInfo.GetVersionInfo(executablePath);
            var versionString = fileInfo.FileVersion;
            if (string.IsNullOrWhiteSpace(versionString)) return null;

            var parts = versionString.Split('.');
            // Each pass appends one part and splits again, so a three-part string needs one pass
            // and a two-part string needs two.
            while (parts.Length < 4)
            {
                versionString += ".0";
                parts = versionString.Split(".");
            }
            // A string with non-numeric parts, or with more than four parts, fails TryParse and
            // gives null.
            if (Version.TryParse(versionString, out var version)) return version;
            return null;
        }
    }
}
