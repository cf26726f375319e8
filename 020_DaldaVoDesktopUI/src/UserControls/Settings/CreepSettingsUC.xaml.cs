/*
 * Lets the user edit the relative humidity design setting of a model, either by one of three
 * preset radio buttons (0.5, 0.8, 0.95) or by a custom text box. The value is held in a unit-aware
 * wrapper whose change event writes the SI value back into the model's DesignSettings. SetModel
 * must run before the value changes, because both the load step and the change handler throw while
 * no model is set. PropertyChanged for RelativeHumidity is raised to refresh bindings after
 * loading, on mode changes and when the expander opens.
 */
using GarveZa.Library;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DaldaVo.DesktopUI.Services;
using System.Windows;
using System;
using System.Windows.Controls;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.UserControls.Settings
{
    public partial class CreepSettingsUC : UserControl, INotifyPropertyChanged
    {
        private Library.Models.DaldaVoModel? _model;
        public ValueWithUnit<Number> RelativeHumidity { get; } = new UnitConverter<Number>()
        {
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = Number.Decimals
            }
        }.CreateValueWithUnit(0.55);
        
        public CreepSettingsUC()
        {
            InitializeComponent();

            // Replaces the initializer's value with one built by the shared utilization converter;
            // the handler is attached only afterwards, so this initial 0.55 is never pushed to a
            // model.
            RelativeHumidity = UnitService.UtilizationConverter.CreateValueWithUnit(0.55);

            RelativeHumidity.PropertiesChangedEvent += RelativeHumidity_PropertiesChangedEvent;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Falls back to an empty string when the converter has no display unit.
        /// </summary>
        public string Unit => UnitService.UtilizationConverter.DisplayUnit ?? "";

        internal void SetModel(Library.Models.DaldaVoModel Model)
        {
            _model = Model;

            UpdateValuesFromModel();
            // Must follow UpdateValuesFromModel, because the radio choice is made from the value
            // just loaded from the model.
            SetSelectedRadioHymid();
        }

        private void UpdateValuesFromModel()
        {
            if (_model is null) throw new Exception("_model is null");

            RelativeHumidity.SetSIValue(_model.DesignSettings.RelativeHumidity);

            UpdateProperties();
        }

        #region Set the relativehumidity.
        private void SetSelectedRadioHymid()
        {
            // Exact comparisons: a model value of 0.8 selects Outdoor, while 0.55 matches no
            // preset, selects Custom and unlocks the text box.
            if (RelativeHumidity.GetSIValue() == 0.5)
            {
                radioButtonIndoor.IsChecked = true;
            }
            else if (RelativeHumidity.GetSIValue() == 0.8)
            {
                radioButtonOutdoor.IsChecked = true;
            }
            else if (RelativeHumidity.GetSIValue() == 0.95)
            {
                radioButtonVeryHymid.IsChecked = true;
            }
            else
            {
                radioButtonCustom.IsChecked = true;
                AllowCustomHymid(true);
            }
        }
        #endregion

        private void UpdateProperties()
        {
            OnPropertyChanged(nameof(RelativeHumidity));
        }

        private void RelativeHumidity_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            if (_model is null)
                throw new Exception("_model is null");

            // Detached so that resetting the value in the catch block does not re-enter this
            // handler.
            RelativeHumidity.PropertiesChangedEvent -= RelativeHumidity_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.RelativeHumidity =RelativeHumidity.GetSIValue();
            }
            catch (Exception)
            {
                // If the model rejects the new value, the displayed value is reset to what the
                // model still holds.
                RelativeHumidity.SetSIValue(_model.DesignSettings.RelativeHumidity);
            }

            RelativeHumidity.PropertiesChangedEvent += RelativeHumidity_PropertiesChangedEvent;
        }

        /// <summary>
        /// Only the custom mode lets the text box be edited; the property notification makes bound
        /// controls refresh afterwards.
        /// </summary>
        private void AllowCustomHymid(bool allow)
        {
            RelativeHumidityTextBoxWithUnit.IsEnabled = allow;
            UpdateProperties();
        }
        
        private void ResetBindings()
        {
            UpdateProperties();
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            ResetBindings();
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void radioButtonIndoor_Click(object sender, RoutedEventArgs e)
        {
            // Presets use the same numbers that SetSelectedRadioHymid tests, so reloading a stored
            // 0.5 reselects this button.
            RelativeHumidity.SetSIValue(0.5);
            AllowCustomHymid(false);
        }

        private void radioButtonOutdoor_Click(object sender, RoutedEventArgs e)
        {
            RelativeHumidity.SetSIValue(0.8);
            AllowCustomHymid(false);
        }

        private void radioButtonVeryHymid_Click(object sender, RoutedEventArgs e)
        {
            RelativeHumidity.SetSIValue(0.95);
            AllowCustomHymid(false);
        }

        private void radioButtonCustom_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the current value and only unlocks the text box for typing.
            AllowCustomHymid(true);
        }
    }
}
