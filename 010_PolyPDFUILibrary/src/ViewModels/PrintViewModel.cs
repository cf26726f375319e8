/*
 * Scans the top-level files of one folder and sorts each into files to print or files to leave
 * out, then stores both lists in a new PrintModel. The version checks for the five external
 * programs run once per load. A file whose program fails its check is marked unsupported and
 * excluded even though its type is known. Files of unknown type are excluded too. PrintModel stays
 * null until LoadFolder runs, and each later call replaces it with a new instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PolyPDF.Library.Enums;
using PolyPDF.Library.Models;
using PolyPDF.Library.Services;

namespace PolyPDF.UI.Library.ViewModels
{
    public class PrintViewModel
    {
        public PrintModel? PrintModel { get; private set; }

        private readonly string _folderPath;

        public PrintViewModel(string folderPath)
        {
            _folderPath = folderPath;
        }

        public void LoadFolder()
        {
            // These checks run once before the loop, not once per file.
            bool isBeamVersionValid = ProgramVersionService.IsPolyBeamVersionValid();
            bool isColumnVersionValid = ProgramVersionService.IsDaldaVoVersionValid();
            bool isFrameVersionValid = ProgramVersionService.IsPolyFrameVersionValid();
            bool isStringerVersionValid = ProgramVersionService.IsCyveVikVersionValid();
            bool isShearWallVersionValid = ProgramVersionService.IsCyveVikSWVersionValid();

            var includedFiles = new List<FileModel>();
            var excludedFiles = new List<FileModel>();

            // Directory.GetFiles does not recurse, so files in subfolders never appear in either
            // list.
            var files = Directory.GetFiles(_folderPath);
            foreach (string filePath in files)
            {
                var fileName = Path.GetFileName(filePath);
                var fileModel = new FileModel(fileName);

                bool isVersionValid;

                switch (fileModel.FileType)
                {
                    case FileType.PolyBeamFile: isVersionValid = isBeamVersionValid; break;
                    case FileType.DaldaVoFile: isVersionValid = isColumnVersionValid; break;
                    case FileType.PolyFrameFile: isVersionValid = isFrameVersionValid; break;
                    case FileType.CyveVikFile: isVersionValid = isStringerVersionValid; break;
                    case FileType.CyveVikSWFile: isVersionValid = isShearWallVersionValid; break;
                    // Types with no external program, such as PDFs and unknown files, count as
                    // version-valid here; unknown files are still excluded by the type check
                    // below.
                    default: isVersionValid = true; break;
                }

                if (!isVersionValid) fileModel.MarkAsUnsupported();

                if (IsSupportedFiled(fileModel) && isVersionValid)
                {
                    includedFiles.Add(fileModel);
                }
                else
                {
                    excludedFiles.Add(fileModel);
                }
            }

            // false sorts before true, so PDFs come first, followed by the other files grouped by
            // extension and then by name.
            includedFiles = includedFiles
                .OrderBy(item => item.FileType != FileType.PdfFile)
                .ThenBy(item => item.FileExtension)
                .ThenBy(item => item.FileName)
                .ToList();

            // Excluded files have no PDF-first rule and are sorted only by extension and then by
            // name.
            excludedFiles = excludedFiles
                .OrderBy(item => item.FileExtension)
                .ThenBy(item => item.FileName)
                .ToList();

            PrintModel = new PrintModel(_folderPath, includedFiles, excludedFiles);
        }

        private bool IsSupportedFiled(FileModel fileModel)
        {
            return fileModel.FileType != FileType.Unknown;
        }
    }
}
