/*
 * Builds the WPF panel for the fire-case torsion stirrup check: a title, the force location for
 * the load combination, and three equation images with tooltips. Unlike the longitudinal panel,
 * the equations come from the nested Section6_3_TorsionStirrups object held by the fire model. The
 * title and location are read from the fire model itself. Everything is done once in the
 * constructor, after InitializeComponent.
 */
using System.Windows.Controls;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire
{
    public partial class FireTorsionStirrupsEquationUC : UserControl
    {
        public FireTorsionStirrupsEquationUC(
            Section6_3_TorsionStirrups_Fire model,
            LoadCombination LoadCombination)
        {
            InitializeComponent();

            Title.Text = model.Description;

            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(
                LoadCombination,
                UnitService.XAxesConverter,
                UnitService.BendingMomentConverter);

            // TED/TRD
            string equation_TorsionUtilization = model.Section6_3_TorsionStirrups.Eq_TorsionUtilization
                .GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

            // The LaTeX string already holds results formatted by the utilization converter, and
            // EquationImageFactory turns it into the image source.
            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(equation_TorsionUtilization);

            UtilizationImage.ToolTip = new TextBlockWithSubscript
            {
                SubscriptText =
                $"T_{{Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.Section6_3_TorsionStirrups.TEd)}" +
                $"\nT_{{Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.Section6_3_TorsionStirrups.TRd)}"
            };

            //6.28
            string equation_TRd = model.Section6_3_TorsionStirrups
                .GetTRdsEquationLatexStringWithResults(UnitService.BendingMomentConverter);
            // TopImage carries the TRds equation and BottomImage the TRdMax equation, and each
            // tooltip comes from its matching method on the nested object.
            TopImage.Source = EquationImageFactory.GetEquationsAsImage(equation_TRd);
            TopImage.ToolTip = model.Section6_3_TorsionStirrups.GetToolTip_TRd_Text();

            //6.30
            string equation3 = model.Section6_3_TorsionStirrups
                .GetTRdMaxEquationLatexStringWithResults(UnitService.BendingMomentConverter);
            BottomImage.Source = EquationImageFactory.GetEquationsAsImage(equation3);
            BottomImage.ToolTip = model.Section6_3_TorsionStirrups.GetToolTip_30_Text();
        }
    }
}
