using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using LoadCombination = BelveZa.Concrete.Library.Models.LoadCombination;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.ConcreteColumnDesign.ConcreteUserControls
{
    /// <summary>
    /// Interaction logic for ConcreteColumnDesignALSTab.xaml
    /// </summary>
    public partial class ConcreteColumnDesignALSTab : UserControl
    {
        public ConcreteColumnDesignALSTab()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs>? LoadCombinationsEvent;

        #region Dropdown properties

        public List<string> LoadCombinationOptions
        {
            get
            {
                List<string> upwardLoadCombinations = new();

                if (_model != null)
                {
                    var loadcombinations = _model.ALSLoadCombinations.ToList();
                    if (loadcombinations.Count() > 1)
                    {
                        upwardLoadCombinations.Add("Governing Load Combinations");
                    }

                    foreach (var loadcombination in loadcombinations)
                    {
                        upwardLoadCombinations.Add(loadcombination.Name);
                    }
                }

                return upwardLoadCombinations;
            }
        }

        private DaldaVo.Library.Models.LoadCombinations.LoadCombination? _SelectedLoadCombination;
        /// <summary>
        /// Index 0 stands for "Governing Load Combinations" only when there is more than one
        /// combination. With a single combination its name sits at index 0, so choosing it still
        /// clears the selection and shows the governing equations.
        /// </summary>
        public string? SelectedLoadCombination
        {
            get => _SelectedLoadCombination?.Name;
            set
            {
                if (LoadCombinationBox.SelectedIndex != 0 && value != null)
                {
                    // First() throws if no ALS combination has this name, so the name must come
                    // from the current model. When _model is null the selection is cleared
                    // instead.
                    _SelectedLoadCombination = _model?.ALSLoadCombinations.Where(item => item.Name == value).First();
                }
                else
                {
                    _SelectedLoadCombination = null;
                }

                SetEquations();
            }
        }

        #endregion Dropdown properties

        #region Model - Result

        DaldaVoModel? _model;
        DaldaVoConcreteResult? _result;

        internal void SetModel(DaldaVoModel model)
        {
            this._model = model;
            RefreshLoadCombinationComboBox();
            this.licenseErrorMessage.SetModel(model);
        }

        internal void SetResult(DaldaVoConcreteResult? result)
        {
            this._result = result;
            SetEquations();

            if (_model != null) this.licenseErrorMessage.SetModel(_model, _result);
        }

        #endregion Model - Result

        #region Methods

        private void RefreshLoadCombinationComboBox()
        {
            // Both bindings are refreshed by hand because LoadCombinationOptions is computed and
            // raises no change notification.
            LoadCombinationBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();
            LoadCombinationBox.GetBindingExpression(Selector.SelectedItemProperty).UpdateTarget();

            // After a refresh that finds no matching item, the first option is picked so the list
            // is never left empty of a choice while items exist.
            if (LoadCombinationBox.SelectedIndex < 0 && LoadCombinationBox.Items.Count > 0)
            {
                LoadCombinationBox.SelectedIndex = 0;
            }
            else
            {
                // Assigning the property to itself reruns the setter, so the selection is resolved
                // against the new model and the equations are rebuilt.
                SelectedLoadCombination = SelectedLoadCombination;
            }
        }

        private void SetEquations()
        {
            IEnumerable<(IConcreteCalculation, LoadCombination)>? designEquations = GetLoadCombinationDesignEquations();
            // Equations are shown in order of equation number, whether they come from all
            // combinations or from one.
            designEquations = designEquations.OrderBy(d => d.Item1.EquationNo).ToList();

            SetErrorLoadCombinationsVisibility();

            CalsculationStack.SetModel(designEquations.Select(d => (d.Item1, (BelveZa.Library.Models.LoadCombination)d.Item2!)));

            CalsculationStack.UpdateLayout();
        }
        private void SetErrorLoadCombinationsVisibility()
        {
            // The warning also shows while no model is set.
            if (this._model == null || _model.ShowALSLoadCombinationsWarning())
            {
                LoadCombinationsError.Visibility = Visibility.Visible;
            }
            else
            {
                LoadCombinationsError.Visibility = Visibility.Collapsed;
            }
        }

        private List<(IConcreteCalculation, LoadCombination)> GetLoadCombinationDesignEquations()
        {
            if (_result == null) return new List<(IConcreteCalculation, LoadCombination)>();

            // A null selection means the governing equations across all ALS combinations.
            if (SelectedLoadCombination == null)
            {
                return _result.GetALSDesignEquations().ToList();
            }

            var resultItem = _result.ALSLoadCombinationResults
                .FirstOrDefault(item => item.LoadCombination.Name == SelectedLoadCombination);

            // A selected name with no matching result means the result is out of step with the
            // model, and this is treated as an error.
            if (resultItem == null) throw new Exception("Could not find ALSConcreteLoadCombinationResult");

            var output = new List<(IConcreteCalculation, LoadCombination)>();
            foreach (var x in resultItem.GetDesignEquations())
            {
                // Each equation is paired with a new LoadCombination that carries only the
                // selected name.
                output.Add((x, new LoadCombination() { Name = SelectedLoadCombination }));
            }

            return output;
        }
        private void LoadCombinationsButton_Click(object sender, RoutedEventArgs e)
        {
            // The editor works on a clone, so cancelling leaves the current model unchanged. This
            // handler needs SetModel to have been called first.
            var modelClone = (DaldaVoModel)_model!.Clone();

            var dlg = new LoadCombinationsWindow(modelClone, LoadCombinationType.ALS)
            {
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            if (dlg.ShowDialog() == true)
            {
                // The edited model is passed as the sender. Listeners must apply it, and this tab
                // is refreshed through SetModel.
                LoadCombinationsEvent?.Invoke(dlg.Model, e);
            }
        }

        #endregion Methods
    }
}
