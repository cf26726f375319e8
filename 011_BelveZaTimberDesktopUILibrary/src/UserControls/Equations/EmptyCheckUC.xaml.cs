/*
 * Shows a calculation that has no relevant design checks. It displays the description as the
 * title, a fixed notice, and the utilization equation rendered as an image.
 */
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Library.Models;
using BelveZa.Timber.Library.Models;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Timber.DesktopUI.Library.Services;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations
{
    /// <summary>
    /// Interaction logic for EmptyCheckUC.xaml
    /// </summary>
    public partial class EmptyCheckUC : UserControl
    {
        public EmptyCheckUC(ITimberCalculation model, LoadCombination LoadCombination)
        {
            InitializeComponent();
            Title.Text = model.Description;
            DefaultText.Text = "No Relevant Design Checks";
            // Results are formatted through the utilization converter, then the factory turns the
            // LaTeX into the image source.
            var latexString = model.GetUtilizationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(latexString);
        }

    }
}
