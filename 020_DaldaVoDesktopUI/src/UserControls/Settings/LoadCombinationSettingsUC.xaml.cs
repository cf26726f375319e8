/*
 * A WPF user control that shows the load-combination choices for the active design code and turns
 * them into a load combination generator. Its properties read and write the DesignSettings of the
 * DaldaVoModel given to SetModel, so the control keeps no copy of the choices. SetModel must run
 * before the properties or GetLoadCombinationGenerator are used. It moves the event subscription
 * to the new settings, tells bindings to re-read every choice, and shows one of three grids for
 * the design code. GetLoadCombinationGenerator picks the EN, DKNA or SSNA factory by design code
 * and maps this app's enums onto the MeltaZo library's enums.
 */
using System;
using System.Collections.Generic;
using DaldaVo.Library.Models;
using System.Windows.Controls;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Settings;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MeltaZo.Library.Services;
using MeltaZo.Library.Models;
using MeltaZo.Library.Enums;
using MeltaZo.Library.NationalAnnex.Sweden;
using SiteLocation = DaldaVo.Library.Models.Enums.SiteLocation;
using LoadDuration = DaldaVo.Library.Models.Enums.LoadDuration;
using DesignCode = DaldaVo.Library.Models.Enums.DesignCode;

namespace DaldaVo.DesktopUI.UserControls.Settings
{
    /// <summary>
    /// Interaction logic for LoadCombinationSettingsUC.xaml
    /// </summary>
    public partial class LoadCombinationSettingsUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Null until SetModel runs. Only DesignCode checks it, so the other properties throw a
        /// NullReferenceException if they are read before SetModel.
        /// </summary>
        private DaldaVoModel _model;
        /// <summary>
        /// The five durations, from shortest to longest. The list is built once for each control
        /// and cannot be reassigned.
        /// </summary>
        public List<LoadDuration> DurationOptions { get; } = new List<LoadDuration>()
            { LoadDuration.Instantaneous, LoadDuration.ShortTerm, LoadDuration.MediumTerm, LoadDuration.LongTerm, LoadDuration.Permanent };

        public event PropertyChangedEventHandler? PropertyChanged;

        public LoadCombinationSettingsUC()
        {
            // Must come first, because the named combo boxes below only exist once the XAML has
            // loaded.
            InitializeComponent();

            // These lists fix the only values the combo boxes offer. The Get… mapping methods
            // below handle exactly these values.
            ConsequencesClassComboBoxEU.ItemsSource = new List<ConsequenceClass>() { ConsequenceClass.CC1, ConsequenceClass.CC2, ConsequenceClass.CC3 };
            SiteLocationComboBox.ItemsSource = new List<SiteLocation>() { SiteLocation.CENMemberStateBelow1000m, SiteLocation.CENMemberStateAbove1000m, SiteLocation.FinlandIcelandNorwaySweden };

            ConsequencesClassComboBoxDK.ItemsSource = new List<ConsequenceClass>() { ConsequenceClass.CC1, ConsequenceClass.CC2, ConsequenceClass.CC3 };
            SiteLocationComboBox.ItemsSource = new List<SiteLocation>() { SiteLocation.CENMemberStateBelow1000m, SiteLocation.CENMemberStateAbove1000m, SiteLocation.FinlandIcelandNorwaySweden };

            SiteLocationComboBox.ItemsSource = new List<SiteLocation>() { SiteLocation.CENMemberStateBelow1000m, SiteLocation.CENMemberStateAbove1000m, SiteLocation.FinlandIcelandNorwaySweden };

            // Safety class and characteristic snow load are the two inputs passed only to
            // CreateSSNA.
            SafetyClassTypeComboBox.ItemsSource = new List<SafetyClass>() { SafetyClass.Class1, SafetyClass.Class2, SafetyClass.Class3 };
            CharacteristicSnowLoadOptionComboBox.ItemsSource = new List<CharacteristicSnowLoadOptions>() { CharacteristicSnowLoadOptions.Between1_2, CharacteristicSnowLoadOptions.Between2_3, CharacteristicSnowLoadOptions.Above3 };
        }

        /// <summary>
        /// Read-only here, because the design code is changed on the model. The explicit check
        /// gives an exception that names the field instead of a bare null dereference.
        /// </summary>
        public DesignCode DesignCode
        {
            get
            {
                if (_model is null) throw new Exception($"{nameof(_model)} is null");
                return _model.DesignSettings.DesignCode;
            }
        }

