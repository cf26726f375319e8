using BelveZa.Timber.Library.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations
{
    /// <summary>
    /// Interaction logic for EquationTypeExpanderUC.xaml
    /// </summary>
    public partial class EquationTypeExpanderUC : UserControl
    {
        /// <summary>
        /// The header shows the type name and the utilization image, and the stack becomes the
        /// expander body.
        /// </summary>
        public EquationTypeExpanderUC(EquationType title, BitmapImage image, StackPanel stack, bool isExpanded)
        {
            InitializeComponent();
            Title.Text = GetEquationTypeName(title);
            EqImage.Source = image;
            expander.Content = stack;
            expander.IsExpanded = isExpanded;
            // Stored so that a rebuilt list can match a new expander to the old one by type and
            // keep its expanded state.
            EquationType = title;
        }

        // Using a DependencyProperty as the backing store for ExpanderContent.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ExpanderContentProperty =
            DependencyProperty.Register("ExpanderContent", typeof(object), typeof(EquationTypeExpanderUC));

        public object ExpanderContent
        {
            get { return GetValue(ExpanderContentProperty); }
            set { SetValue(ExpanderContentProperty, value); }
        }

        public EquationType EquationType { get; }
        /// <summary>
        /// Read from the inner expander on each call, so it reflects what the user has opened or
        /// closed.
        /// </summary>
        public bool IsExpanded { get { return expander.IsExpanded; } }

        /// <summary>
        /// Fire and non-fire variants share the same heading text. Unknown and any unlisted type throw,
        /// so each new EquationType needs a case here.
        /// </summary>
        private static string GetEquationTypeName(EquationType equationType)
        {
            return equationType switch
            {
                EquationType.Unknown => throw new Exception("Unknown EquationType"),
                EquationType.CrossSectionCheck => "Cross section checks",
                EquationType.StabilityCheck => "Stability checks",
                EquationType.DeflectionCheck => "Deflection checks",
                EquationType.NaturalFrequencyCheck => "Natural frequency checks",
                EquationType.FireCrossSectionCheck => "Cross section checks",
                EquationType.FireStabilityCheck => "Stability checks",
                _ => throw new NotImplementedException()
            };
        }
    }
}
