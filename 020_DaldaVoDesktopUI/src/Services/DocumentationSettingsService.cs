/*
 * Builds default PDF header settings from the application's stored user settings. The header image
 * is deserialized from a stored JSON string; if that fails, the error is reported to Exceptionless
 * and the image stays null. Text fields that are null become empty strings.
 */
using Exceptionless;
using DaldaVo.Library.Models.Settings;
using System;

namespace DaldaVo.DesktopUI.Services
{
    internal static class DocumentationSettingsService
    {
        #region Methods

        internal static DocumentationSettings GetDefaultDocumentationSettings()
        {
            System.Drawing.Bitmap? image = null;
            try
            {
                // Deserialization is attempted only when the stored text is non-empty and is not
                // the word null.
                if (Properties.Settings.Default.PDFHeaderImage != null
                    && !string.IsNullOrEmpty(Properties.Settings.Default.PDFHeaderImage)
                    && Properties.Settings.Default.PDFHeaderImage != "null")
                    image = JsonService.ConvertToModel<System.Drawing.Bitmap>(Properties.Settings.Default.PDFHeaderImage);
            }
            catch (Exception e)
            {
                // The failure is reported but not rethrown, so settings are still returned, just
                // without an image.
                e.ToExceptionless().Submit();
            }

            // Each header text falls back to an empty string when its stored setting is null.
            var settings = new DocumentationSettings
            {
                HeaderImage = image,
                HeaderTopLeft = Properties.Settings.Default.PDFHeaderTopLeft ?? "",
                HeaderBottomCenter = Properties.Settings.Default.PDFHeaderBottomCenter ?? "",
                HeaderBottomLeft = Properties.Settings.Default.PDFHeaderBottomLeft ?? "",
                HeaderBottomRight = Properties.Settings.Default.PDFHeaderBottomRight ?? "",
                HeaderMiddleCenter = Properties.Settings.Default.PDFHeaderMiddleCenter ?? "",
                HeaderMiddleLeft = Properties.Settings.Default.PDFHeaderMiddleLeft ?? "",
                HeaderMiddleRight = Properties.Settings.Default.PDFHeaderMiddleRight ?? "",
                HeaderTopCenter = Properties.Settings.Default.PDFHeaderTopCenter ?? "",
                HeaderTopRight = Properties.Settings.Default.PDFHeaderTopRight ?? "",
            };

            return settings;
        }

        #endregion Methods
    }
}
