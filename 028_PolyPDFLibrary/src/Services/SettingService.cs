/*
 * Loads and saves the program paths as XML in a config file under the user's local application
 * data folder. Loading falls back to default paths when the file is absent, and saving creates the
 * folder first and overwrites any earlier file.
 */
using PolyPDF.Library.Models;
using System;
using System.IO;
using System.Xml.Serialization;

namespace PolyPDF.Library.Services
{
    public static class SettingService
    {
        private static readonly string SettingsFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalmeVo", "PolyTools");

        private static readonly string SettingsFilePath = Path.Combine(SettingsFolderPath, "PolyPdf.config");

        public static PolyPdfSettings Load()
        {
            if (!File.Exists(SettingsFilePath))
            {
                return new PolyPdfSettings();
            }

            var serializer = new XmlSerializer(typeof(PolyPdfSettings));
            using var fs = new FileStream(SettingsFilePath, FileMode.Open);
            // A file that deserializes to null also yields defaults, while malformed XML makes
            // Deserialize throw.
            return (PolyPdfSettings?)serializer.Deserialize(fs) ?? new PolyPdfSettings();
        }

        public static void Save(PolyPdfSettings settings)
        {
            Directory.CreateDirectory(SettingsFolderPath);
            var serializer = new XmlSerializer(typeof(PolyPdfSettings));
            using var fs = new FileStream(SettingsFilePath, FileMode.Create);
            serializer.Serialize(fs, settings);
        }
    }
}
