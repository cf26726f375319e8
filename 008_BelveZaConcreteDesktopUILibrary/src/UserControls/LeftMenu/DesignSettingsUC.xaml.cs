/*
 * Holds the design code, the two partial factors and cot theta for binding. SetModel copies the
 * design code and takes each factor from the model's ULSSettings unless it is NaN, in which case
 * the factor of the design code is used instead. It then raises PropertyChanged for all four
 * values. The constructor fills the design-code combo box before applying the default settings,
 * and the setters raise no notification.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.Settings;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.LeftMenu
{
    public partial class DesignSettingsUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Default applied by the constructor; SetModel reads only its DesignCode and ULSSettings,
        /// so the null and flag arguments do not affect this control.
        /// </summary>
        DesignSettings _DesignSettings = new DesignSettings(DesignCode.EuroCode, new ULSSettings(DesignCode.EuroCode), null, null, null, false, LoadAttackPoint.Middle, LoadAttackPoint.Middle, false, false, false);

        public event PropertyChangedEventHandler? PropertyChanged;

        public double GammaC { get => _GammaC; set => _GammaC = value; }
        private double _GammaC;

        public double GammaS { get => _GammaS; set => _GammaS = value; }
        private double _GammaS;

        public double CotTheta { get => _CotTheta; set => _CotTheta = value; }
        private double _CotTheta;

        public DesignCode DesignCode
        {
            get => _DesignCode;
            set => _DesignCode = value;
        }
        private DesignCode _DesignCode;

        public DesignSettingsUC()
        {
            InitializeComponent();
            // These four codes are the only options the combo box offers, listed in this order.
            DesignCodeComboBox.ItemsSource = new List<DesignCode>() { DesignCode.EuroCode, DesignCode.EuroCodeDKNA, DesignCode.EuroCodeSSNA, DesignCode.EuroCodeNONA };
            // Runs after ItemsSource is set, so the combo box already contains the default code
            // when its binding refreshes.
            SetModel(_DesignSettings);
        }

        internal void SetModel(DesignSettings Model)
        {
            // Set first because the NaN fallbacks below read the factors from _DesignCode.
            _DesignCode = Model.DesignCode;
            // NaN means the model gives no factor, so the factor of the chosen design code is used
            // instead.
            if (!double.IsNaN(Model.ULSSettings.GammaC))
            {
                _GammaC = Model.ULSSettings.GammaC;
            }
            else
            {
                _GammaC = _DesignCode.GammaC;
            }
            if (!double.IsNaN(Model.ULSSettings.GammaS))
            {
                _GammaS = Model.ULSSettings.GammaS;
            }
            else
            {
                _GammaS = _DesignCode.GammaS;
            }
            // Always 2, whatever the model holds, and it replaces any value entered earlier.
            _CotTheta = 2;

            UpdateProperties();
        }

        private void UpdateProperties()
        {
            OnPropertyChanged(nameof(DesignCode));
            OnPropertyChanged(nameof(GammaC));
            OnPropertyChanged(nameof(GammaS));
            OnPropertyChanged(nameof(CotTheta));
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
