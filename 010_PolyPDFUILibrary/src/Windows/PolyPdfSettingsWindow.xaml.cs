/*
 * Lets the user set the executable paths for five external programs, shows beside each whether the
 * file exists and meets a minimum version, and saves the paths. The constructor loads the stored
 * settings into _settings, copies each path into its text box and then checks every row. After
 * that, each edit to a path box is written back into _settings and only that row is checked again.
 * The browse buttons just replace a box's text, and saving writes the whole _settings object,
 * which has been kept up to date by the edits.
 */
using Microsoft.Win32;
using PolyPDF.Library.Models;
using PolyPDF.Library.Services;
using System.Windows;
using System.Windows.Media;

namespace PolyPDF.UI.Library.Windows
{
    /// <summary>
    /// Interaction logic for PolyPdfSettingsWindow.xaml
    /// </summary>
    public partial class PolyPdfSettingsWindow : Window
    {
        private const bool IsPolyFrameEnabled = true;
        private const bool IsCyveVikShearWallEnabled = true;

        /// <summary>
        /// Becomes true only after a save succeeds and never goes back to false, so the code that
        /// opened the window can read it after closing to see whether anything was saved.
        /// </summary>
        public bool SettingsSaved { get; private set; } = false;
        /// <summary>
        /// The settings being edited, loaded once in the constructor and changed field by field as
        /// the path boxes change.
        /// </summary>
        private PolyPdfSettings _settings;

        public PolyPdfSettingsWindow()
        {
            InitializeComponent();
            // Makes bindings in the markup resolve against this window's own properties.
            DataContext = this;

            PolyFramePanel.Visibility = Visibility.Visible;
            CyveVikSWPanel.Visibility = Visibility.Visible;

            // The settings must be loaded before PopulateFields runs, because that method reads
            // every path from _settings.
            _settings = SettingService.Load();

            PopulateFields();
            // Reads the paths back from the text boxes instead of _settings, so the status shown
            // matches what the user sees in each box.
            RefreshVersionStatus();
        }

        private void PopulateFields()
        {
            PolyBeamPathTextBox.Text = _settings.PolyBeamPath;
            DaldaVoPathTextBox.Text = _settings.DaldaVoPath;
            PolyFramePathTextBox.Text = _settings.PolyFramePath;
            CyveVikPathTextBox.Text = _settings.CyveVikPath;
            CyveVikSWPathTextBox.Text = _settings.CyveVikSWPath;
        }
        /// <summary>
        /// Runs the same check for all five rows, pairing each path box with its status text, its
        /// border and that program's minimum version from ProgramVersionService.
        /// </summary>
        private void RefreshVersionStatus()
        {
            SetVersionStatus(
                PolyBeamVersionText,
                PolyBeamVersionBorder,
                PolyBeamPathTextBox.Text,
                ProgramVersionService.MinPolyBeamVersion);

            SetVersionStatus(
                DaldaVoVersionText,
                DaldaVoVersionBorder,
                DaldaVoPathTextBox.Text,
                ProgramVersionService.MinDaldaVoVersion);

            SetVersionStatus(
                PolyFrameVersionText,
                PolyFrameVersionBorder,
                PolyFramePathTextBox.Text,
                ProgramVersionService.MinPolyFrameVersion);

            SetVersionStatus(
                CyveVikVersionText,
                CyveVikVersionBorder,
                CyveVikPathTextBox.Text,
                ProgramVersionService.MinCyveVikVersion);

            SetVersionStatus(
                CyveVikSWVersionText,
                CyveVikSWVersionBorder,
                CyveVikSWPathTextBox.Text,
                ProgramVersionService.MinCyveVikSWVersion);
        }

        /// <summary>
        /// Sets a row to one of three results, tested in this order: the file is missing, the file
        /// exists but its version can't be read, or the version is compared with the minimum.
        /// File.Exists returns false for a null or empty path, so a blank box shows the not-found
        /// state. For example, with a minimum of 2.1 and a file version of 2.0.5, the minor part 0
        /// is less than 1, so the row reads "v2.0.5 - update required" in red on a pink background.
        /// </summary>
        private void SetVersionStatus(
            System.Windows.Controls.TextBlock textBlock,
            System.Windows.Controls.Border border,
            string executablePath,
            System.Version minimumVersion)
        {
            if (!System.IO.File.Exists(executablePath))
            {
                textBlock.Text = "Not found on this path";
                textBlock.Foreground = Brushes.DarkOrange;
                border.Background = new SolidColorBrush(Color.FromRgb(255, 243, 224));
                return;
            }

            var currentVersion = ProgramVersionService.GetVersionFromExecutablePath(executablePath);

            if (currentVersion == null)
            {
                textBlock.Text = "Version could not be read";
                textBlock.Foreground = Brushes.DarkOrange;
                border.Background = new SolidColorBrush(Color.FromRgb(255, 243, 224));
                return;
            }

            // System.Version compares major, minor, build and revision in that order, so 3.0
            // counts as at least 2.9.
            if (currentVersion >= minimumVersion)
            {
                textBlock.Text = $"v{currentVersion}";
                textBlock.Foreground = new SolidColorBrush(Color.FromRgb(27, 94, 32));
                border.Background = new SolidColorBrush(Color.FromRgb(232, 245, 233));
            }
            else if (currentVersion < minimumVersion)
            {
                textBlock.Text = $"v{currentVersion} - update required";
                textBlock.Foreground = new SolidColorBrush(Color.FromRgb(183, 28, 28));
                border.Background = new SolidColorBrush(Color.FromRgb(255, 235, 238));
            }
        }

