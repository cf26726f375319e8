/*
 * Wraps a titled, collapsible group of equation controls with a utilization image and an optional
 * warning. The caller supplies the content panel and the initial expansion state, and may attach
 * any object. The control re-raises the expander's expand and collapse events with that object, so
 * a listener can tell which group changed without keeping its own mapping.
 */
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using GarveZa.Library;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.DesktopUI.Library.Equations
{
    /// <summary>
    /// Interaction logic for EquationGroupExpanderUC.xaml
    /// </summary>
    public partial class EquationGroupExpanderUC : UserControl
    {
        public EquationGroupExpanderUC(string title, double util, StackPanel stack, bool isExpanded, object? referencedObject = null)
        {
            InitializeComponent();
            Title.Text = title;
            GroupHeader = title;
            // The raw utilization number is first formatted to a display string with the default
            // utilization converter, and only then rendered as an image.
            EqImage.Source = CalculationDetailsHelper.GetEquationAsImage(DisplayStringHelpers.GetUtilizationString(util, UnitService.Default.UtilizationConverter));
            expander.Content = stack;
            expander.IsExpanded = isExpanded;

            ReferencedObject = referencedObject;

            // The handlers are attached after IsExpanded is set, so a group that starts expanded
            // does not raise ExpandedWithObjectEvent during construction.
            expander.Expanded += Expander_Expanded;
            expander.Collapsed += Expander_Collapsed;
        }

        public event EventHandler<object>? ExpandedWithObjectEvent;

        public event EventHandler<object>? CollapsedWithObjectEvent;

        /// <summary>
        /// May be null; it is passed unchanged as the argument of both events.
        /// </summary>
        public object? ReferencedObject { get; }

        public object ExpanderContent
        {
            get => GetValue(ExpanderContentProperty);
            set => SetValue(ExpanderContentProperty, value);
        }

        /// <summary>
        /// Keeps the title given at construction and does not follow later changes to Title.Text.
        /// </summary>
        public string GroupHeader { get; }

        public static readonly DependencyProperty ExpanderContentProperty =
            DependencyProperty.Register("ExpanderContent", typeof(object), typeof(EquationGroupExpanderUC));

        public bool IsExpanded 
        { 
            get 
            { return expander.IsExpanded; } 
        }

        /// <summary>
        /// A null tooltip leaves any earlier tooltip in place. Null or empty warning text collapses
        /// the whole warning dock, so passing an empty string hides the warning.
        /// </summary>
        public void SetWarningText(string warningText, string? warningTooltipText = null)
        {
            WarningText.Text = warningText;
            if (warningTooltipText != null)
                WarningDock.ToolTip = new UIAddons.TextBlockWithSubscript() { Text = warningTooltipText };
            WarningDock.Visibility = string.IsNullOrEmpty(warningText) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            ExpandedWithObjectEvent?.Invoke(this, ReferencedObject);
        }

        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            CollapsedWithObjectEvent?.Invoke(this, ReferencedObject);
        }
    }
}
