/*
 * Wraps a group of equation panels in an expander whose header shows a label and an image chosen
 * by the caller. The label is derived from the EquationType. That type is kept so callers can tell
 * groups apart and read whether each one is currently expanded.
 */
using BelveZa.Steel.Library.Enums;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace BelveZa.Steel.UI.Library.Equations
{
    public partial class EquationTypeExpanderUC : UserControl
    {
        public static readonly DependencyProperty ExpanderContentProperty = DependencyProperty.Register(
           "ExpanderContent", typeof(object), typeof(EquationTypeExpanderUC));
        public EquationTypeExpanderUC(EquationType title, BitmapImage image, StackPanel stack, bool isExpanded)
        {
            InitializeComponent();
            Title.Text = GetEquationTypeName(title);
            EqImage.Source = image;
            expander.Content = stack;
            expander.IsExpanded = isExpanded;
            EquationType = title;
        }
        public object ExpanderContent
        {
            get { return GetValue(ExpanderContentProperty); }
            set { SetValue(ExpanderContentProperty, value); }
        }
        public EquationType EquationType { get; }
        /// <summary>
        /// Reads the expander directly, so it reflects any opening or closing by the user after
        /// construction, not only the initial isExpanded value.
        /// </summary>
        public bool IsExpanded => expander.IsExpanded;

        /// <summary>
        /// Fire variants reuse the labels of their non-fire counterparts. Unknown throws Exception
        /// and any value not listed throws NotImplementedException, so the constructor fails for
        /// either case.
        /// </summary>
        private static string GetEquationTypeName(EquationType equationType)
        {
            switch (equationType)
            {
                case EquationType.Unknown:
                    throw new Exception("Unknown EquationType");
                case EquationType.CrossSectionCheck:
                    return "Cross section checks";
                case EquationType.StabilityCheck:
                    return "Stability checks";
                case EquationType.DeflectionCheck:
                    return "Deflection checks";
                case EquationType.NaturalFrequencyCheck:
                    return "Natural frequency checks";
                case EquationType.FireCrossSectionCheck:
                    return "Cross section checks";
                case EquationType.FireStabilityCheck:
                    return "Stability checks";
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
