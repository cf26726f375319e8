/*
 * Shows the fire design parameters of a reduced cross-section calculation: the optional fire
 * modification factor and the charring depths. The constructor copies the notional charring depth
 * and the four per-side effective charring depths from the calculator into subscript text blocks,
 * converting lengths with UnitService.GeometryConverter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelveZa.Timber.DesktopUI.Library.Services;
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FireParametersEquationUC.xaml
    /// </summary>
    public partial class FireParametersEquationUC : UserControl
    {
        public FireParametersEquationUC(Section4_2_2Base reducedTimberSectionCalculator, double? kmodfi)
        {
            InitializeComponent();

            // When a value is given, the factor is shown with two decimals. When it is null, both
            // the subscript block and the plain text block are collapsed, so no empty row is left.
            if (kmodfi != null)
                ModificationFactorTextBlockWithSubscript.SubscriptText = "k_{mod,fi} = " + ((double)kmodfi).ToString("n2");
            else
            {
                ModificationFactorTextBlockWithSubscript.Visibility = Visibility.Collapsed;
                ModificationFactorTextBlock.Visibility = Visibility.Collapsed;
            }

            CharringDepthTextBlockWithSubscript.SubscriptText = "d_{char,n} = " + UnitService.GeometryConverter.GetDisplayString(reducedTimberSectionCalculator.Eq3_2Dchar_n.d_char_n);
            // Each side reads its own Eq4_1 instance, so the left, right, top and bottom depths
            // can differ.
            CharringLeftTextBlockWithSubscript.SubscriptText = "d_{ef,left} = " + UnitService.GeometryConverter.GetDisplayString(reducedTimberSectionCalculator.Eq4_1DefLeft.d_ef);
            CharringRightTextBlockWithSubscript.SubscriptText = "d_{ef,right} = " + UnitService.GeometryConverter.GetDisplayString(reducedTimberSectionCalculator.Eq4_1DefRight.d_ef);
            CharringTopTextBlockWithSubscript.SubscriptText = "d_{ef,top} = " + UnitService.GeometryConverter.GetDisplayString(reducedTimberSectionCalculator.Eq4_1DefTop.d_ef);
            CharringBottomTextBlockWithSubscript.SubscriptText = "d_{ef,bottom} = " + UnitService.GeometryConverter.GetDisplayString(reducedTimberSectionCalculator.Eq4_1DefBottom.d_ef);
        }
    }
}
