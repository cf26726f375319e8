/*
 * Code-behind for a window that lets the user pick a folder, review which files will be turned
 * into PDFs, move files between the included and excluded grids, and start the conversion. The
 * window is its own data context and holds one PrintViewModel. Each time a folder is loaded or
 * settings are saved, the folder is reloaded and the user's merge options are carried into the new
 * model. After a reload the grids, the version warning and the create button state are refreshed.
 * Creating PDFs raises UnlockFileRequested, checks the non-PDF inputs for locks, runs
 * PolyPdfService and raises LockFileRequested. It then reports failures, opens the result and
 * closes the window.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using PolyPDF.Library.Enums;
using PolyPDF.Library.Models;
using PolyPDF.Library.Services;
using PolyPDF.UI.Library.ViewModels;
using System.Windows.Controls.Primitives;
using PolyPDF.UI.Library.Extensions;
using ZenraTor.WPF.Library.UserControls.DataGrid;
using Microsoft.Win32;

namespace PolyPDF.UI.Library.Windows;

public partial class PolyPDFWindow : Window, INotifyPropertyChanged
{
    private PrintViewModel? _viewModel;
    /// <summary>
    /// This property is static, so one folder path is shared by every instance of the window; each
    /// constructor either clears it or overwrites it.
    /// </summary>
    public static string GetFolderPath { get; set; } = "";

    /// <summary>
    /// This is a plain auto-property, so each change is announced by hand through OnPropertyChanged
    /// after it is set.
    /// </summary>
    public Visibility SettingsVisibility { get; set; } = Visibility.Hidden;

    public PolyPDFWindow()
    {
        InitializeComponent();
        DataContext = this;
        // Clears any path left in the shared static by an earlier window, so the display starts
        // empty.
        if (GetFolderPath is not null)
            GetFolderPath = string.Empty;

    }

    public PolyPDFWindow(string folderPath)
    {
        InitializeComponent();
        DataContext = this;

        GetFolderPath = folderPath;
        OnPropertyChanged(nameof(GetFolderPathDisplay));

        // The merge settings are pushed into the new model right after loading because the getters
        // still return the model's values or the defaults; when a folder is picked, the values are
        // read before the model is replaced.
        _viewModel = new PrintViewModel(folderPath);
        _viewModel.LoadFolder();
        if (_viewModel.PrintModel is not null)
        {
            _viewModel.PrintModel.MergedPdfName = MergedFileName;
            _viewModel.PrintModel.MergePdfs = IsMergeChecked;
            _viewModel.PrintModel.IncludeTableOfContents = IncludeTableOfContents;
        }

        ResetDataGrid();
        RefreshWarnings();
        OnPropertyChanged(nameof(IsCreateFileEnabled));

        SettingsVisibility = Visibility.Visible;
        OnPropertyChanged(nameof(SettingsVisibility));
    }

    /// <summary>
    /// Paths longer than 70 characters are shown as the root, an ellipsis, the parent folder and
    /// the file name.
    /// </summary>
    public string GetFolderPathDisplay => GetFolderPath.CompactPath(70);

    public bool IsMergeChecked
    {
        // While no model exists, the getters return defaults and the setters discard the value, so
        // a binding change made before a folder is loaded is lost.
        get => _viewModel?.PrintModel?.MergePdfs ?? true;
        set
        {
            if (_viewModel?.PrintModel is null) return;

            _viewModel.PrintModel.MergePdfs = value;
        }
    }

    public bool IncludeTableOfContents
    {
        get => _viewModel?.PrintModel?.IncludeTableOfContents ?? true;
        set
        {
            if (_viewModel?.PrintModel is null) return;

            _viewModel.PrintModel.IncludeTableOfContents = value;
        }
    }

    public string MergedFileName
    {
        get => _viewModel?.PrintModel?.MergedPdfName ?? "Calculations";
        set
        {
            if (_viewModel?.PrintModel is null) return;

            _viewModel.PrintModel.MergedPdfName = value;
        }
    }

    public bool IsCreateFileEnabled
    {
        get
        {
            if (_viewModel == null) return false;
            // With no model, the ?. comparison yields null rather than 0, so only an existing
            // model with zero included files disables the button.
            if (_viewModel.PrintModel?.IncludedFiles.Count == 0) return false;

            return true;
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// Unlock is raised before the lock check and the service run; Lock is raised on both the
    /// locked-file return and after conversion, so every unlock is followed by a lock.
    /// </summary>
    public event EventHandler? UnlockFileRequested;
    public event EventHandler? LockFileRequested;

    private void Button_OpenSettings(object sender, RoutedEventArgs e)
    {
        // This dialog is also opened by the warning icon built in ShowWarning.
        var settings = new PolyPdfSettingsWindow();
        settings.Owner = this;
        settings.ShowDialog();

        // Reloading re-runs the version checks against the saved settings. LoadFolder replaces
        // PrintModel, so the merge options are read first and written back through the setters
        // afterwards.
        if (settings.SettingsSaved && _viewModel?.PrintModel is not null)
        {
            var mergedName = MergedFileName;
            var mergePdfs = IsMergeChecked;
            var includeToc = IncludeTableOfContents;
            _viewModel.LoadFolder();
            MergedFileName = mergedName;
            IsMergeChecked = mergePdfs;
            IncludeTableOfContents = includeToc;
            ResetDataGrid();
            RefreshWarnings();
            OnPropertyChanged(nameof(IsCreateFileEnabled));
        }
    }

    private void Button_AddFolderName(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFolderDialog();
        if (dialog.ShowDialog() == true)
        {
            GetFolderPath = dialog.FolderName;
            GetFolderTextBox.Text = GetFolderPathDisplay;
            OnPropertyChanged(nameof(GetFolderPath));
            OnPropertyChanged(nameof(GetFolderPathDisplay));

            // These values are read from the old model, or are the defaults when none exists,
            // before the view model is replaced.
            var mergedName = MergedFileName;
            var mergePdfs = IsMergeChecked;
            var includeToc = IncludeTableOfContents;
            _viewModel = new PrintViewModel(GetFolderPath);
            _viewModel.LoadFolder();
            if (_viewModel.PrintModel is not null)
            {
                _viewModel.PrintModel.MergedPdfName = mergedName;
                _viewModel.PrintModel.MergePdfs = mergePdfs;
                _viewModel.PrintModel.IncludeTableOfContents = includeToc;
            }

            ResetDataGrid();
            RefreshWarnings();
            OnPropertyChanged(nameof(IsCreateFileEnabled));

            SettingsVisibility = Visibility.Visible;
            OnPropertyChanged(nameof(SettingsVisibility));
        }
    }

    private void Button_Delete(object sender, RoutedEventArgs e)
    {
        // The clicked row's FileModel is taken from the button's DataContext.
        if (sender is Button button && button.DataContext is FileModel file)
        {
            _viewModel?.PrintModel?.RemoveFileFromPrint(file);

            ResetDataGrid();
            OnPropertyChanged(nameof(IsCreateFileEnabled));
        }
    }

    private void Button_Add(object sender, RoutedEventArgs e)
    {
        if (sender is Button button && button.DataContext is FileModel file)
        {
            _viewModel?.PrintModel?.AddFileToPrint(file);

            ResetDataGrid();
            OnPropertyChanged(nameof(IsCreateFileEnabled));
        }
    }

    private void Button_CreatePDFFiles(object sender, RoutedEventArgs e)
    {
        if (_viewModel == null) return;
        if (_viewModel.PrintModel == null) return;

        OnPropertyChanged(nameof(MergedFileName));
        OnPropertyChanged(nameof(IsMergeChecked));
        OnPropertyChanged(nameof(IncludeTableOfContents));

        UnlockFileRequested?.Invoke(this, EventArgs.Empty);

        // Only non-PDF inputs are checked. A file also counts as locked if it has been deleted
        // since loading, because FileNotFoundException is an IOException.
        var files = _viewModel.PrintModel.IncludedFiles
            .Where(item => item.FileType != FileType.PdfFile)
            .Where(item => IsFileLocked(Path.Combine(_viewModel.PrintModel.FolderName, item.FileName)))
            .Select(item => item.DisplayName).ToList();

        // Conversion is skipped entirely when any input is locked, and the window stays open so
        // the user can close the files and retry.
        if (files.Any())
        {
            LockFileRequested?.Invoke(this, EventArgs.Empty);

            var fileList = string.Join(Environment.NewLine, files);
            MessageBox.Show(
                $"The following files could not be accessed and must be available before creating PDFs:{Environment.NewLine}{fileList}{Environment.NewLine}Please ensure the files exist and are not open in another program.",
                "Files Are Open",
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
            return;
        }

        var service = new PolyPdfService();
        var result = service.Execute(_viewModel.PrintModel);

        LockFileRequested?.Invoke(this, EventArgs.Empty);

        var failed = result.FailedFiles;
        var succeeded = result.SucceededFiles;

        // Failures are reported, but they do not stop the successful output from being opened.
        if (failed.Any())
        {
            var failedFiles = string.Join(Environment.NewLine, failed);
            MessageBox.Show(
                "The following files failed to convert to PDF: " + Environment.NewLine + failedFiles,
                "Conversion Failed",
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
        }

        if (succeeded.Any())
        {
            // With merging on, the merged PDF opens in the default viewer through shell execute;
            // otherwise Explorer opens the folder. Nothing opens when no file succeeded.
            if (_viewModel.PrintModel.MergePdfs)
            {
                if (result.ActualMergedPdfPath is not null)
                {
                    Process.Start(new ProcessStartInfo { FileName = result.ActualMergedPdfPath, UseShellExecute = true });
                }
            }
            else
            {
                Process.Start("explorer.exe", $"\"{_viewModel.PrintModel.FolderName}\"");
            }
        }
        // The window closes after any conversion attempt, including one where every file failed.
        Close();
    }

    private void ResetDataGrid()
    {
        if (_viewModel == null) return;

        // Setting ItemsSource to null first forces each grid to rebuild, even when the same list
        // instances are assigned again after an add or remove.
        DataGridIncludedFiles.ItemsSource = null;
        DataGridExcludedFiles.ItemsSource = null;

        DataGridIncludedFiles.ItemsSource = _viewModel?.PrintModel?.IncludedFiles;
        DataGridExcludedFiles.ItemsSource = _viewModel?.PrintModel?.ExcludedFiles;
    }

    private void RefreshWarnings()
    {
        if (_viewModel?.PrintModel is null)
        {
            WarningText.Visibility = Visibility.Hidden;
            return;
        }

        var settings = SettingService.Load();

        // Only the first program type with unsupported excluded files gets a warning, checked in
        // the order listed; the others stay hidden until it is resolved.
        if (HasExcludedFilesOfType(FileType.PolyBeamFile))
            ShowWarning("PolyBeam", settings.PolyBeamPath, ProgramVersionService.MinPolyBeamVersion);
        else if (HasExcludedFilesOfType(FileType.DaldaVoFile))
            ShowWarning("DaldaVo", settings.DaldaVoPath, ProgramVersionService.MinDaldaVoVersion);
        else if (HasExcludedFilesOfType(FileType.PolyFrameFile))
            ShowWarning("PolyFrame", settings.PolyFramePath, ProgramVersionService.MinPolyFrameVersion);
        else if (HasExcludedFilesOfType(FileType.CyveVikFile))
            ShowWarning("CyveVik", settings.CyveVikPath, ProgramVersionService.MinCyveVikVersion);
        else if (HasExcludedFilesOfType(FileType.CyveVikSWFile))
            ShowWarning("CyveVik ShearWall", settings.CyveVikSWPath, ProgramVersionService.MinCyveVikSWVersion);
        else
            WarningText.Visibility = Visibility.Hidden;
    }

    private bool IsFileLocked(string filePath)
    {
        try
        {
            // FileShare.None fails while any other handle is open on the file; the stream is
            // disposed at once. Only IOException and its subclasses map to locked, and other
            // exceptions propagate.
            using var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
            return false;
        }
        catch (IOException)
        {
            return true;
        }
    }

    private bool HasExcludedFilesOfType(FileType fileType)
    {
        // The null-forgiving operators rely on RefreshWarnings, the only caller, having already
        // checked the model. Only excluded files whose IsSupported is false count toward a
        // warning.
        return _viewModel!.PrintModel!.ExcludedFiles.Any(f => f.FileType == fileType && f.IsSupported == false);
    }

    private void ShowWarning(string programName, string executablePath, Version minimumVersion)
    {
        // A missing executable at the configured path gets the not-installed wording; an existing
        // executable means the version check failed.
        bool isNotInstalled = !File.Exists(executablePath);

        string text = isNotInstalled
            ? $"{programName} is not installed on the configured path. Open "
            : $"{programName} requires version {minimumVersion} or higher. Update {programName} or open ";

        string suffix = isNotInstalled
            ? " to update the path."
            : " to check the path.";

        var icon = new Image
        {
            Source = new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://application:,,,/PolyPDF.UI.Library;component/Resources/Logos/settings-gear-icon-warning.png")),
            Width = 11,
            Height = 11,
            VerticalAlignment = VerticalAlignment.Center,
            Cursor = Cursors.Hand
        };

        // Clicking the icon runs the same handler as the settings button, so saving there reloads
        // the folder and recomputes this warning.
        icon.MouseLeftButtonUp += Button_OpenSettings;

        // The inlines are cleared first so that a repeated refresh replaces the message instead of
        // appending to it.
        WarningText.Inlines.Clear();
        WarningText.Inlines.Add(new System.Windows.Documents.Run(text));
        WarningText.Inlines.Add(new System.Windows.Documents.InlineUIContainer(icon));
        WarningText.Inlines.Add(new System.Windows.Documents.Run(suffix));

        WarningText.Visibility = Visibility.Visible;
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        // CallerMemberName supplies the caller's name when none is given, but every call in this
        // window passes nameof explicitly.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void PolyPDFWindow_Closing(object sender, CancelEventArgs e)
    {
    }

}
