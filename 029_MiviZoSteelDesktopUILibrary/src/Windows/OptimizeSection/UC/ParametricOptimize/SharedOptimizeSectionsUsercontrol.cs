/*
 * Base class for WPF controls that collect section parameters as text lists and turn them into
 * candidate sections for optimisation. A derived control implements SetProperties,
 * GetCurrentValuesList and GetBaseDefaultValues. This class turns SI value lists into display
 * text, validates edits, and reads and writes a JSON settings file for each control type. On
 * Initialized it fills the inputs from the remembered OldValues, the saved file or the base
 * defaults, in that order. Each valid edit raises PropertyChangedEvent, whose handler reports the
 * new combination count through InputChangedEvent and stores the current values as OldValues.
 */
using Exceptionless;
using Newtonsoft.Json;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using ZenraTor.WPF.Library.UserControls;
using GarveZa.Library;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    public abstract class SharedOptimizeSectionsUsercontrol : UserControl, INotifyPropertyChanged
    {
        protected UnitService _unitService;

        /// <summary>
        /// Last values the user entered, in SI units, with one inner list per parameter;
        /// SetDefaultValuesOnStartOp gives it priority over saved settings.
        /// </summary>
        protected abstract List<List<double>>? OldValues { get; set; }

        internal abstract void SetProperties(List<List<double>> inputValues);
        internal abstract bool GetCurrentValuesList(out List<List<double>> values);
        internal abstract List<List<double>> GetBaseDefaultValues();

        protected static bool GetOptions(string valueOptions, out List<double> output) => valueOptions.GetOptions(out output);
        protected static IEnumerable<T[]> GetCombinations<T>(IReadOnlyList<IReadOnlyList<T>> input) => input.GetCombinations();

        #region EVENTS

        /// <summary>
        /// <see cref="EventHandler"/> from <see cref="TextBoxWithUnit.ValueTextChanged"/>
        /// </summary>
        public event EventHandler<EventArgs>? PropertyChangedEvent;

        public event PropertyChangedEventHandler? PropertyChanged;

        public event EventHandler<CountEventArgs>? InputChangedEvent;
        #endregion

        public SharedOptimizeSectionsUsercontrol(UnitService unitService)
        {
            _unitService = unitService;
            // The handler removes itself when it runs, so start values are applied once per
            // instance, at the Initialized event rather than in this constructor.
            Initialized += SharedOptimizeSectionsUsercontrol_Initialized;
        }

        #region INPUT PARAMETERS AS STRING

        /// <summary>
        /// Builds the text shown in an input box from SI values. Duplicates are dropped and the
        /// rest sorted ascending, each value is formatted by the geometry converter and joined with
        /// "; ", the trailing "; " is cut off and every comma is deleted. For example the list
        /// 0.008, 0.005, 0.008 yields two entries, with the 0.005 one first.
        /// </summary>
        internal string GetDefaultInput(List<double> defaultValues)
        {
            if (_unitService == null)
            {
                throw new Exception("Missing UnitService");
            }

            string list = string.Empty;
            foreach (double e in defaultValues.Distinct().Order())
            {
                list += $"{_unitService.GeometryConverter.GetDisplayString(e)}; ";
            }
            list = list.Remove(list.Length - 2);
            list = list.Replace(",", null);
            return list;
        }

        /// <summary>
        /// Same steps as GetDefaultInput, but the values are formatted through the slope converter,
        /// for the slope parameter.
        /// </summary>
        internal string GetDefaultSlopeInput(List<double> defaultValues)
        {
            if (_unitService == null)
            {
                throw new Exception("Missing UnitService");
            }

            string list = string.Empty;
            foreach (double e in defaultValues.Distinct().Order())
            {
                list += $"{_unitService.SlopeConverter.GetDisplayString(e)}; ";
            }
            list = list.Remove(list.Length - 2);
            list = list.Replace(",", null);
            return list;
        }
        #endregion

        #region EVENTHANDLER
        /// <summary>
        /// An edit is accepted only if ValidateText passes, and then PropertyChangedEvent is
        /// raised; otherwise the previous text is restored. The handler is detached while
        /// restoring, so the assignment does not re-enter this method and validate the old text
        /// again.
        /// </summary>
        internal void TextBoxWithUnit_ValueTextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is TextBoxWithUnit textBox)
            {
                if (ValidateText(textBox.ValueText))
                {
                    PropertyChangedEvent?.Invoke(this, new EventArgs());
                }
                else
                {
                    textBox.ValueTextChanged -= TextBoxWithUnit_ValueTextChanged;
                    textBox.ValueText = (string)e.OldValue;
                    textBox.ValueTextChanged += TextBoxWithUnit_ValueTextChanged;
                }
            }
        }

        internal void InvokePropertyChangedEvent()
        {
            PropertyChangedEvent?.Invoke(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// Converts each displayed value to SI with the given converter, keeping order and
        /// duplicates.
        /// </summary>
        internal List<double> GetInputAsSIDoubles<Unit>(List<double> defaultValues, IUnitConverter<Unit> unitConverter) where Unit : Enum
        {
            List<double> doubleList = new();
            foreach (double g in defaultValues)
            {
                doubleList.Add(unitConverter.GetSIValue(g));
            }
            return doubleList;
        }

        #region SETTINGS

        /// <summary>
        /// Creates the MiviZo folder under local application data if it is absent, even when called
        /// only to check whether a file exists. The file name uses the runtime type, so each
        /// derived control keeps its own file.
        /// </summary>
        internal string GetSettingsFilePath()
        {
            string basePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string miviZoPath = $@"{basePath}\MiviZo";
            if (!Directory.Exists(miviZoPath))
            {
                Directory.CreateDirectory(miviZoPath);
            }
            string fileName = @$"{miviZoPath}\Settings_{GetType().Name}.json";
            return fileName;
        }

        /// <summary>
        /// Writes the lists as indented JSON and overwrites any earlier file. Failures are sent to
        /// Exceptionless and go no further, so the caller gets no signal.
        /// </summary>
        internal void SaveDefaultSettings(IEnumerable<IEnumerable<double>> settings)
        {
            try
            {
                string steelSectionFolder = GetSettingsFilePath();

                string jsonContent = JsonConvert.SerializeObject(settings, Formatting.Indented);

                File.WriteAllText(steelSectionFolder, jsonContent);
            }
            catch (Exception ex)
            {
                ex.ToExceptionless().Submit();
            }
        }

        internal bool AnySavedDefaultSettings()
        {
            string fileName = GetSettingsFilePath();
            return File.Exists(fileName);
        }

        /// <summary>
        /// With no file it returns the base defaults. Unreadable or malformed JSON gives null, and
        /// so does a file that holds JSON null.
        /// </summary>
        internal List<List<double>>? LoadDefaultSettings()
        {
            try
            {
                string fileName = GetSettingsFilePath();
                if (!File.Exists(fileName))
                {
                    return GetBaseDefaultValues();
                }

                string jsonContent = File.ReadAllText(fileName);
                List<List<double>>? deserializedSettings = JsonConvert.DeserializeObject<List<List<double>>>(jsonContent);
                return deserializedSettings;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal void RemoveDefaultSettings()
        {
            string fileName = GetSettingsFilePath();

            if (!File.Exists(fileName))
            {
                return;
            }
            File.Delete(fileName);
        }

        /// <summary>
        /// A null result leaves the inputs unchanged.
        /// </summary>
        internal void LoadSettings()
        {
            List<List<double>>? values = LoadDefaultSettings();
            if (values != null)
            {
                SetProperties(values);
            }
        }

        /// <summary>
        /// Stores the current inputs as SI values; if any input fails to parse, nothing is written
        /// and a message box is shown.
        /// </summary>
        internal void SaveSettings()
        {
            if (GetCurrentValuesList(out List<List<double>> values))
            {
                SaveDefaultSettings(values);
            }
            else
            {
                MessageBox.Show("Error something went wrong.");
            }
        }

        internal virtual void SetDefaultValuesOnStartOp()
        {
            // The remembered OldValues come first, then the settings file, which itself falls back
            // to the base defaults when absent, then the base defaults if loading returned null.
            List<List<double>>? values = OldValues ?? LoadDefaultSettings() ?? GetBaseDefaultValues();
            SetProperties(values);
        }

        internal void UpdateOldValues()
        {
            // The parse result is ignored, so OldValues takes whatever list the implementation
            // returns; in the controls shown that is an empty list when parsing fails.
            GetCurrentValuesList(out List<List<double>> values);
            OldValues = values;
        }
        #endregion

        #region TextBox Validation

        /// <summary>
        /// Blank text is rejected before parsing; otherwise the text is valid exactly when
        /// GetOptions can parse it.
        /// </summary>
        internal static bool ValidateText(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            return input.GetOptions(out List<double> list);
        }
        #endregion

        // Create the OnPropertyChanged method to raise the event
        // The calling member's name will be used as the parameter.
        internal void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void _PropertyChangedEvent(object sender, EventArgs e)
        {
            // The cast needs the concrete control to implement IOptimizeSections, as both controls
            // here do; otherwise it throws InvalidCastException. The count is taken before
            // OldValues is refreshed.
            InputChangedEvent?.Invoke(this, new CountEventArgs(((IOptimizeSections)this).GetAllSectionCombinationsCount()));
            UpdateOldValues();
        }

        private void SharedOptimizeSectionsUsercontrol_Initialized(object? sender, EventArgs e)
        {
            Initialized -= SharedOptimizeSectionsUsercontrol_Initialized;
            SetDefaultValuesOnStartOp();
        }
    }
}
