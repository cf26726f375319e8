/*
 * Extends TextBlock with a SubscriptText dependency property whose default is an empty string.
 * Each time that property takes a new value, the static change callback passes it to the
 * SetTextWithSubscript extension, which builds the shown text. Because a change callback fires
 * only on an actual change, nothing is built while the value is still the default.
 */
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UIAddon
{
    public class TextBlockWithSubscript : TextBlock
    {
        public static readonly DependencyProperty SubscriptTextProperty =
        DependencyProperty.Register(
            nameof(SubscriptText),
            typeof(string),
            typeof(TextBlockWithSubscript),
            new PropertyMetadata(string.Empty, OnCurrentReadingChanged));

        public string SubscriptText
        {
            get { return (string)GetValue(SubscriptTextProperty); }
            set { SetValue(SubscriptTextProperty, value); }
        }

        private static void OnCurrentReadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlockWithSubscript = d as TextBlockWithSubscript;

            // The value is read back through the CLR wrapper, which at this point holds the same
            // new value as e.NewValue.
            textBlockWithSubscript.SetTextWithSubscript(textBlockWithSubscript.SubscriptText);
        }
    }
}
