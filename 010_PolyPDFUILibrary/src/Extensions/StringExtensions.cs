/*
 * Shortens a long file path for display by keeping the drive root, the immediate parent folder and
 * the file name, and replacing everything between them with an ellipsis.
 */
using System.IO;

namespace PolyPDF.UI.Library.Extensions
{
    internal static class StringExtensions
    {
        internal static string CompactPath(this string path, int maxLen = 50)
        {
            if (string.IsNullOrEmpty(path)) return path;
            if (path.Length <= maxLen) return path;

            var root = Path.GetPathRoot(path); // "C:\"
            var fileName = Path.GetFileName(path);
            var parentFolder = Path.GetFileName(Path.GetDirectoryName(path)); // "folder1"

            // For example, C:\a\b\c\report.pdf with a small maxLen becomes C:\...\c\report.pdf.
            var middle = $"{root}...\\{parentFolder}\\{fileName}"; // "C:\...\folder1\file.ext"

            // nog steeds te lang — laat parent folder weg
            if (middle.Length > maxLen)
                return root + "...\\" + fileName;

            return middle;
        }
    }
}
