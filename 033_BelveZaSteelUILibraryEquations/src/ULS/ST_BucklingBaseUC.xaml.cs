using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Checker.Column;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.UI.Library.Services;
using BelveZa.Steel.UI.Services;
using GarveZa.Library;
using GarveZa.Library.SystemOfUnits;
using GarveZa.Library.Units;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Steel.UI.Library.Equations.ULS
{
    /// <summary>
    /// Interaction logic for ST_BucklingBaseUC.xaml
    /// </summary>
    public partial class ST_BucklingBaseUC : UserControl
    {
        private readonly UnitService _unitService = UnitService.Instance;

        /// <summary>
        /// Private constructor, so it can only be reached from inside this class; the caller
        /// supplies the buckling flag and the message builder.
        /// </summary>
        private ST_BucklingBaseUC(ISteelCalculation model, LoadCombination LoadCombination, bool isProneToBuckling, Func<IUnitConverter<Force>, string> GetMessage)
        {
            InitializeComponent();
            Title.Text = model.Description;

            // Only the header is filled here; the formula images and text rows in the grid are
            // left unset.
            if(isProneToBuckling)
            {
                LocationTextBlock.Text = $"N_{{Ed}} = {_unitService.ForceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd)}, " +
                                         $"{EquationDetailsHelpers.GetLocationString(model, LoadCombination)}";

            }
            else
            {
                // The message is built with the current force converter, so any force quoted in it
                // uses the display unit.
                LocationTextBlock.Text = GetMessage(_unitService.ForceConverter);
                Grid.Visibility = Visibility.Collapsed;
            }
        }


    }
}
