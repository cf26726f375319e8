/*
 * Fills a panel for the minimum-capacity check under biaxial bending. It shows the title, the load
 * location and the utilization equation image with an MEd/MRd tooltip, then design and resisting
 * moment lines read from four section calculators, one for each axis and sign. Every value is
 * formatted through the UnitService converters, and the equation image is rendered from a LaTeX
 * string that includes the results.
 */
using EvmeLia.Migradoc.Library.Factories;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Library.Models;
using System.Windows.Controls;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.Services;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS;

/// <summary>
/// Interaction logic for BiaxialBendingAndAxialForceMinimumCapacityUC.xaml
/// </summary>
public partial class BiaxialBendingAndAxialForceMinimumCapacityUC : UserControl
{
    public BiaxialBendingAndAxialForceMinimumCapacityUC(BiaxialBendingAndAxialForceMinimumCapacity model, LoadCombination loadCombination)
    {
        InitializeComponent();
        Title.Text = model.Description;
        // Unlike the bending panel, no bending-moment converter is passed for the location text.
        LocationTextBlock.SubscriptText = model.GetSectionalForceLocationString(loadCombination,
            UnitService.XAxesConverter,
            UnitService.ForceConverter);

        string equationString = model.Eq_BendingUtilization.GetEquationLatexStringWithResults(UnitService.UtilizationConverter);

        UtilizationImage.Source = EquationImageFactory.GetEquationsAsImage(equationString);

        UtilizationImage.ToolTip = new TextBlockWithSubscript
        {
            SubscriptText =
                $"M_{{Ed}}={UnitService.BendingMomentConverter.GetDisplayString(model.Eq_BendingUtilization.MEd)}" +
                $"\nM_{{Rd}}={UnitService.BendingMomentConverter.GetDisplayString(model.Eq_BendingUtilization.MRd)}",
        };




        // The minimum design moments for both axes come only from the loads of the
        // positive-direction calculators.
        var MyEdMin = $"M_{{y,Ed,min}}={UnitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMyPos.Loads.MTotal)}";
        MyEdMinText.SubscriptText = MyEdMin;

        var MzEdMin = $"M_{{z,Ed,min}}={UnitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMzPos.Loads.MTotal)}";
        MzEdMinText.SubscriptText = MzEdMin;

        var MyRdPos = $"M_{{y,Rd,pos}}={UnitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMyPos.GetReactions().MTotal)}";
        MyRdPosText.SubscriptText = MyRdPos;

        // The negative-direction resistances are negated before display, so a reaction MTotal of
        // -45 is shown as 45.
        var MyRdNeg = $"M_{{y,Rd,neg}}={UnitService.BendingMomentConverter.GetDisplayString(-model.ConcreteSectionCalculatorMyNeg.GetReactions().MTotal)}";
        MyRdNegText.SubscriptText = MyRdNeg;

        var MzRdPos = $"M_{{z,Rd,pos}}={UnitService.BendingMomentConverter.GetDisplayString(model.ConcreteSectionCalculatorMzPos.GetReactions().MTotal)}";
        MzRdPosText.SubscriptText = MzRdPos;

        var MzRdNeg = $"M_{{z,Rd,neg}}={UnitService.BendingMomentConverter.GetDisplayString(-model.ConcreteSectionCalculatorMzNeg.GetReactions().MTotal)}";
        MzRdNegText.SubscriptText = MzRdNeg;


    }


}
