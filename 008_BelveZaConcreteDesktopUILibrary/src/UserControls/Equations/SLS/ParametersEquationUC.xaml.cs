/*
 * Shows two equations as images: the final creep coefficient from an AnnexB model and the
 * shrinkage strain from a shrinkage model. For each, the equation's LaTeX string with results is
 * formatted through its own converter, rendered at size 15 in Segoe UI, and given a tooltip built
 * from the same model.
 */
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using EvmeLia.Migradoc.Library.Factories;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.SLS
{
    /// <summary>
    /// Interaction logic for ParametersEquationUC.xaml
    /// </summary>
    public partial class ParametersEquationUC : UserControl
    {
        /// <summary>
        /// Formats the shrinkage strain result with at most three decimals and at least four
        /// significant figures. Only the shrinkage equation uses it.
        /// </summary>
        private readonly IUnitConverter<Number> ShrinkageConverter = new UnitConverter<Number>()
        {
            Name = "Shrinkage",
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = (Number)0,
                MaximumNumbersOfDecimals = 3,
                MinimumSignificantFigures = 4
            }
        };
        /// <summary>
        /// Formats the creep result with fewer digits than the shrinkage converter: at most two
        /// decimals and at least three significant figures.
        /// </summary>
        private readonly IUnitConverter<Number> FinalCreepConverter = new UnitConverter<Number>()
        {
            Name = "Final creep",
            SelectedUnit = new UnitSettings<Number>()
            {
                DefaultUnit = (Number)1,
                MaximumNumbersOfDecimals = 2,
                MinimumSignificantFigures = 3
            }
        };
        public ParametersEquationUC(AnnexB finalModel, Section3_1_4_ShrinkageStrain ShrinkageModel)
        {
            // Must run first, so the named text and image elements exist before they are assigned.
            InitializeComponent();

            FinalText.Text = "Final creep coefficient";
            string ShowingFinalCreepEquation = finalModel.EqB_1.GetEquationLatexStringWithResults(FinalCreepConverter);
            FinalImage.Source = EquationImageFactory.GetEquationsAsImage(ShowingFinalCreepEquation, 15.0, "Segoe UI");
            FinalImage.ToolTip = new Tooltip.SLSTooltip.AnnexBTooltip(finalModel);

            ShrinkageText.Text = "Shrinkage strain";
            string EmodString = ShrinkageModel.Eq3_8_Epsilon_cs.GetEquationLatexStringWithResults(this.ShrinkageConverter);
            ShrinkageImage.Source = EquationImageFactory.GetEquationsAsImage(EmodString, 15.0, "Segoe UI");
            ShrinkageImage.ToolTip = new Tooltip.SLSTooltip.Section3_1_4_ShrinkageStrainToolTip(ShrinkageModel);
        }
    }
}
