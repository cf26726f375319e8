/*
 * Shows the SLS limits for binding: a relative stress limit, a crack width limit, a deflection
 * ratio and a frequency limit. SetModel copies them from DesignSettings.SLSSettings and raises
 * PropertyChanged for each value and for the two display strings. The Stress and Deformation
 * setters also announce their display strings, so text such as "0.8fyk" or "L/250" follows the
 * edits. The other setters raise nothing.
 */
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Settings;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.LeftMenu
{
    public partial class SLSRequirementsUC : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Notifies only StressDisplay, not Stress itself, so other views bound to Stress are not
        /// told of the change.
        /// </summary>
        public double Stress { get => _Stress; set { _Stress = value; OnPropertyChanged(nameof(StressDisplay)); } }
        private double _Stress;

        /// <summary>
        /// Appends "fyk" to the number, so 0.8 shows as "0.8fyk"; ToString follows the current
        /// culture's decimal separator.
        /// </summary>
        public string StressDisplay { get => _Stress.ToString() + "fyk"; }

        public double CrackWidth { get => _CrackWidth; set => _CrackWidth = value; }
        private double _CrackWidth;

        public double Deformation { get => _Deformation; set { _Deformation = value; OnPropertyChanged(nameof(DeformationDisplay)); } }
        private double _Deformation;

        /// <summary>
        /// Shows the limit as a span ratio, so 250 gives "L/250".
        /// </summary>
        public string DeformationDisplay { get => "L/" + _Deformation.ToString(); }

        public double fn { get => _fn; set => _fn = value; }
        private double _fn;

        public string LenghtUnit
        { get => GeometryConverter.DisplayUnit; }

        public string FrequencyUnit
        { get => FrequencyConverter.DisplayUnit; }

        public SLSRequirementsUC()
        {
            InitializeComponent();

            // SetModel reads only SLSSettings, so the null ULS and other arguments are never
            // touched here.
            SetModel(new DesignSettings(DesignCode.EuroCode, null, new SLSSettings(55, 28, true, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN), null, null, false, LoadAttackPoint.Middle, LoadAttackPoint.Middle, false, false, false));
        }

        internal void SetModel(DesignSettings Model)
        {
            // Needs a non-null SLSSettings, since all four limits are read from it.
            _Stress = Model.SLSSettings.RelativeStressLimit;
            _CrackWidth = Model.SLSSettings.wkLimit;
            _Deformation = Model.SLSSettings.RelativeDeflectionLimit;
            _fn = Model.SLSSettings.fnLimit;

            UpdateProperties();
        }

        private void UpdateProperties()
        {
            OnPropertyChanged(nameof(Stress));
            OnPropertyChanged(nameof(StressDisplay));
            OnPropertyChanged(nameof(CrackWidth));
            OnPropertyChanged(nameof(Deformation));
            OnPropertyChanged(nameof(DeformationDisplay));
            OnPropertyChanged(nameof(fn));
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
