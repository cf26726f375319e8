/*
 * Exposes a WallConcreteViewModel as string properties with change notification: wall thickness,
 * cover, and one or two reinforcement layers, each with size, spacing and c values. Setters store
 * the text or a parsed number in the model, turning geometry into SI units through
 * GeometryConverter. On success they raise SectionModified and notify any dependent display
 * values. When the model throws, they notify the edited property itself so the view reads the
 * model's unchanged value again. UpdateModelBinding swaps in another model and notifies every
 * property, and the input handlers clear focus and switch the c overlays.
 */
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using GarveZa.Library.Units.Extensions;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete.Parametric
{
	public partial class WallConcreteUserControl : UserControl , INotifyPropertyChanged, ICrossSectionInputUserControl
	{
		public event PropertyChangedEventHandler? PropertyChanged;
		public event EventHandler<EventArgs>? SectionModified;

		public string ConcreteThickness
		{
			// The getter shows the model's SI value in the display unit, and RemoveComma strips
			// commas from that text before it is returned.
			get => GeometryConverter.GetDisplayString(_model.Thickness, false, null, true).RemoveComma();
			set
			{
				// Text that does not parse leaves the model unchanged and raises no event or
				// notification.
				if (value.TryParseToDouble(out double newValue))
				{
					try
					{
						// The entered number is taken as being in the display unit and converted
						// to SI before it is stored.
						_model.Thickness = GeometryConverter.GetSIValue(newValue);

						SectionModified?.Invoke(this, EventArgs.Empty);
						// Both layers' c display values are read again after this change; with no
						// second layer, SecondCDisplayValue reads as an empty string.
						OnPropertyChanged(nameof(SecondCDisplayValue));
						OnPropertyChanged(nameof(FirstCDisplayValue));
					}
					catch (Exception)
					{
						OnPropertyChanged(nameof(ConcreteThickness));
					}
				}
			}
		}

        public string ConcreteCover
		{
			get => GeometryConverter.GetDisplayString(_model.ConcreteCover, false, null, true).RemoveComma();
			set
			{
				if (value.TryParseToDouble(out double newValue))
				{
					try
					{
						_model.ConcreteCover = GeometryConverter.GetSIValue(newValue);

						SectionModified?.Invoke(this, EventArgs.Empty);
						OnPropertyChanged(nameof(SecondCDisplayValue));
						OnPropertyChanged(nameof(FirstCDisplayValue));
					}
					catch (Exception)
					{
						OnPropertyChanged(nameof(ConcreteCover));
					}
				}
			}
		}

        public string FirstSpacingValue
		{
			get => _model.Reinforcement1.SpacingValue;
			set
			{
                // Parsing only checks that the text is numeric, because the model is handed the
                // original string and not the parsed number.
                if (value.TryParseToDouble(out double newValue))
				{
					try
					{
						_model.Reinforcement1.SpacingValue = value;
						SectionModified?.Invoke(this, EventArgs.Empty);
					}
					catch (Exception)
					{
						OnPropertyChanged(nameof(FirstSpacingValue));
					}
				}
				else
				{
					// Unlike thickness and cover, text that does not parse here raises a
					// notification, so the view shows the model's last spacing again.
					OnPropertyChanged(nameof(FirstSpacingValue));
				}
			}
		}

        public string FirstSizeValue
		{
			get => _model.Reinforcement1.SizeValue;
			set
			{
				try
				{
					// Size is passed to the model as raw text, and any rejection surfaces here as
					// an exception from this assignment.
					_model.Reinforcement1.SizeValue = value;
					OnPropertyChanged(nameof(FirstCDisplayValue));
					SectionModified?.Invoke(this, EventArgs.Empty);
				}
				catch (Exception)
				{
					// FirstCDisplayValue is notified on failure too, so it matches whatever the
					// model kept.
					OnPropertyChanged(nameof(FirstCDisplayValue));
					OnPropertyChanged(nameof(FirstSizeValue));
				}
			}
		}

        /// <summary>
        /// This value has no setter and is kept current only by notifications raised from the other
        /// setters.
        /// </summary>
        public string FirstCDisplayValue => _model.Reinforcement1.cDisplayValue;

		public string FirstCValue
		{
			get => _model.Reinforcement1.cValue;
			set
			{
				try
				{
					_model.Reinforcement1.cValue = value;
					SectionModified?.Invoke(this, EventArgs.Empty);
					OnPropertyChanged(nameof(FirstCDisplayValue));
				}
				catch (Exception)
				{
					OnPropertyChanged(nameof(FirstCValue));
				}
			}
		}

        public bool SecondReinforcementBool
		{
			// A second layer exists exactly when Reinforcement2 is non-null.
			get => _model.Reinforcement2 != null;
			set
			{
				// Turning the second layer on copies size, spacing, c and cAuto from the first
				// layer, and setting true while a second layer already exists keeps that layer as
				// it is.
				if (value == true && _model.Reinforcement2 == null)
				{
					var reinfDescription = _model.Reinforcement1;
                    _model.Reinforcement2 = new ReinforcementLayerViewModel(reinfDescription.Size, reinfDescription.Spacing, reinfDescription.c, reinfDescription.cAuto);
				}
				else if (value == false)
				{
					_model.Reinforcement2 = null;
				}
				// SectionModified and all the second-layer notifications are raised on every set,
				// even when the value did not change.
				SectionModified?.Invoke(this, EventArgs.Empty);

                OnPropertyChanged(nameof(SecondReinforcementBool));
                OnPropertyChanged(nameof(SecondSpacingValue));
                OnPropertyChanged(nameof(SecondSizeValue));
				OnPropertyChanged(nameof(SecondCDisplayValue));
				OnPropertyChanged(nameof(FirstCDisplayValue));
				OnPropertyChanged(nameof(SecondCValue));
			}
		}

        public string SecondSpacingValue
		{
			get => _model.Reinforcement2?.SpacingValue ?? "";
			set
			{
				if (value.TryParseToDouble(out double newValue))
				{
					try
					{
						// The null guard throws into the local catch, which notifies the property
						// so the view shows the empty string again.
						if (_model.Reinforcement2 is null) throw new InvalidOperationException("Not allowed to modify second wall reinforcement without a reinforcement.");
                        _model.Reinforcement2.SpacingValue = value;
						SectionModified?.Invoke(this, EventArgs.Empty);
					}
					catch (Exception)
					{
						OnPropertyChanged(nameof(SecondSpacingValue));
					}
				}
				else
				{
					OnPropertyChanged(nameof(SecondSpacingValue));
				}
			}
		}

        public string SecondSizeValue
		{
			get => _model.Reinforcement2?.SizeValue ?? "";
			set
			{
				try
				{
                    if (_model.Reinforcement2 is null) throw new InvalidOperationException("Not allowed to modify second wall reinforcement without a reinforcement.");
                    _model.Reinforcement2.SizeValue = value;
					OnPropertyChanged(nameof(SecondCDisplayValue));
					SectionModified?.Invoke(this, EventArgs.Empty);
				}
				catch (Exception)
				{
					OnPropertyChanged(nameof(SecondCDisplayValue));
					OnPropertyChanged(nameof(SecondSizeValue));
				}
			}
		}

        public string SecondCDisplayValue => _model.Reinforcement2?.cDisplayValue ?? "";

		public string SecondCValue
		{
			get => _model.Reinforcement2?.cValue ?? "";
			set
			{
				try
				{
					if (_model.Reinforcement2 is null) throw new InvalidOperationException("Not allowed to modify second wall reinforcement without a reinforcement.");
                    _model.Reinforcement2.cValue = value;
					SectionModified?.Invoke(this, EventArgs.Empty);
					OnPropertyChanged(nameof(SecondCDisplayValue));
				}
				catch (Exception)
				{
					OnPropertyChanged(nameof(SecondCValue));
				}
			}
		}

        public IConcreteViewModel Model => _model;

		public string GeometryUnit => GeometryConverter.DisplayUnit;
		public string StressUnit => StressConverter.DisplayUnit;

        #region Fields
        /// <summary>
        /// UpdateModelBinding replaces this field, and every property getter reads through it.
        /// </summary>
        private WallConcreteViewModel _model;
        #endregion

        #region Constructors
        public WallConcreteUserControl(WallConcreteViewModel model)
        {
            // The model is assigned before InitializeComponent, so getters that run while the XAML
            // loads find it set.
            _model = model;
            InitializeComponent();
        }
        #endregion

        #region Methods
        void ICrossSectionInputUserControl.UpdateModelBinding(IConcreteViewModel model)
        {
            if (model is WallConcreteViewModel wallModel)
            {
                _model = wallModel;

                // Every property is notified so each value is read again from the new model.
                OnPropertyChanged(nameof(ConcreteThickness));
                OnPropertyChanged(nameof(ConcreteCover));
                OnPropertyChanged(nameof(FirstSpacingValue));
                OnPropertyChanged(nameof(FirstSizeValue));
                OnPropertyChanged(nameof(FirstCDisplayValue));
                OnPropertyChanged(nameof(FirstCValue));
                OnPropertyChanged(nameof(SecondReinforcementBool));
                OnPropertyChanged(nameof(SecondSpacingValue));
                OnPropertyChanged(nameof(SecondSizeValue));
                OnPropertyChanged(nameof(SecondCDisplayValue));
                OnPropertyChanged(nameof(SecondCValue));
            }
            else
            {
                // Any IConcreteViewModel that is not a WallConcreteViewModel is rejected, and
                // _model stays as it was.
                throw new ArgumentException($"Invalid model type: {model.GetType()}");
            }
        }

        /// <summary>
        /// When called without an argument, the caller's member name is used as the property name.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void panel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Keyboard.ClearFocus();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                if (sender is TextBox textBox)
                {
                    // Enter ends editing by clearing logical focus in the text box's focus scope
                    // as well as keyboard focus.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                    Keyboard.ClearFocus();
                }
            }
        }

        private void CTextBoxWithUnit_GotFocus(object sender, RoutedEventArgs e)
        {
            // Each c overlay is collapsed while its text box has focus and shown again by the
            // LostFocus handler, so the box itself is visible during editing.
            if (sender == FirstCTextBoxWithUnit) FirstCOverlay.Visibility = Visibility.Collapsed;
            if (sender == SecondCTextBoxWithUnit) SecondCOverlay.Visibility = Visibility.Collapsed;
        }

        private void CTextBoxWithUnit_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == FirstCTextBoxWithUnit) FirstCOverlay.Visibility = Visibility.Visible;
            if (sender == SecondCTextBoxWithUnit) SecondCOverlay.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
