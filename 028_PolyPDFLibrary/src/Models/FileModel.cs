/*
 * Describes one input file: the name it is stored under, the name shown for it, its extension and
 * the kind derived from that extension. A file counts as supported when its kind is known, and
 * callers can later mark it unsupported.
 */
using PolyPDF.Library.Enums;
using System.IO;

namespace PolyPDF.Library.Models
{
    public class FileModel
    {
        public FileModel(string fileName)
        {
            FileName = fileName;
            DisplayName = Path.GetFileNameWithoutExtension(fileName);
            FileExtension = Path.GetExtension(fileName);
            FileType = FileTypeFactory.GetFileType(FileExtension);
            IsSupported = FileType != FileType.Unknown;
        }

        /// <summary>
        /// The kind is judged from the temporary file's extension, not the original's; only the
        /// shown name comes from the original.
        /// </summary>
        public FileModel(string tempFileName, string originalFileName)
        {
            FileName = tempFileName;
            DisplayName = Path.GetFileNameWithoutExtension(originalFileName);
            FileExtension = Path.GetExtension(tempFileName);
            FileType = FileTypeFactory.GetFileType(FileExtension);
            IsSupported = FileType != FileType.Unknown;
        }

        public string FileName { get; }

        public string DisplayName { get; }

        public string FileExtension { get; }

        public FileType FileType { get; }

        public bool IsSupported { get; private set; }

        public void MarkAsUnsupported()
        {
            IsSupported = false;
        }
    }
}
