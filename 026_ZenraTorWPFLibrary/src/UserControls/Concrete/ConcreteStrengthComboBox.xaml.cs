/*
 * Drives a combo box whose items hold check boxes for concrete strength classes, so several
 * classes can be picked at once. Reading the selection ignores the item list and instead tests
 * fourteen named check boxes in a fixed order, while SetTheSelectedOptions walks the items and
 * matches each check box's TextBlock text. MultiLoadCombinationsText is built fresh from the
 * checked boxes on every read, and a PropertyChanged for it is raised after setting options and
 * from the check-box handler. The SelectionChanged handler clears the selection and keeps the
 * drop-down open, so picking an item does not close the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZenraTor.WPF.Library.UserControls.Concrete
{
    /// <summary>
    /// Interaction logic for ConcreteStrengthComboBox.xaml
    /// </summary>
    public partial class ConcreteStrengthComboBox : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Joins the checked labels with ';' and trims the trailing separator: with C20 and C30
        /// checked, the loop gives "C20;C30;" and the result is "C20;C30". With nothing checked, it
        /// stays "".
        /// </summary>
        public string MultiLoadCombinationsText
        {
            get
            {
                string text = "";
                var options = GetSelectedConcreteStrength();
                foreach (string option in options)
                {
                    text += option + ";";
                }

                if (text.Length > 2)
                {
                    text = text.Remove(text.Length - 1, 1);
                }

                return text;
            }
        }

        /// <summary>
        /// Set the selected options of the combobox.
        /// </summary>
        public void SetSelectedOptions(List<string>? selectedOptions)
        {
            SetTheSelectedOptions(selectedOptions);
        }

        /// <summary>
        /// Get the options from the combobox.
        /// </summary>
        public bool GetConcreteStrengthOptions(out List<string> output)
        {
            // Any list already in output is replaced. With nothing checked, the method returns
            // false and output is an empty list.
            output = new List<string>();
            output = GetSelectedConcreteStrength();
            if (!output.Any())
                return false;
            output = output.Distinct().ToList();
            return true;
        }


        /// <summary>
        /// Set the selected options of the combobox.
        /// </summary>
        private void SetTheSelectedOptions(List<string>? selectedOptions)
        {

            // Null is treated as an empty list, which leads to the C30 fallback below.
            selectedOptions ??= new List<string>();

            // Only ComboBoxItem → CheckBox → TextBlock items are examined, and a box is matched by
            // exact, case-sensitive text. Boxes not named in the list keep their current state, so
            // nothing is unchecked here.
            foreach (var v in MultiLoadCombinationsBox.Items)
            {

                if (v is ComboBoxItem item)
                {

                    if (item.Content is CheckBox checkbox)
                    {

                        var nameElement = checkbox.Content;

                        if (nameElement is TextBlock text)
                        {
                            if (selectedOptions.Any(x => x.Equals(text.Text)))
                            {
                                checkbox.IsChecked = true;
                            }
                        }
                    }
                }
            }

            // Fallback: an empty list, or a single entry equal to "custom" in any letter case,
            // checks C30. For example, ["Custom"] checks C30, but ["C20"] or ["custom", "C20"] do
            // not.
            if (selectedOptions.Count() <= 1)
            {
                if (!selectedOptions.Any() || selectedOptions.Any(item => item.ToLower() == "custom"))
                {
                    C30Check.IsChecked = true;
                }
            }

            // The text is computed on read, so this notification is what makes bound views re-read
            // it.
            OnPropertyChanged(nameof(MultiLoadCombinationsText));
        }


        /// <summary>
        /// Gets the selected options from the combobox.
        /// </summary>
        private List<string> GetSelectedConcreteStrength()
        {
            // Labels always come out in ascending order from C12 to C90, whatever order the boxes
            // were checked in. Only IsChecked == true counts, so null (indeterminate) is left out.
            List<string> output = new();
            if (C12Check.IsChecked == true)
            {
                output.Add("C12");
            }
            if (C16Check.IsChecked == true)
            {
                output.Add("C16");
            }
            if (C20Check.IsChecked == true)
            {
                output.Add("C20");
            }
            if (C25Check.IsChecked == true)
            {
                output.Add("C25");
            }
            if (C30Check.IsChecked == true)
            {
                output.Add("C30");
            }
            if (C35Check.IsChecked == true)
            {
                output.Add("C35");
            }
            if (C40Check.IsChecked == true)
            {
                output.Add("C40");
            }
            if (C45Check.IsChecked == true)
            {
                output.Add("C45");
            }
            if (C50Check.IsChecked == true)
            {
                output.Add("C50");
            }
            if (C55Check.IsChecked == true)
            {
                output.Add("C55");
            }
            if (C60Check.IsChecked == true)
            {
                output.Add("C60");
            }
            if (C70Check.IsChecked == true)
            {
                output.Add("C70");
            }
            if (C80Check.IsChecked == true)
            {
                output.Add("C80");
            }
            if (C90Check.IsChecked == true)
            {
                output.Add("C90");
            }

            return output;
        }



        public event EventHandler<EventArgs>? SelectedChangedEvent;

        private void ReportChange()
        {
            SelectedChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public ConcreteStrengthComboBox()
        {
            InitializeComponent();
        }




        #region INotifyPropertyChanged Members
        /// <summary>
        ///     Event raised when a property on the page is changed.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        ///     Called when a property on this class is changed.  This will raise a 
        ///     property changed event that is watched by the 
        ///     XAML to automatically update values that have been changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that was changed.</param>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Raises the PropertyChanged notification for the text first, then SelectedChangedEvent,
        /// which carries no details; listeners re-read the selection themselves.
        /// </summary>
        private void MultiLoadCombinationsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            OnPropertyChanged(nameof(MultiLoadCombinationsText));
            ReportChange();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // Marking the event handled stops the selection change from bubbling to parent
            // elements.
            e.Handled = true;

            // Resetting to -1 leaves no item shown as selected. It also raises SelectionChanged
            // again, and that run only reopens the drop-down.
            if (comboBox.SelectedIndex != -1)
                comboBox.SelectedIndex = -1;
            comboBox.IsDropDownOpen = true;    
        }
    }
}
