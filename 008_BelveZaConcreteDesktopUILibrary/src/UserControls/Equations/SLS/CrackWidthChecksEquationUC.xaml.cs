/*
 * Builds the crack-width check panel for one Section7_3_4 result and one load combination. It
 * fills the title and location text, labels the section from its wk value, and renders LaTeX
 * strings from the model into images through EquationImageFactory. Only a section with wk above
 * zero gets the Eq7_8 equation image and the detailed cracked tooltip, while the utilization image
 * is drawn in every case.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Tooltip.SLSTooltip;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.SLS;

/// <summary>
/// Interaction logic for CrackWidthChecksEquationUC.xaml
/// </summary>
public partial class CrackWidthChecksEquationUC : UserControl
{
    public CrackWidthChecksEquationUC(Section7_3_4 model, LoadCombination loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination, XAxesConverter, ForceConverter, BendingMomentConverter);
        // The two checks cover zero and positive wk; a negative wk matches neither, so
        // CrackTextBlock keeps whatever the XAML gives it.
        if (model.wk == 0)
        {
            CrackTextBlock.Text = "Uncracked";
        }

        if (model.wk > 0)
        {
            CrackTextBlock.Text = "Cracked";
            string latex = model.Eq7_8.EquationLatexString;
            MRdImage.Source = EquationImageFactory.GetEquationsAsImage(latex);
            MRdImage.ToolTip = new Section7_3_4CrackedToolTip(model);
        }

        string latex2 = model.GetCrackWidthUtilizationLatexStringWithResults(UnitService.GeometryConverter);
        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(latex2);
    }
}
