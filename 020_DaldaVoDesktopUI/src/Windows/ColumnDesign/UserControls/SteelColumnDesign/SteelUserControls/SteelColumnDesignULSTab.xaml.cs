using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;
using BelveZa.Steel.Library.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DaldaVo.DesktopUI.Windows.ColumnDesign.UserControls.SteelColumnDesign.SteelUserControls
{
    /// <summary>
    /// Interaction logic for SteelColumnDesignULSTab.xaml
    /// </summary>
    public partial class SteelColumnDesignULSTab : UserControl
    {
        /// <summary>
        /// Raised with the edited model clone as sender, only when the dialog is confirmed.
        /// </summary>
        public event EventHandler<EventArgs> LoadCombinationsEvent;

        private LoadCombination _SelectedLoadCombination;

        private DaldaVoModel _model;
        private DaldaVoSteelResult _result;

        public SteelColumnDesignULSTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilt on every read and never change-notified, so the ComboBox sees new entries only
        /// through RefreshLoadCombinationComboBox. The governing entry is added only with two or
        /// more combinations; with one, index 0 is that combination itself.
        /// </summary>
        public List<string> LoadCombinationOptions
        {
            get
            {
                List<string> items = new List<string>();
                if (_model != null)
                {
                    var combinations = _model.ULSLoadCombinations.ToList();
                    if (combinations.Count() > 1)
                    {
                        items.Add("Governing Load Combinations");
                    }

                    foreach (LoadCombination combination in combinations)
                    {
                        items.Add(combination.Name);
                    }
                }

                return items;
            }
        }

        public string SelectedLoadCombination
        {
            get
            {
                return _SelectedLoadCombination?.Name;
            }
            set
            {

                // Index 0 always maps to null, meaning governing equations, even when it holds the
                // single real combination. First() throws if no combination has this name; with
                // duplicate names the first wins.
                if (LoadCombinationBox.SelectedIndex != 0 && value != null)
                {
                    _SelectedLoadCombination = _model?.ULSLoadCombinations.Where(item => item.Name == value).First();
                }
                else
                {
                    _SelectedLoadCombination = null;
                }

                // Runs on every selection change, including the self-assignment in
                // RefreshLoadCombinationComboBox.
                SetEquations();
            }
        }

        internal void SetModel(DaldaVoModel model)
        {
            _model = model;
            RefreshLoadCombinationComboBox();
            licenseErrorMessage.SetModel(model);
        }

        internal void SetResult(DaldaVoSteelResult result)
        {
            _result = result;
            SetEquations();
            if (_model != null)
                licenseErrorMessage.SetModel(_model, result);
        }

        void RefreshLoadCombinationComboBox()
        {
            // Both targets are re-read by hand because LoadCombinationOptions raises no change
            // notification.
            LoadCombinationBox.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();
            LoadCombinationBox.GetBindingExpression(Selector.SelectedItemProperty).UpdateTarget();

            // Selecting index 0 goes through the TwoWay binding into the setter. Otherwise the
            // current name is reassigned so it is looked up in the new model and the equations are
            // rebuilt.
            if (LoadCombinationBox.SelectedIndex < 0 && LoadCombinationBox.Items.Count > 0)
            {
                LoadCombinationBox.SelectedIndex = 0;
            }
            else
            {
                SelectedLoadCombination = SelectedLoadCombination;
            }
        }

        void SetEquations()
        {
            IEnumerable<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)> list = GetLoadCombinationDesignEquations();
            // Shown in equation-number order, whichever path produced the list.
            list = list.OrderBy(d => d.calc.EquationNo).ToList();
            SetErrorLoadCombinationsVisibility();

            CalsculationStack.SetEquationList(list);

        }

        void SetErrorLoadCombinationsVisibility()
        {
            if (_model == null || _model.ShowULSLoadCombinationsWarning())
            {
                LoadCombinationsError.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden, not Collapsed, so the button row keeps its layout.
                LoadCombinationsError.Visibility = Visibility.Hidden;
            }
        }

        List<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)> GetLoadCombinationDesignEquations()
        {
            // No result yet gives an empty list, not an exception.
            if (_result == null)
                return new List<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)>();

            if (SelectedLoadCombination == null)
                return _result
                    .GetULSDesignEquations()
                    .ToList();

            ULSSteelLoadCombinationResult loadCombination = _result
                .ULSLoadCombinationResults
                .FirstOrDefault(item => item.LoadCombination.Name == SelectedLoadCombination);

            // A selected name with no matching result means the result and the model disagree;
            // this throws instead of showing a partial list.
            if (loadCombination == null)
                throw new Exception("Could not find ULSSteelLoadCombinationResult");

            var list = new List<(ISteelCalculation calc, BelveZa.Library.Models.LoadCombination lc)>();

            foreach (ISteelCalculation calc in loadCombination.GetDesignEquations())
            {
                // Each equation gets a new LoadCombination that carries only the selected name.
                list.Add((calc, new BelveZa.Library.Models.LoadCombination
                {
                    Name = SelectedLoadCombination,
                }));
            }

            return list;
        }

        void LoadCombinationsButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog edits a clone, so cancelling leaves _model untouched; _model is not
            // replaced here either.
            var modelClone = (DaldaVoModel)_model.Clone();
            var lcWindow = new LoadCombinationsWindow(modelClone, LoadCombinationType.UltimateLimitState)
            {
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            if (lcWindow.ShowDialog().GetValueOrDefault())
            {
                LoadCombinationsEvent?.Invoke(lcWindow.Model, e);
            }
        }
    }
}