        /// <summary>
        /// One handler serves all five path boxes and tells them apart by sender. It copies the new
        /// text into the matching settings field before checking that row again, so a later save
        /// stores exactly what was typed.
        /// </summary>
        private void PathTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (sender == PolyBeamPathTextBox)
            {
                _settings.PolyBeamPath = PolyBeamPathTextBox.Text;

                SetVersionStatus(
                    PolyBeamVersionText,
                    PolyBeamVersionBorder,
                    _settings.PolyBeamPath,
                    ProgramVersionService.MinPolyBeamVersion);
            }
            else if (sender == DaldaVoPathTextBox)
            {
                _settings.DaldaVoPath = DaldaVoPathTextBox.Text;

                SetVersionStatus(
                    DaldaVoVersionText,
                    DaldaVoVersionBorder,
                    _settings.DaldaVoPath,
                    ProgramVersionService.MinDaldaVoVersion);
            }
            else if (sender == PolyFramePathTextBox)
            {
                _settings.PolyFramePath = PolyFramePathTextBox.Text;

                SetVersionStatus(
                    PolyFrameVersionText,
                    PolyFrameVersionBorder,
                    _settings.PolyFramePath,
                    ProgramVersionService.MinPolyFrameVersion);
            }
            else if (sender == CyveVikPathTextBox)
            {
                _settings.CyveVikPath = CyveVikPathTextBox.Text;

                SetVersionStatus(
                    CyveVikVersionText,
                    CyveVikVersionBorder,
                    _settings.CyveVikPath,
                    ProgramVersionService.MinCyveVikVersion);
            }
            else if (sender == CyveVikSWPathTextBox)
            {
                _settings.CyveVikSWPath = CyveVikSWPathTextBox.Text;

                SetVersionStatus(
                    CyveVikSWVersionText,
                    CyveVikSWVersionBorder,
                    _settings.CyveVikSWPath,
                    ProgramVersionService.MinCyveVikSWVersion);
            }
        }

        private void BrowsePolyBeam_Click(object sender, RoutedEventArgs e)
        {
            // Starts the dialog in the folder of the path already stored. Setting the box's text,
            // rather than _settings, lets the text-change handler store the path and refresh the
            // status. A cancelled dialog returns null, which leaves the box unchanged.
            var path = BrowseForExecutable(_settings.PolyBeamPath);
            if (path != null)
                PolyBeamPathTextBox.Text = path;
        }

        private void BrowseDaldaVo_Click(object sender, RoutedEventArgs e)
        {
            var path = BrowseForExecutable(_settings.DaldaVoPath);
            if (path != null)
                DaldaVoPathTextBox.Text = path;
        }

        private void BrowsePolyFrame_Click(object sender, RoutedEventArgs e)
        {
            var path = BrowseForExecutable(_settings.PolyFramePath);
            if (path != null)
                PolyFramePathTextBox.Text = path;
        }

        private void BrowseCyveVik_Click(object sender, RoutedEventArgs e)
        {
            var path = BrowseForExecutable(_settings.CyveVikPath);
            if (path != null)
                CyveVikPathTextBox.Text = path;
        }

        private void BrowseCyveVikSW_Click(object sender, RoutedEventArgs e)
        {
            var path = BrowseForExecutable(_settings.CyveVikSWPath);
            if (path != null)
                CyveVikSWPathTextBox.Text = path;
        }

        /// <summary>
        /// Returns the chosen .exe path, or null if the user cancels. ShowDialog returns a nullable
        /// bool, so comparing it with true treats both false and null as a cancel. When no
        /// directory can be taken from the current path, the dialog opens in Program Files (x86).
        /// </summary>
        private string BrowseForExecutable(string currentPath)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Executable files (*.exe)|*.exe",
                InitialDirectory = System.IO.Path.GetDirectoryName(currentPath) ?? @"C:\Program Files (x86)"
            };

            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        private void SaveAsDefault_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // SettingsSaved is set only after this call returns, so a failed save leaves the
                // flag as it was and the window stays open after the error message.
                SettingService.Save(_settings);

                SettingsSaved = true;

                MessageBox.Show("Settings saved successfully.", "Settings Saved", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (System.Exception)
            {
                MessageBox.Show("Failed to save settings.", "Save Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
