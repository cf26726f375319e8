/*
 * Keeps a most-recent-first list of at most ten file paths and stores it in application settings
 * as one semicolon-joined string. The constructor loads the saved list, keeping only distinct
 * paths that still exist on disk. AddFile moves a path to the front, trims the list and saves it
 * straight away. RecentFileModel wraps one path with a day/month last-access stamp and a display
 * name shortened to fit 50 characters.
 */
using DaldaVo.DesktopUI.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace DaldaVo.DesktopUI.Services
{
    internal class RecentFileService
    {
        /// <summary>
        /// The shared instance loads the settings once, when it is created.
        /// </summary>
        private static readonly RecentFileService _instance = new RecentFileService();

        /// <summary>
        /// Being an ObservableCollection, every insert and removal raises a change notification, so
        /// bound views follow the list.
        /// </summary>
        public ObservableCollection<RecentFileModel> RecentFiles { get; } = new ObservableCollection<RecentFileModel>();

        private const int _maxFiles = 10;

        public RecentFileService()
        {
            LoadRecentFiles();
        }

        internal static RecentFileService GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Example: with [A, B], adding B gives [B, A]; adding an eleventh distinct path drops the
        /// entry at the end.
        /// </summary>
        public void AddFile(string filePath)
        {
            var existing = RecentFiles.FirstOrDefault(x => x.FilePath == filePath);
            if (existing != null)
                RecentFiles.Remove(existing);

            RecentFiles.Insert(0, new RecentFileModel(filePath));

            while (RecentFiles.Count > _maxFiles)
                RecentFiles.RemoveAt(RecentFiles.Count - 1);

            // Save to Properties.Settings
            SaveRecentFiles();
        }

        private void SaveRecentFiles()
        {
            // LoadRecentFiles splits on the same ';' separator, so the two methods must agree on
            // it.
            Settings.Default.RecentFiles = string.Join(";", RecentFiles.Select(x => x.FilePath));
            Settings.Default.Save();
        }

        private void LoadRecentFiles()
        {
            RecentFiles.Clear();

            // A null setting yields an empty array, and empty segments such as those in ";;" are
            // dropped.
            var files = Settings.Default.RecentFiles?
                            .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries) ??
                        Array.Empty<string>();

            // Duplicates and paths missing on disk are skipped; the trimmed list is only written
            // back on the next AddFile.
            foreach (var file in files.Distinct())
            {
                if (File.Exists(file))
                {
                    RecentFiles.Add(new RecentFileModel(file));
                }
            }
        }
    }

    public class RecentFileModel
    {
        public RecentFileModel(string filePath)
        {
            FilePath = filePath;
            // The last access time is read once, when the model is built, and formatted as
            // day/month, for example "07/03".
            LastAccessed = File.GetLastAccessTime(FilePath).ToString("dd/MM");
        }

        public string FilePath { get; }

        public string DisplayName
        {
            get
            {
                // The full path is recomputed on every read of DisplayName.
                string path = Path.GetFullPath(FilePath);
                return CompactPath(path, 50); // limit to 50 chars
            }
        }

        public string LastAccessed { get; }

        private string CompactPath(string path, int maxLen)
        {
            // Paths of maxLen characters or fewer are returned unchanged.
            if (path.Length <= maxLen) return path;

            string root = Path.GetPathRoot(path); // "C:\"
            string fileName = Path.GetFileName(path); // PreCol_20.pccx
            string parentFolder = Path.GetFileName(Path.GetDirectoryName(path));

            // Example: a long path ending in "\Projects\Model.pccx" becomes
            // "C:\...\Projects\Model.pccx".
            string shortPath = $"{root}...\\{parentFolder}\\{fileName}";
            // If even that is too long, the parent folder is dropped as well; a very long file
            // name can still leave the result above maxLen.
            if (shortPath.Length > maxLen)
                return root + "...\\" + fileName; // fallback

            return shortPath;
        }
    }

}
