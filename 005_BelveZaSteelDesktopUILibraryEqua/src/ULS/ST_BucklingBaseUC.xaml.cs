using BelveZa.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Equations.Extensions;
using BelveZa.Steel.DesktopUI.Library.Equations.ToolTip;
using BelveZa.Steel.DesktopUI.Library.Models;
using BelveZa.Steel.DesktopUI.Library.Services;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_FlexuralBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_FlexuralBuckling.Interfaces;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_TorsionalBuckling.Interfaces;

using BelveZa.Steel.Library.Models.Interfaces;
using System;

namespace BelveZa.Steel.DesktopUI.Library.Equations.ULS;
public partial class ST_BucklingBaseUC
{
    private readonly UnitService _unitService = UnitService.Instance;
  
    /// <summary>
    /// The caller supplies the prone flag and the message factory, so this constructor stays
    /// independent of the specific buckling check type.
    /// </summary>
    private ST_BucklingBaseUC(ISteelCalculation model, LoadCombination LoadCombination, bool isProneToBuckling, Func<GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Force>, string> GetMessage)
    {
        InitializeComponent();
        Title.Text = model.Description;
        if (isProneToBuckling)
        {
            // Only NEd is shown, taken from the beam section's sectional force rather than from an
            // equation object.
            LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)}, " +

                $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";
        }
        else
        {
            // The message factory receives the force converter so any force it quotes uses the
            // current display units.
            LocationTextBlock.Text = GetMessage(_unitService.ForceConverter);
            Grid.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
