/*
 * Builds a WPF panel for the fire-case longitudinal torsion check. It shows a title, the location
 * of the sectional force for the given load combination, and two equation images rendered from
 * LaTeX strings. All work happens once in the constructor. The fire model is read through the
 * Section6_3_TorsionLongitudinal type, and UnitService converters format every value.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using System.Windows.Controls;
using BelveZa.Library.Models;
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire
{
    public partial class FireTorsionLongitudinalEquationUC : UserControl
    {
        public FireTorsionLongitudinalEquationUC(
            Section6_3_TorsionLongitudinal_Fire model,
            LoadCombination LoadCombination)
        {
            // Must run first, because the named elements Title, LocationTextBlock and the images
            // are created here and are null before it.
            InitializeComponent();

            // The explicit cast reads the fire model through Section6_3_TorsionLongitudinal, as
            // the equation calls below also do.
            Title.Text = ((Section6_3_TorsionLongitudinal)model).Description;

            LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(
                LoadCombination,
                UnitService.XAxesConverter,
                UnitService.BendingMomentConverter);

            // TED/TRD
            string equation_TorsionUtilization = ((Section6_3_TorsionLongitudinal)model).Eq_TorsionUtilization
                .GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

            UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(equation_TorsionUtilization);

            // Doubled braces in the interpolated strings emit literal braces, so the tooltip reads
            // T_{Ed}=… and T_{Rd}=… for TextBlockWithSubscript, with both moments formatted by the
            // bending-moment converter.
            UtilizationImage.ToolTip = new TextBlockWithSubscript
            {
                SubscriptText =
                $"T_{{Ed}}={UnitService.BendingMomentConverter.GetDisplayString(((Section6_3_TorsionLongitudinal)model).TEd)}" +
                $"\nT_{{Rd}}={UnitService.BendingMomentConverter.GetDisplayString(((Section6_3_TorsionLongitudinal)model).TRd)}"
            };

            //6.29
            string equation_TRd = ((Section6_3_TorsionLongitudinal)model)
                .GetTRdEquationLatexStringWithResults(UnitService.BendingMomentConverter);
            TRdImage.Source = EquationImageFactory.GetEquationsAsImage(equation_TRd);
            TRdImage.ToolTip = model.GetToolTipText();
        }
    }
}