        /// <summary>
        /// Writes through to the shared DesignSettings and raises PropertyChanged under this
        /// property's name through CallerMemberName. The EU and DK consequence class boxes both
        /// edit this one value.
        /// </summary>
        public ConsequenceClass ConsequencesClass
        {
            get => _model.DesignSettings.ConsequenceClass;
            set
            {
                _model.DesignSettings.ConsequenceClass = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writes straight to the model. A new value is announced to bindings only when SetModel
        /// runs.
        /// </summary>
        public SiteLocation SiteLocation
        {
            get => _model.DesignSettings.SiteLocation;
            set
            {
                _model.DesignSettings.SiteLocation = value;
            }
        }

        public SafetyClass SafetyClassType
        {
            get => _model.DesignSettings.SafetyClass;
            set
            {
                _model.DesignSettings.SafetyClass = value;
            }
        }

        public CharacteristicSnowLoadOptions CharacteristicSnowLoadOption
        {
            get => _model.DesignSettings.CharacteristicSnowLoad;
            set
            {
                _model.DesignSettings.CharacteristicSnowLoad = value;
            }
        }

        /// <summary>
        /// The old settings are unsubscribed first. Otherwise their events would still call the
        /// handler, which reads the new _model and would redraw from it.
        /// </summary>
        internal void SetModel(DaldaVoModel Model)
        {
            if (_model is not null) _model.DesignSettings.PropertiesChangedEvent -= DesignSettings_PropertiesChangedEvent;

            _model = Model;
            _model.DesignSettings.PropertiesChangedEvent += DesignSettings_PropertiesChangedEvent;

            // Swapping models raises no PropertiesChangedEvent, so each bound property is
            // announced by hand here.
            OnPropertyChanged(nameof(DesignCode));
            // The choices are read from the new model's settings, not kept from the old one.
            OnPropertyChanged(nameof(ConsequencesClass));
            OnPropertyChanged(nameof(SiteLocation));
            OnPropertyChanged(nameof(SafetyClassType));
            OnPropertyChanged(nameof(CharacteristicSnowLoadOption));
            // Sets the grid visibility now, because the handler only runs on later changes.
            UpdateVisibilitySettings(_model.DesignSettings);
        }

        /// <summary>
        /// The loadGroups and both flags are passed on unchanged, and only the inputs for the
        /// chosen code are mapped. For example, EurocodeDKNA with CC2 calls CreateDKNA with
        /// ConsequencesClass.CC2 and ignores the site location. Eurocode uses the consequence class
        /// and site location, and SSNA uses the safety class and snow load. Any other code throws
        /// an ArgumentException.
        /// </summary>
        internal LoadCombinationGenerator GetLoadCombinationGenerator(List<LoadGroup> loadGroups, bool includeLoadDurationEffect, bool includeFavorableDeadLoad)
        {
            if (DesignCode == DesignCode.Eurocode)
                return LoadCombinationGenerator.CreateEN(GetConsequencesClass(ConsequencesClass),
                                                         GetSiteLocation(SiteLocation),
                                                         loadGroups,
                                                         includeLoadDurationEffect,
                                                         includeFavorableDeadLoad);
            else if (DesignCode == DesignCode.EurocodeDKNA)
                return LoadCombinationGenerator.CreateDKNA(GetConsequencesClass(ConsequencesClass),
                                                           loadGroups,
                                                           includeLoadDurationEffect,
                                                           includeFavorableDeadLoad);
            else if (DesignCode == DesignCode.EurocodeSSNA)
                return LoadCombinationGenerator.CreateSSNA(GetSafetyClassType(SafetyClassType),
                                                           GetCharacteristicSnowLoadOption(CharacteristicSnowLoadOption),
                                                           loadGroups,
                                                           includeLoadDurationEffect,
                                                           includeFavorableDeadLoad);
            else
                throw new ArgumentException($"Unknown {nameof(DesignCode)}:{DesignCode}");
        }

        #region Private Methods

        /// <summary>
        /// Runs on any change to the settings. It re-announces only DesignCode and then picks the
        /// grid again, because the visible grid depends only on the design code.
        /// </summary>
        private void DesignSettings_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            OnPropertyChanged(nameof(DesignCode));
            UpdateVisibilitySettings(_model.DesignSettings);
        }

        /// <summary>
        /// Null settings, or a design code outside the three handled, leave the grids as they are.
        /// Hidden keeps each grid's layout space, unlike Collapsed.
        /// </summary>
        private void UpdateVisibilitySettings(DesignSettings settings)
        {
            if (settings != null)
            {
                if (settings.DesignCode == DesignCode.Eurocode)
                {
                    EuroCodeGrid.Visibility = System.Windows.Visibility.Visible;
                    EuroCodeDKNAGrid.Visibility = System.Windows.Visibility.Hidden;
                    EuroCodeSSNAGrid.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (settings.DesignCode == DesignCode.EurocodeDKNA)
                {
                    EuroCodeGrid.Visibility = System.Windows.Visibility.Hidden;
                    EuroCodeDKNAGrid.Visibility = System.Windows.Visibility.Visible;
                    EuroCodeSSNAGrid.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (settings.DesignCode == DesignCode.EurocodeSSNA)
                {
                    EuroCodeGrid.Visibility = System.Windows.Visibility.Hidden;
                    EuroCodeDKNAGrid.Visibility = System.Windows.Visibility.Hidden;
                    EuroCodeSSNAGrid.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        // Property Changed
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            // The null-conditional call makes raising the event with no subscribers a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Maps by member name onto the library enum. Any value outside CC1 to CC3, such as a cast
        /// integer, throws.
        /// </summary>
        private ConsequencesClass GetConsequencesClass(ConsequenceClass conClass)
        {
            return conClass switch
            {
                ConsequenceClass.CC1 => MeltaZo.Library.Enums.ConsequencesClass.CC1,
                ConsequenceClass.CC2 => MeltaZo.Library.Enums.ConsequencesClass.CC2,
                ConsequenceClass.CC3 => MeltaZo.Library.Enums.ConsequencesClass.CC3,
                _ => throw new Exception($"Unknown {nameof(ConsequenceClass)}:{conClass.GetType()}"),
            };
        }

        /// <summary>
        /// Same one-to-one mapping for the three site locations. Any other value throws.
        /// </summary>
        private MeltaZo.Library.Enums.SiteLocation GetSiteLocation(DaldaVo.Library.Models.Enums.SiteLocation siteLocation)
        {
            return siteLocation switch
            {
                DaldaVo.Library.Models.Enums.SiteLocation.CENMemberStateBelow1000m => MeltaZo.Library.Enums.SiteLocation.CENMemberStateBelow1000m,
                DaldaVo.Library.Models.Enums.SiteLocation.CENMemberStateAbove1000m => MeltaZo.Library.Enums.SiteLocation.CENMemberStateAbove1000m,
                DaldaVo.Library.Models.Enums.SiteLocation.FinlandIcelandNorwaySweden => MeltaZo.Library.Enums.SiteLocation.FinlandIcelandNorwaySweden,
                _ => throw new Exception($"Unknown {nameof(SiteLocation)}:{siteLocation.GetType()}"),
            };
        }

        /// <summary>
        /// Maps the app's snow load option onto the Swedish annex type used by CreateSSNA. Any
        /// unlisted value throws.
        /// </summary>
        private MeltaZo.Library.NationalAnnex.Sweden.CharacteristicSnowLoadOption GetCharacteristicSnowLoadOption(CharacteristicSnowLoadOptions characteristicSnow)
        {
            return characteristicSnow switch
            {
                CharacteristicSnowLoadOptions.Between1_2 => MeltaZo.Library.NationalAnnex.Sweden.CharacteristicSnowLoadOption.Between1_2,
                CharacteristicSnowLoadOptions.Between2_3 => MeltaZo.Library.NationalAnnex.Sweden.CharacteristicSnowLoadOption.Between2_3,
                CharacteristicSnowLoadOptions.Above3 => MeltaZo.Library.NationalAnnex.Sweden.CharacteristicSnowLoadOption.Above3,
                _ => throw new Exception($"Unknown {nameof(CharacteristicSnowLoadOption)}:{characteristicSnow.GetType()}"),
            };
        }

        /// <summary>
        /// Maps Class1 to Class3 onto the Swedish annex safety class type. Any other value throws.
        /// </summary>
        private MeltaZo.Library.NationalAnnex.Sweden.SafetyClassType GetSafetyClassType(DaldaVo.Library.Models.Enums.SafetyClass safetyClass)
        {
            return safetyClass switch
            {
                DaldaVo.Library.Models.Enums.SafetyClass.Class1 => MeltaZo.Library.NationalAnnex.Sweden.SafetyClassType.Class1,
                DaldaVo.Library.Models.Enums.SafetyClass.Class2 => MeltaZo.Library.NationalAnnex.Sweden.SafetyClassType.Class2,
                DaldaVo.Library.Models.Enums.SafetyClass.Class3 => MeltaZo.Library.NationalAnnex.Sweden.SafetyClassType.Class3,
                _ => throw new Exception($"Unknown {nameof(SafetyClass)}:{safetyClass.GetType()}"),
            };
        }

        #endregion Private Methods
    }
}
