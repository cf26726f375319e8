using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.UI.Library;
using BelveZa.Steel.UI.Library.Equations.ToolTip;
using BelveZa.Steel.UI.Library.Services;
using BelveZa.Steel.UI.Library.UIAddons;
using BelveZa.Steel.UI.Services;

namespace BelveZa.Steel.UI.Library.Equations.Fire
{
    /// <summary>
    /// Interaction logic for FR_LTBBaseUC.xaml
    /// </summary>
    public class FR_LTBBaseUC : UserControl, IComponentConnector
    {
        public StackPanel StackPanel;

        internal TextBlock Title;

        internal TextBlockWithSubscript LocationTextBlock;

        internal Grid Grid;

        internal Image MRdImage;

        internal Image UtilizationImage;

        internal Image AlfaImage;

        internal Image XImage;

        internal Image McrImage;

        private bool _contentLoaded;

        private readonly UnitService _unitService = UnitService.Instance;

        /// <summary>
        /// Buckling resistance for lateral torsional buckling
        /// </summary>
        public FR_LTBBaseUC(FR_LTBBase model, LoadCombination LoadCombination)
        {
            this.InitializeComponent();
            // Title
            this.Title.Text = model.Description;

            // Subtitle
            if (model.IsProneToLTB)
            {
                this.LocationTextBlock.Text = "M_{Ed} = " + this._unitService.BendingMomentConverter
                                                  .GetDisplayString(model.MyEd, true, null, true) +
                                              ", " + EquationDetailsHelpers.GetLocationString(model, LoadCombination);

                // Buckling Resistance
                var equationText = model.Eq_LTBResistance.GetEquationLatexStringWithResults(this._unitService.BendingMomentConverter);
                MRdImage.Source = CalculationDetailsHelper.GetEquationAsImage(equationText, 15);
                // Tooltip
                MRdImage.ToolTip = new IEq_LTBResistanceToolTip(model.Eq_LTBResistance);

                // Utilization
                var utilization = model.Eq4_1_Utilization.GetEquationLatexStringWithResults(this._unitService.UtilizationConverter);
                UtilizationImage.Source = CalculationDetailsHelper.GetEquationAsImage(utilization, 15);
                // Tooltip
                {
                    var values = $"M_{{Ed}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Efid, true, null, true)}\n" +
                                 $"M_{{b,fi,θ,Rd}} = {_unitService.BendingMomentConverter.GetDisplayString(model.Eq4_1_Utilization.Rfid, true, null, true)}";
                    UtilizationImage.ToolTip = new SimpleToolTip(model.Eq4_1_Utilization.EquationNo, values);
                }

                // Alfa value
                var alfa_u = @"\alpha_{LT,fi} = " + Math.Round(model.Eq4_14_Alpha.alpha, 2);
                AlfaImage.Source = CalculationDetailsHelper.GetEquationAsImage(alfa_u, 15);

                // Mcr value
                var myCr = "M_{cr} = " + _unitService.BendingMomentConverter.GetDisplayString(model.Mcr, true, null, true);
                McrImage.Source = CalculationDetailsHelper.GetEquationAsImage(myCr, 15);

                // X value
                var x_u = @"\chi_{LT,fi} = " + Math.Round(model.Eq4_12_ChiLT.chiLt_fi, 2);
                XImage.Source = CalculationDetailsHelper.GetEquationAsImage(x_u, 15);

            }
            else
            {
                LocationTextBlock.Text = model.GetMessage(_unitService.BendingMomentConverter);
                Grid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.3.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            var resourceLocator = new Uri("/BelveZa.Steel.UI.Library;component/equations/fire/fr_ltbbaseuc.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.3.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.StackPanel = (StackPanel)target;
                    return;
                case 2:
                    this.Title = (TextBlock)target;
                    return;
                case 3:
                    this.LocationTextBlock = (TextBlockWithSubscript)target;
                    return;
                case 4:
                    this.Grid = (Grid)target;
                    return;
                case 5:
                    this.MRdImage = (Image)target;
                    return;
                case 6:
                    this.UtilizationImage = (Image)target;
                    return;
                case 7:
                    this.AlfaImage = (Image)target;
                    return;
                case 8:
                    this.XImage = (Image)target;
                    return;
                case 9:
                    this.McrImage = (Image)target;
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }
    }
}
