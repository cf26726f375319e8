/*
 * Shows fire design results for a reduced cross-section calculator and its calculations, each
 * paired with a load combination. SetModel first resets every panel and fills them only when both
 * inputs are non-null, so null input leaves an empty tab. The panels filled are the section
 * drawing, the fire parameters, the design strengths and the equation list. SetCanvas stores the
 * sections in fields that DrawCanvas reads, and DrawCanvas also runs on load and on resize.
 */
using BelveZa.Library.Models;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.ResultTabs
{
    /// <summary>
    /// Interaction logic for TimberBeamDesignFireTabUC.xaml
    /// </summary>
    public partial class TimberBeamDesignFireTabUC : UserControl
    {
        /// <summary>
        /// Original section, kept so DrawCanvas can redraw it later; null until SetCanvas runs.
        /// </summary>
        private ITimberSection _timberSection;
        private ITimberSection _reducedTimberSection;
        private MaterialType _materialType;

        public TimberBeamDesignFireTabUC()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Both arguments may be null, and if either one is, the result is a cleared tab with the
        /// canvas and the design-strength title hidden.
        /// </summary>
        public void SetModel(
            IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)>? calculations,
            Section4_2_2Base? reducedTimberSectionCalculator)
        {
            // Clearing first means results from an earlier model never remain when the new input
            // is null.
            CanvasStack.Visibility = Visibility.Hidden;
            ParametersStack.Children.Clear();
            CalsculationStack.Clear();
            DesignStrengthTitle.Visibility = Visibility.Hidden;
            DesignStrengthStack.Children.Clear();

            if (calculations!=null && reducedTimberSectionCalculator!=null)
            {
                CanvasStack.Visibility = Visibility.Visible;
                SetCanvas(reducedTimberSectionCalculator);

                // The value from GetKmodfi is taken over all calculations together and shown with
                // the calculator's fire parameters.
                ParametersStack.Children.Add(new Equations.Fire.FireParametersEquationUC(reducedTimberSectionCalculator, calculations.Select(item=>item.calculation).GetKmodfi()));

                SetDesignStrength(calculations);
                SetEquations(calculations, reducedTimberSectionCalculator);
            }

        }

        /// <summary>
        /// This method is public and repeats its own panel reset, so it can be called on its own.
        /// The title stays hidden when the list is null or empty.
        /// </summary>
        public void SetDesignStrength(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> calculations)
        {
            DesignStrengthTitle.Visibility = Visibility.Hidden;
            DesignStrengthStack.Children.Clear();

            var strengthList = calculations.Select(item => item.calculation).GetRelevantDesignStrengths();
            if (strengthList != null && strengthList.Any())
            {
                // Duplicates, as judged by the design-strength comparer, are removed and the rest
                // are ordered by LaTeX string. For example, if two calculations need the same
                // strength, it is shown only once.
                strengthList = strengthList.Distinct(new BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties.Eq2_1_DesignStrengthEqualityComparer()).OrderBy(item => item.EquationLatexString).ToList();

                DesignStrengthTitle.Visibility=Visibility.Visible;
                
                foreach (var strength in strengthList)
                {
                    // Each strength becomes an unstretched, left-aligned image, with results
                    // formatted by the stress converter and a tooltip from GetToolTip.
                    DesignStrengthStack.Children.Add(
                            new System.Windows.Controls.Image
                            {
                                Source = EvmeLia.Migradoc.Library.Factories.EquationImageFactory.GetEquationsAsImage(strength.GetEquationLatexStringWithResults(Services.UnitService.StressConverter)),
                                ToolTip = strength.GetToolTip(),
                                Stretch = Stretch.None,
                                HorizontalAlignment = HorizontalAlignment.Left,
                                Margin = new Thickness(10, 1, 10, 1)
                            }
                        );
                }

                
            }
        }

        private void SetEquations(IEnumerable<(ITimberCalculation calculation, LoadCombination loadCombination)> resultDetails, Section4_2_2Base reducedTimberSectionCalculator)
        {
            CalsculationStack.SetEquationList(resultDetails, reducedTimberSectionCalculator);
            
        }

        private void SetCanvas(Section4_2_2Base reducedTimberSectionCalculator)
        {
            // The fields must be set before DrawCanvas is called, because DrawCanvas reads them.
            _reducedTimberSection = reducedTimberSectionCalculator.ReducedTimberSection;
            _materialType = reducedTimberSectionCalculator.TimberMaterial.Type;
            _timberSection = reducedTimberSectionCalculator.TimberSection;
            SectionList.SetSectionInfo(_reducedTimberSection);
            SectionNameTextBlock.Text = _reducedTimberSection.GetSectionName();
            DrawCanvas();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DrawCanvas();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            DrawCanvas();
        }

        private void DrawCanvas()
        {
            DrawSectionSettings settings = new DrawSectionSettings()
            {
                ShowMeasurements = false,
                ShowAxis = false
            };

            // Load and resize events can fire before any model is set, so drawing is skipped until
            // both sections exist.
            if (_timberSection == null || _reducedTimberSection == null) return;
            _timberSection.DrawSectionFire(ConcreteSectionDrawingCanvas, _reducedTimberSection, settings, _materialType);
        }


    }
}
