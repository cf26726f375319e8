/*
 * Builds a two-column table of fire parameters at run time. The model-taking constructor loads the
 * XAML first and then calls SetFireParameters, because FireParametersPanel exists only after
 * InitializeComponent. For each tuple the calculator returns, SetFireParameters adds an
 * auto-height grid row with the description in column 0 and a subscripted "symbol = value" line in
 * column 1.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire
{
    public partial class FireParametersEquationUC : UserControl
    {
        public FireParametersEquationUC()
        {
        }

        public FireParametersEquationUC(IDamagedZonesCalculator model)
        {
            InitializeComponent();
            SetFireParameters(model);
        }

        public void SetFireParameters(IDamagedZonesCalculator damagedZonesCalculator)
        {
            
            // Each tuple is read as description, symbol and value, and the value is formatted
            // through UnitService.GeometryConverter.
            var fireParamaters = damagedZonesCalculator.GetDisplayParameters();

            // Placement starts at row 1, so row 0 of the grid never holds an entry. With three
            // parameters, the entries land in rows 1, 2 and 3.
            int rowNumber = 1;
            foreach (var fireParamater in fireParamaters)
            {
                string descriptionText = fireParamater.Item1;
                string parameterText = fireParamater.Item2;
                double parameterValue = fireParamater.Item3;

                // Rows and children are only appended, so a second call adds a second set rather
                // than replacing the first.
                FireParametersPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var descriptionTextBlock = new TextBlock {Text = descriptionText, VerticalAlignment = VerticalAlignment.Center };
                var parameterTextBlockWithSubscript = new UIAddon.TextBlockWithSubscript { SubscriptText = $@"{parameterText} = {UnitService.GeometryConverter.GetDisplayString(parameterValue, true)}", VerticalAlignment = VerticalAlignment.Center };

                FireParametersPanel.Children.Add(descriptionTextBlock);
                Grid.SetRow(descriptionTextBlock, rowNumber);
                Grid.SetColumn(descriptionTextBlock,0);

                FireParametersPanel.Children.Add(parameterTextBlockWithSubscript);
                Grid.SetRow(parameterTextBlockWithSubscript, rowNumber);
                Grid.SetColumn(parameterTextBlockWithSubscript,1);
                rowNumber++;
            }
        }
    }
}
