/*
 * A WPF settings panel edits the buckling method and buckling-length factor for two cases, general
 * and fire, and keeps them in a BucklingSettings object. Each factor lives in a unit-aware value
 * whose change event writes the number back into that object. The getters for each method read
 * that object directly. Until SetModel is called, edits go to a private default instance; SetModel
 * swaps in the model's settings, loads both factors from it and refreshes every binding. The
 * column-length text multiplies the model's clear length (max location minus min location) by the
 * current factor.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Settings;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace DaldaVo.DesktopUI.UserControls.Settings
{
    public partial class ConcreteBucklingSettingsUC : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        private DaldaVoModel? _model;
        private BucklingSettings _bucklingSettings = new();

        /// <summary>
        /// Dimensionless factor shown in decimals that starts at 1, so a fresh panel shows the full
        /// clear length.
        /// </summary>
        public NullableValueWithUnit<Number> LFactor { get; } = new UnitConverter<Number>()
        {
            SelectedUnit = new()
            {
                DefaultUnit = Number.Decimals
            }
        }.CreateNullableValueWithUnit(1);

        public NullableValueWithUnit<Number> LFactorFire { get; } = new UnitConverter<Number>()
        {
            SelectedUnit = new()
            {
                DefaultUnit = Number.Decimals
            }
        }.CreateNullableValueWithUnit(1);

        public string RelativeLengthUnit { get; } = " L ";

        public ConcreteBucklingSettingsUC()
        {
            InitializeComponent();

            LFactor.PropertiesChangedEvent += LFactor_PropertiesChangedEvent;
            LFactorFire.PropertiesChangedEvent += LFactorFire_PropertiesChangedEvent;

            SetToolTip();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public DaldaVo.Library.Models.Enums.ConcreteBucklingMethod ConcreteBucklingMethod
        {
            get => _bucklingSettings.ConcreteBucklingMethod;
            set
            {
                // Returning early on an unchanged value skips needless property-change
                // notifications.
                if (value == ConcreteBucklingMethod) return;

                _bucklingSettings.ConcreteBucklingMethod = value;

                // Switching to any method except the general one makes the factor row visible, so
                // an empty factor is filled with 1 rather than leaving a blank field and a bare "
                // = " length.
                if (ConcreteBucklingMethod != DaldaVo.Library.Models.Enums.ConcreteBucklingMethod.GeneralMethod && !LFactor.GetSIValue().HasValue)
                    LFactor.SetSIValue(1);

                OnPropertyChanged(nameof(DisplayLFactor));
                OnPropertyChanged(nameof(ColumnLenght));
                OnPropertyChanged(nameof(LFactor));
            }
        }

        /// <summary>
        /// Each read builds a new list from the enum values, in declaration order.
        /// </summary>
        public List<DaldaVo.Library.Models.Enums.ConcreteBucklingMethod> ConcreteBucklingMethodOptions
        {
            get
            {
                // Nominal stiffness is offered only while a debugger is attached; otherwise it is
                // filtered from the list.
                if (Debugger.IsAttached)
                {
                    return Enum.GetValues(typeof(DaldaVo.Library.Models.Enums.ConcreteBucklingMethod))
                            .Cast<DaldaVo.Library.Models.Enums.ConcreteBucklingMethod>().ToList();
                }

                return Enum.GetValues(typeof(DaldaVo.Library.Models.Enums.ConcreteBucklingMethod))
                        .Cast<DaldaVo.Library.Models.Enums.ConcreteBucklingMethod>()
                        .Where(item => item != DaldaVo.Library.Models.Enums.ConcreteBucklingMethod.NominalStiffness)
                        .ToList();
            }
        }

        public string ColumnLenght
        {
            get
            {
                double? lFactor = LFactor.GetSIValue();
                return GetColumnLenghtString(lFactor);
            }
        }

        /// <summary>
        /// The factor row is hidden for the general method and shown for every other method.
        /// </summary>
        public Visibility DisplayLFactor => ConcreteBucklingMethod switch
        {
            DaldaVo.Library.Models.Enums.ConcreteBucklingMethod.GeneralMethod => Visibility.Collapsed,
            _ => Visibility.Visible
        };

        public DaldaVo.Library.Models.Enums.ConcreteBucklingMethod ConcreteBucklingMethodFire
        {
            get => _bucklingSettings.ConcreteBucklingMethodFire;
            set
            {
                if (value == ConcreteBucklingMethodFire) return;

                _bucklingSettings.ConcreteBucklingMethodFire = value;

                if (ConcreteBucklingMethodFire != DaldaVo.Library.Models.Enums.ConcreteBucklingMethod.GeneralMethod && !LFactorFire.GetSIValue().HasValue)
                    LFactorFire.SetSIValue(1);

                OnPropertyChanged(nameof(DisplayLFactorFire));
                OnPropertyChanged(nameof(ColumnLenghtFire));
                OnPropertyChanged(nameof(LFactorFire));
            }
        }

        public string ColumnLenghtFire
        {
            get
            {
                double? lFactor = LFactorFire.GetSIValue();
                return GetColumnLenghtString(lFactor);
            }
        }

        public Visibility DisplayLFactorFire => ConcreteBucklingMethodFire switch
        {
            DaldaVo.Library.Models.Enums.ConcreteBucklingMethod.GeneralMethod => Visibility.Collapsed,
            _ => Visibility.Visible
        };

        /// <summary>
        /// The settings reference is replaced before the factors are set, so any change events
        /// raised by SetSIValue write into the model's settings rather than the default instance.
        /// </summary>
        public void SetModel(DaldaVoModel model)
        {
            _model = model;
            _bucklingSettings = _model.BucklingSettings;

            LFactor.SetSIValue(_bucklingSettings.LFactor);
            LFactorFire.SetSIValue(_bucklingSettings.LFactorFire);

            // Runs last so the bindings re-read both methods, visibilities and lengths from the
            // newly loaded settings.
            ResetBindings();
        }

        /// <summary>
        /// Returns only " = " when there is no model or no factor. Otherwise, for locations 1 and 5
        /// and a factor of 0.7, the clear length is 4 and 4 × 0.7 = 2.8 is passed to the x-axis
        /// converter for display.
        /// </summary>
        private string GetColumnLenghtString(double? lFactor)
        {
            if (_model is null || !lFactor.HasValue) return " = ";

            double clearColLength = _model.GetMaxLocation() - _model.GetMinLocation();
            return " = " + Services.UnitService.XAxesConverter.CreateReadonlyValueWithUnit(clearColLength * lFactor.Value).GetDisplayString(true);
        }

        /// <summary>
        /// Raises a notification for all eight bound properties of both cases so the whole panel
        /// refreshes at once.
        /// </summary>
        private void ResetBindings()
        {
            OnPropertyChanged(nameof(ConcreteBucklingMethod));
            OnPropertyChanged(nameof(DisplayLFactor));
            OnPropertyChanged(nameof(ColumnLenght));
            OnPropertyChanged(nameof(LFactor));

            OnPropertyChanged(nameof(ConcreteBucklingMethodFire));
            OnPropertyChanged(nameof(DisplayLFactorFire));
            OnPropertyChanged(nameof(ColumnLenghtFire));
            OnPropertyChanged(nameof(LFactorFire));
        }

        /// <summary>
        /// The nominal-stiffness text is added only while a debugger is attached, matching the
        /// options list, so the tooltip never describes a method the user cannot pick.
        /// </summary>
        private void SetToolTip()
        {
            string warrenText = "";
            if (Debugger.IsAttached)
            {
                warrenText = "Manuel - Stiffness based on nominal stiffness (EN 1992-1-1 5.8.7). Second order effects are calculated\n" +
                            "using the moment magnification factor (EN 1992-1-1 5.8.7.3). This method should be used carefully for all \n" +
                            "other cases than simply supported columns.\n\n";
            }

            dockBucklingMethod.ToolTip = new SimpleToolTip("Buckling Method",
                                                                "Automatic - Stiffness based on general method (EN 1992-1-1 5.8.6). Second order effects are calculated\nbased on the actual buckling lengths and a variable stiffness throughout the column.\n\n" +
                                                                $"Manuel - Stiffness based on general method (EN 1992-1-1 5.8.6). Second order effects are calculated\nbased on the actual buckling lengths and a variable stiffness throughout the column. Geometric imperfections and thermal deformation\nis calculated with the manually set buckling length. This method should be used carefully for all \nother cases than simply supported columns.\n\n" +
                                                                $"{warrenText}General - Used for ULS, SLS, ALS load combinations.\n" +
                                                                $"Fire - Used for Fire load combinations.");
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new(propertyName));
        }

        /// <summary>
        /// Re-reads every bound value each time the expander opens, so the column-length text
        /// reflects the model's current min and max locations.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            ResetBindings();
        }

        /// <summary>
        /// Pressing Enter clears focus from the text box, which lets a binding that updates on lost
        /// focus commit the typed value.
        /// </summary>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                System.Windows.Controls.TextBox? textBox = sender as System.Windows.Controls.TextBox;

                if (textBox != null)
                {
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                    Keyboard.ClearFocus();
                }

            }
        }

        private void LFactor_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            // The settings object must exist before a factor edit can be stored.
            if (_bucklingSettings is null) throw new Exception("_model is null");

            // Detaching the handler stops any change event raised by the rollback SetSIValue below
            // from re-entering this handler.
            LFactor.PropertiesChangedEvent -= LFactor_PropertiesChangedEvent;

            try
            {
                // If the settings object rejects the new value, the catch puts the last stored
                // factor back into the field, so the field and the stored settings agree.
                _bucklingSettings.LFactor = LFactor.GetSIValue();
            }
            catch (Exception)
            {
                LFactor.SetSIValue(_bucklingSettings.LFactor);
            }

            // Reattached after the write or rollback so later user edits are handled again.
            LFactor.PropertiesChangedEvent += LFactor_PropertiesChangedEvent;

            // Visibility and column length depend on the factor, so both are refreshed after every
            // edit.
            OnPropertyChanged(nameof(DisplayLFactor));
            OnPropertyChanged(nameof(ColumnLenght));
        }

        /// <summary>
        /// Mirrors the general-case handler for the fire factor: detach, store or roll back,
        /// reattach, then refresh the fire row.
        /// </summary>
        private void LFactorFire_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            if (_bucklingSettings is null) throw new Exception("_model is null");

            LFactorFire.PropertiesChangedEvent -= LFactorFire_PropertiesChangedEvent;

            try
            {
                _bucklingSettings.LFactorFire = LFactorFire.GetSIValue();
            }
            catch (Exception)
            {
                LFactorFire.SetSIValue(_bucklingSettings.LFactorFire);
            }

            LFactorFire.PropertiesChangedEvent += LFactorFire_PropertiesChangedEvent;

            OnPropertyChanged(nameof(DisplayLFactorFire));
            OnPropertyChanged(nameof(ColumnLenghtFire));
        }
    }
}
