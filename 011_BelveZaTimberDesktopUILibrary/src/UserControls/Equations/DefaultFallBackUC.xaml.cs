/*
 * Stands in for a calculation that has no detailed equation view. It shows the description, a
 * fixed notice, and the utilization equation rendered as an image.
 */
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Timber.Library.Models;
using System.Windows;
using System.Windows.Controls;
using BelveZa.Timber.DesktopUI.Library.Services;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations
{
    /// <summary>
    /// Interaction logic for DefaultFallBackUC.xaml
    /// </summary>
    public partial class DefaultFallBackUC : UserControl
    {
        public DefaultFallBackUC(ITimberCalculation model)
        {
            InitializeComponent();
            Title.Text = model.Description;
            DefaultText.Text = "Calculation details not available";
            // The utilization LaTeX is filled with results through the UnitService converter
            // before the factory turns it into an image.
            var latexString = model.GetUtilizationLatexStringWithResults(UnitService.UtilizationConverter);
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(latexString);
        }
    }
}
