/*
 * Shows one equation type as a collapsible section. The header text comes from the type, while the
 * caller supplies an already rendered utilization image and the content panel. The type is kept so
 * that EquationListUC can match old and new expanders when it restores open state.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using GarveZa.Library;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace BelveZa.Steel.DesktopUI.Library.Equations
{
    /// <summary>
    /// Interaction logic for EquationTypeExpanderUC.xaml
    /// </summary>
    public partial class EquationTypeExpanderUC : UserControl
    {
        public EquationTypeExpanderUC(EquationType title, BitmapImage image, StackPanel stack, bool isExpanded)
        {
            InitializeComponent();
            Title.Text = GetEquationTypeName(title);
            EqImage.Source = image;
            expander.Content = stack;
            expander.IsExpanded = isExpanded;
            // EquationType is the key EquationListUC compares when carrying expansion over a
            // rebuild.
            EquationType = title;
        }

        public object ExpanderContent
        {
            get => GetValue(ExpanderContentProperty);
            set => SetValue(ExpanderContentProperty, value);
        }

        public EquationType EquationType { get; }

        public static readonly DependencyProperty ExpanderContentProperty =
            DependencyProperty.Register("ExpanderContent", typeof(object), typeof(EquationTypeExpanderUC));
        /// <summary>
        /// Fire and non-fire variants map to the same label, so a fire cross-section group also
        /// reads "Cross-Section Checks". Unknown throws, and any type without a case throws
        /// NotImplementedException, so a new enum member needs a case here before it can be
        /// displayed.
        /// </summary>
        private static string GetEquationTypeName(EquationType equationType)
        {
            return equationType switch
            {
                EquationType.Unknown => throw new Exception("Unknown EquationType"),
                EquationType.CrossSectionCheck => "Cross-Section Checks",
                EquationType.StabilityCheck => "Stability Checks",
                EquationType.DeflectionCheck => "Deflection Checks",
                EquationType.NaturalFrequencyCheck => "Natural Frequency Checks",
                EquationType.FireCrossSectionCheck => "Cross-Section Checks",
                EquationType.FireStabilityCheck => "Stability Checks",
                _ => throw new NotImplementedException(),
            };
        }

        /// <summary>
        /// Reads the live expander state, so it reflects the user's clicks and not only the
        /// constructor argument.
        /// </summary>
        public bool IsExpanded { 
            get
            {
                return expander.IsExpanded;
            }
        }
    }
}
