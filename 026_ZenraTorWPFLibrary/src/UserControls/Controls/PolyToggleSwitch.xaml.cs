/*
 * Wraps an inner toggle switch and mirrors its state through the IsChecked dependency property in
 * both directions. The property's change callback pushes new values to the inner switch, while the
 * inner Checked and Unchecked handlers write back with SetCurrentValue and re-raise the events
 * outward. Height and label texts are plain properties that notify through INotifyPropertyChanged,
 * and each setter also notifies the property derived from it. The displayer properties build a new
 * TextBlockWithSubscript on every read.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenraTor.WPF.Library.UserControls.Controls
{
    /// <summary>
    /// Interaction logic for PolyToggleSwitch.xaml
    /// </summary>
    public partial class PolyToggleSwitch : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Holds the binding last passed to IsCheckedBinding, so the getter can return it.
        /// </summary>
        private BindingBase _isCheckedBinding;

        /// <summary>
        /// Defaults to false and binds two-way unless a binding says otherwise. The callback runs
        /// only when the value actually changes, and then copies it onto the inner switch.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(PolyToggleSwitch),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((PolyToggleSwitch)d).TheToggleSwitch.IsChecked = (bool?)e.NewValue));

        /// <summary>
        /// Follows the inner switch both ways: setting it moves the switch, and toggling the switch
        /// sets it.
        /// </summary>
        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }


        /// <summary>
        /// The setter attaches the binding straight to the inner switch's IsChecked, bypassing this
        /// control's IsChecked property.
        /// </summary>
        public BindingBase IsCheckedBinding
        {
            get { return _isCheckedBinding; }
            set 
            {
                _isCheckedBinding = value;
                TheToggleSwitch.SetBinding(ToggleSwitch.ToggleSwitchBase.IsCheckedProperty, _isCheckedBinding);
            }
        }


        private double _heightValue = 19;

        public double HeightValue
        {
            get { return _heightValue; }
            set 
            { 
                _heightValue = value;
                OnPropertyChanged(nameof(HeightValue));
                OnPropertyChanged(nameof(InnerHeightValue));
            }
        }

        /// <summary>
        /// Has no setter of its own and is always 5 above HeightValue: the default 19 gives 24.
        /// This is why HeightValue's setter also notifies this property.
        /// </summary>
        public double InnerHeightValue
        {
            get { return _heightValue + 5; }
        }

        private string _unCheckedContent = "UnChecked";
        public string UnCheckedContent
        {
            get { return _unCheckedContent; }
            set 
            { 
                _unCheckedContent = value;
                OnPropertyChanged(nameof(UnCheckedContent));
                // The displayer is rebuilt from the text on each read, so it has to be notified
                // together with the text.
                OnPropertyChanged(nameof(UnCheckedContentDisplayer));
            }
        }

        private string _checkedContent = "Checked";
        public string CheckedContent
        {
            get { return _checkedContent; }
            set 
            {
                _checkedContent = value;
                OnPropertyChanged(nameof(CheckedContent));
                OnPropertyChanged(nameof(CheckedContentDisplayer));
            }
        }


        /// <summary>
        /// Each read returns a new element, so two bindings never share one instance.
        /// </summary>
        public TextBlock UnCheckedContentDisplayer
        {
            get
            {
                var root = new TextBlockWithSubscript();
                root.Text = _unCheckedContent;
                return root;
            }
        }

        public TextBlock CheckedContentDisplayer
        {
            get
            {
                var root = new TextBlockWithSubscript();
                root.Text = _checkedContent;
                return root;
            }
        }



        /// <summary>
        /// Both events are re-raised with the inner switch as sender, not this control.
        /// </summary>
        public event RoutedEventHandler Unchecked;
        public event RoutedEventHandler Checked;

        public PolyToggleSwitch()
        {
            InitializeComponent();
            // Subscribes after InitializeComponent, which creates TheToggleSwitch.
            TheToggleSwitch.Unchecked += TheToggleSwitch_Unchecked;
            TheToggleSwitch.Checked += TheToggleSwitch_Checked;
        }


        private void TheToggleSwitch_Checked(object sender, RoutedEventArgs e)
        {
            // SetCurrentValue updates IsChecked without replacing a binding set on it, so the
            // two-way binding carries the new value to its source. The change callback then sets
            // the inner switch to the value it already holds.
            SetCurrentValue(IsCheckedProperty, TheToggleSwitch.IsChecked);
            this.Checked?.Invoke(sender, e);
        }

        private void TheToggleSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            SetCurrentValue(IsCheckedProperty, TheToggleSwitch.IsChecked);
            this.Unchecked?.Invoke(sender, e);
        }



        #region INotifyPropertyChanged Members
        /// <summary>
        ///     Event raised when a property on the page is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        ///     Called when a property on this class is changed.  This will raise a 
        ///     property changed event that is watched by the 
        ///     XAML to automatically update values that have been changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that was changed.</param>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
