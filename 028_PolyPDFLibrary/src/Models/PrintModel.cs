/*
 * Describes one print job: the folder holding the files, which files are included or left out, and
 * the merge and table-of-contents options. Files move between the two lists one at a time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PolyPDF.Library.Models
{
    public class PrintModel
    {
        public PrintModel(string folderName, List<FileModel> includedFiles, List<FileModel> excludedFiles)
        {
            FolderName = folderName;
            IncludedFiles = new ObservableCollection<FileModel>(includedFiles);
            ExcludedFiles = new ObservableCollection<FileModel>(excludedFiles);
        }

        public string FolderName { get; }

        public ObservableCollection<FileModel> IncludedFiles { get; private set; }

        public ObservableCollection<FileModel> ExcludedFiles { get; private set; }

        public bool MergePdfs { get; set; } = true;

        public string MergedPdfName { get; set; }

        public bool IncludeTableOfContents { get; set; } = true;

        /// <summary>
        /// Only a file that is currently excluded is moved; adding a file that is already included,
        /// or is in neither list, does nothing.
        /// </summary>
        public void AddFileToPrint(FileModel file)
        {
            if (ExcludedFiles.Remove(file))
                IncludedFiles.Add(file);
        }

        public void RemoveFileFromPrint(FileModel file)
        {
            // A removed file goes to the front of the excluded list, so the most recently removed
            // file comes first.
            if (IncludedFiles.Remove(file))
                ExcludedFiles.Insert(0, file);
        }
    }
}
