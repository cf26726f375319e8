/*
 * A DataGrid text column that displays each cell as a bound TextBlock and edits it in a bound
 * TextBox, which can sit beside a button that raises InternalButtonClick. Both element builders
 * reuse the column's Binding and attach a watermark when PlaceHolderText is non-empty. When a cell
 * enters edit mode, PrepareCellForEdit searches the editing element's visual tree for the TextBox,
 * focuses it, and either seeds it with the typed text or selects everything. Key presses in the
 * editor are passed to DataGridTabControl together with the owning grid.
 */
using ZenraTor.WPF.Library.Controls;
using ZenraTor.WPF.Library.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace ZenraTor.WPF.Library.UserControls.DataGrid
{
    public class ValnenexTextWithButtonColumn : DataGridTextColumn, IDaldaVo
    {
        public bool IsAdvanced { get; set; } = true;
        public bool IsSimple { get; set; } = true;
        public event RoutedEventHandler InternalButtonClick;

        public ValnenexTextWithButtonColumn()
        {
            // Assign a custom header template selector
            HeaderTemplateSelector = new SubscriptDataTemplateSelector();

            // Create and set the custom style for the column header
            var headerStyle = new Style(typeof(DataGridColumnHeader));
            // Assigning HeaderStyle replaces the whole style, so a HeaderStyle set later, for
            // example from markup, drops this centering.
            headerStyle.Setters.Add(new Setter(DataGridColumnHeader.HorizontalContentAlignmentProperty, HorizontalAlignment.Center));
            this.HeaderStyle = headerStyle;
        }

        public string PlaceHolderText { get; set; }
        public object ButtonContent { get; set; }
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GetTextBoxFrameworkElement(dataItem);
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return GetTextBlockFrameworkElement(dataItem);
        }

        private FrameworkElement GetTextBlockFrameworkElement(object dataItem)
        {
            var textBlock = new TextBlock()
            {
                TextAlignment = TextAlignment.Left,
                Text = dataItem.ToString()
            };
            // Only a plain Binding is accepted; a missing binding or any other BindingBase type
            // throws when the cell is built. SetBinding then replaces the Text set from
            // dataItem.ToString().
            Binding b = Binding as Binding;
            if (b == null)
            {
                throw new Exception("ValnenexTextColumn binding not set");
            }
            textBlock.SetBinding(TextBlock.TextProperty, b);
            if (!string.IsNullOrEmpty(PlaceHolderText))
            {
                WatermarkService.Attach(textBlock, PlaceHolderText);
            }
            return textBlock;
        }

        private FrameworkElement GetTextBoxFrameworkElement(object dataItem)
        {
            var textBox = new TextBox()
            {
                TextAlignment = TextAlignment.Left,
                Text = dataItem.ToString()
            };
            Binding b = Binding as Binding;
            if (b == null)
            {
                throw new Exception("ValnenexTextColumn binding not set");
            }
            textBox.SetBinding(TextBox.TextProperty, b);
            if (!string.IsNullOrEmpty(PlaceHolderText))
            {
                WatermarkService.Attach(textBox, PlaceHolderText);
            }

            textBox.PreviewKeyDown += TabControl_KeyDown;

           

            // If either the content or a subscriber is missing, the bare TextBox becomes the
            // editing element, so handlers must be attached before the cell enters edit mode.
            if (ButtonContent == null || InternalButtonClick == null) return textBox;
            var panel = new DockPanel() { LastChildFill = true };
            var button = new Button
            {
                Content = ButtonContent,
                VerticalAlignment = VerticalAlignment.Center,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            button.Click += (s, e) =>
            {
                // Marking the Click handled stops it from bubbling on to the cell and grid
                // handlers.
                e.Handled = true;
                InternalButtonClick?.Invoke(s, e);
            };

            // The button is added first and docked right, so the TextBox, as the last child, fills
            // the remaining width under LastChildFill.
            panel.Children.Add(button);
            panel.Children.Add(textBox);
            DockPanel.SetDock(textBox, Dock.Left);
            DockPanel.SetDock(button, Dock.Right);

            return panel;
        }



        private void TabControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox tb)
            {
                // DataGridOwner is passed so the helper can act on the grid as a whole rather than
                // only on this TextBox.
                DataGridTabControl.TextBoxArrowTab(tb, DataGridOwner, e);
            }
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            // The editing element is either the TextBox itself or the DockPanel wrapping it, and
            // FindChild covers both because it tests the root first.
            var textbox = this.FindChild<TextBox>(editingElement);
            if (textbox != null)
            {
                textbox.Focus();
                // If editing began by typing, the typed text replaces the cell content and the
                // caret goes to the end, so typing "7" leaves "7" with the caret after it. Other
                // triggers, such as F2, select all existing text.
                if (editingEventArgs is TextCompositionEventArgs t)
                {
                    textbox.Text = t.Text;
                    textbox.Select(textbox.Text.Length, 0);
                }
                else
                {
                    textbox.SelectAll();
                }
            }
            return null;
        }
        /// <summary>
        /// A depth-first, pre-order search that returns the first element of type T, or null if
        /// none is found.
        /// </summary>
        private T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            //check if this object is the parent
            //if so return it
            if (parent is T p)
            {
                return p;
            }

            //get count of child of the parent passed in
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                //create DependencyObject from the child
                var child = VisualTreeHelper.GetChild(parent, i);

                //search the child and all of its children
                T correctlyTyped = FindChild<T>(child);

                //if the result isn't null, the correct type was found
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }
            }

            return null;
        }
    }
}
