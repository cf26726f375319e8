/*
 * Holds the application's current model and its latest calculation result, and recalculates
 * whenever the model changes. Each change records an undo state, clears the result and error,
 * raises PropertiesChangedEvent and starts a calculation that cancels the one still running, so
 * only the newest run can set Result. New, load and save manage the file lock and the recent-file
 * list; undo and redo go through UndoRedoService, which calls back through the IUndoRedoable
 * methods. PrintPDF_API runs a calculation and builds a PDF report from it. The singleton reads
 * the tracking service once, when it is created, so tracking works only if
 * DaldaVoTrackingService.BuildInstance ran before that.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Services.UndoRedo;
using DaldaVo.Documentation.Library.Documentation;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Services;
using DaldaVo.Solver;

namespace DaldaVo.DesktopUI.Services
{
    internal class StateService : IUndoRedoable<DaldaVoModel>, IDisposable
    {
        private static readonly StateService _instance = new StateService();

        private readonly UndoRedoService<StateService, DaldaVoModel> _undoRedoService;

        private readonly LicenseService _licenseService = LicenseService.GetInstance();

        private readonly FileLockService _fileLockService = FileLockService.GetInstance();

        private readonly RecentFileService _recentFileService = RecentFileService.GetInstance();

        /// <summary>
        /// Captured at construction, so it stays null if no tracking service had been built yet,
        /// and later rebuilds are not seen.
        /// </summary>
        private readonly DaldaVoTrackingService? _trackingService = DaldaVoTrackingService.GetInstance();

        private DaldaVoModel? _model;

        private DaldaVoResult? _result;

        /// <summary>
        /// Set while undo or redo restores a model, so that restoring is not recorded again as a
        /// new undo state.
        /// </summary>
        private bool _disableUndoRedo = false;

        private readonly CalculationService _calculationService = CalculationService.GetInsance();

        /// <summary>
        /// Belongs to the newest calculation; each new calculation cancels, disposes and replaces
        /// it.
        /// </summary>
        private CancellationTokenSource? _cancellationTokenSource;

        private StateService()
        {
            // Must exist before NewModel, because assigning Model runs the change handler, which
            // uses the undo service.
            _undoRedoService = new UndoRedoService<StateService, DaldaVoModel>(this);
            // Assigning the first model already starts a calculation.
            NewModel();
            _licenseService.LicenseChangedEvent += LicenseService_LicenseChangedEvent;
        }

        internal static StateService GetInstance()
        {
            return _instance;
        }

        internal event EventHandler<EventArgs>? CalculatingStartedEvent;

        internal event EventHandler<EventArgs>? CalculatingEndedEvent;

        internal event EventHandler<EventArgs>? PropertiesChangedEvent;

        internal event EventHandler<EventArgs>? ModelCalculatedEvent;

        internal event EventHandler<EventArgs>? NewModelEvent;

        internal DaldaVoModel Model
        {
            get
            {
                if (_model == null) throw new Exception("Model is not set.");
                return _model;
            }
            set
            {
                // Only reference equality is checked, so assigning the same instance again raises
                // no events and does not recalculate.
                if (value == _model) return;
                if (value == null) throw new ArgumentNullException(nameof(Model));

                // The handler is detached from the old model so that its later changes no longer
                // trigger calculations.
                if (_model != null) Model.PropertiesChangedEvent -= Model_PropertiesChangedEvent;

                _model = value;
                Model.PropertiesChangedEvent += Model_PropertiesChangedEvent;
                NewModelEvent?.Invoke(this, EventArgs.Empty);
                // A new model is treated as a change: an undo state is recorded (unless
                // restoring), the result is cleared and a calculation starts.
                Model_PropertiesChangedEvent(this, EventArgs.Empty);
            }
        }

        internal string? SavedFilePath { get; private set; }

        internal DaldaVoResult? Result
        {
            get
            {
                return _result;
            }
            set
            {
                // ModelCalculatedEvent fires only when the reference changes, so setting null over
                // null raises nothing.
                if (value == Result) return;
                _result = value;
                ModelCalculatedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        internal string? ErrorMessage { get; private set; }

        /// <summary>
        /// The user's stored choices, such as whether the data policy was declined.
        /// </summary>
        internal Properties.Settings RegistryInstance => Properties.Settings.Default;

        public void Dispose()
        {
            // Disposing only cancels the running calculation; the singleton's subscriptions stay
            // in place.
            _cancellationTokenSource?.Cancel();
        }

        private async void Model_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            ErrorMessage = null;
            // The undo state is recorded before the result is cleared and before the new
            // calculation starts.
            if (!_disableUndoRedo)
                _undoRedoService.SetStateForUndoRedo();
            Result = null;
            PropertiesChangedEvent?.Invoke(sender, e);

            await CalculateAsync();
        }

        private async void LicenseService_LicenseChangedEvent(object? sender, EventArgs e)
        {
            // The recalculation runs on the UI dispatcher, and the task it returns is awaited.
            await Application.Current.Dispatcher.Invoke(async () =>
            {
                ErrorMessage = null;
                await CalculateAsync();
            });
        }

        internal void NewModel()
        {
            // The previous file is released before the model is replaced.
            _fileLockService.UnlockFile();
            Model = new DaldaVoModel(DesignCode.DefaultDesignCode)
            {
                DocumentationSettings = DocumentationSettingsService.GetDefaultDocumentationSettings()
            };
            SavedFilePath = null;
            // Clearing after the assignment drops the undo state that the assignment recorded, so
            // a fresh model counts as saved.
            _undoRedoService.ClearStack();
        }

        internal void LoadModelFromFile(string path)
        {
            _fileLockService.UnlockFile();
            // If loading throws, the old file is already unlocked while the model and
            // SavedFilePath stay unchanged.
            Model = DataAccessService.LoadModelFromFile(path);
            SavedFilePath = path;
            _undoRedoService.ClearStack();
            _fileLockService.LockFile(path);
            _recentFileService.AddFile(path);
        }

        internal void SaveModelToFile(string? path = null)
        {
            // The lock is released first so that the current file can be overwritten.
            _fileLockService.UnlockFile();
            // A null or empty path falls back to SavedFilePath; a model that was never saved
            // throws instead.
            if (string.IsNullOrEmpty(path))
            {
                if (SavedFilePath != null)
                {
                    path = SavedFilePath;
                }
                else
                {
                    throw new Exception("No saved path provided");
                }
            }

            try
            {
                DataAccessService.SaveModelToFile(Model, path);
            }
            catch (Exception)
            {
                // On failure the previously saved file is locked again and the exception is
                // rethrown, leaving SavedFilePath unchanged.
                _fileLockService.LockFile(SavedFilePath);
                throw;
            }
            SavedFilePath = path;
            // Clearing the undo stack is what makes IsSaved report true after a save.
            _undoRedoService.ClearStack();
            _fileLockService.LockFile(path);
            _recentFileService.AddFile(path);
        }

        /// <summary>
        /// Writes the given model without touching SavedFilePath, the lock, the undo stack or the
        /// recent files.
        /// </summary>
        internal void SaveLoadCombinationsTemplate(DaldaVoModel model, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new Exception("No saved path provided");
            }

            DataAccessService.SaveModelToFile(model, path);
        }

        internal bool IsSaved()
        {
            // Saved status depends only on whether an undo is possible, and new, load and save all
            // clear the stack.
            if (_undoRedoService.IsUndoPossible())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        internal void Undo()
        {
            _undoRedoService.Undo();
        }

        internal void Redo()
        {
            _undoRedoService.Redo();
        }

        DaldaVoModel? IUndoRedoable<DaldaVoModel>.GetUndoRedoModel()
        {
            return Model;
        }

        void IUndoRedoable<DaldaVoModel>.SetUndoRedoModel(DaldaVoModel model)
        {
            // The flag stops the assignment from recording a new undo state; the restored model is
            // still recalculated.
            _disableUndoRedo = true;
            Model = model;
            _disableUndoRedo = false;
        }

        internal string GetFileName()
        {
            if (SavedFilePath is null)
            {
                // A model that has never been saved or loaded gets this fixed title.
                return "New DaldaVo model";
            }
            return Path.GetFileNameWithoutExtension(SavedFilePath);
        }

        internal async Task CalculateAsync()
        {
            if (Model == null) return;

            // This is called on every calculation, but the tracking service sends the event only
            // once.
            _trackingService?.TrackFirstCalculationMade();

            try
            {
                _cancellationTokenSource?.CancelAsync();
            }
            catch (ObjectDisposedException)
            {
                // Ignore if the cancellation token source is already disposed
            }
            _cancellationTokenSource?.Dispose();
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            // A local copy is kept so the checks below use this run's token even after a newer
            // call replaces the field.
            _cancellationTokenSource = cancellationTokenSource;
            CalculatingStartedEvent?.Invoke(this, EventArgs.Empty);

            try
            {
                DaldaVoResult result = await _calculationService.CalculateAsync(Model, cancellationTokenSource.Token);

                // A result from a run that was superseded is thrown away, so an older calculation
                // cannot overwrite a newer one.
                if (!cancellationTokenSource.IsCancellationRequested)
                    Result = result;
            }
            catch (OperationCanceledException) when (cancellationTokenSource.IsCancellationRequested)
            {
                // A calculation superseded by a newer one leaves no error message.
            }
            catch (Exception ex)
            {
                // The result stays null, as the change handler cleared it, and the message
                // describes the failure.
                ErrorMessage = ex.Message;
            }
            finally
            {
                // Raised on every outcome, including cancellation and errors, so listeners can
                // always end their busy state.
                CalculatingEndedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns true when the report is written; on any failure it shows a message box and
        /// returns false instead of throwing.
        /// </summary>
        internal async Task<bool> PrintPDF_API(string fileName, PDFDocumentationService _documentationService)
        {
            if (Model == null)
            {
                throw new InvalidOperationException("Model is not initialized.");
            }

            _trackingService?.TrackFirstCalculationMade();

            try
            {
                _cancellationTokenSource?.CancelAsync();
            }
            catch (ObjectDisposedException) { }

            _cancellationTokenSource?.Dispose();
            // The same cancel-and-replace step as CalculateAsync, so a model change during
            // printing cancels this run.
            _cancellationTokenSource = new CancellationTokenSource();

            CalculatingStartedEvent?.Invoke(this, EventArgs.Empty);

            // Steps in order: choose the input file, calculate, derive the context path from
            // fileName (e.g. "C:\Reports\Col1.pdf" gives "C:\Reports\Col1"), generate the
            // documentation model, write the PDF, then track.
            try
            {
                string CurrentModel_InputPath;

                // When the target equals the saved path, the saved file itself is the input;
                // otherwise the model is written to a new temporary .pccx file with a random Guid
                // name.
                if (SavedFilePath != null
                    && SavedFilePath.Replace("\\", "\\") == fileName)
                {
                    // Use existing saved file
                    CurrentModel_InputPath = SavedFilePath;
                    // Unlocked so that the documentation generator can read it; the finally block
                    // locks it again.
                    _fileLockService.UnlockFile();
                }
                else
                {
                    // Create temp file
                    string tempPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.pccx");
                    DataAccessService.SaveModelToFile(Model, tempPath);
                    CurrentModel_InputPath = tempPath;
                }

                // Calculate result
                DaldaVoResult result = await _calculationService.CalculateAsync(
                    Model,
                    _cancellationTokenSource.Token
                );

                // PDF context
                string pdfContext = Path.Combine(
                    Path.GetDirectoryName(fileName)!,
                    Path.GetFileNameWithoutExtension(fileName)
                );

                // Generate documentation model
                Documentation.Library.Documentation.Models.DocumentationInput generatedDocumentationInput =
                    await DaldaVo.Documentation.Library.Documentation.DocumentationGenerator.GenerateDocumentationModelAsync(
                        CurrentModel_InputPath, result, _cancellationTokenSource.Token, pdfContext);

                // Generate PDF
                await _documentationService.CreatePDFDocumentation(
                    generatedDocumentationInput,
                    fileName,
                    false,
                    false,
                    false
                );

                // Track success
                await (_trackingService?.TrackPDFCreated(Model) ?? Task.CompletedTask);
                return true;
            }
            catch (Exception ex)
            {
                // Any failing step, including the calculation, ends up here.
                MessageBox.Show(
                    $"Error while making PDF report.\n\n{ex.Message}\n\n" +
                    "Please send Documentation Folder and PDF Loadlist Template to support@vendor.example."
                );
                return false;
            }
            finally
            {
                // The saved file is locked again whatever the outcome; with no saved file, null is
                // passed.
                _fileLockService.LockFile(SavedFilePath);
                CalculatingEndedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

    }
}
