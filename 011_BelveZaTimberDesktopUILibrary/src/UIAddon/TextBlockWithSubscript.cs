/*
 * A TextBlock whose SubscriptText property, each time it changes, is passed to the
 * SetTextWithSubscript extension to rebuild the shown text.
 */
using BelveZa.Timber.DesktopUI.Library.Extensions;
using System.Windows;

namespace BelveZa.Timber.DesktopUI.Library.UIAddon
{
    internal class TextBlockWithSubscript : System.Windows.Controls.TextBlock
    {
        public static readonly DependencyProperty SubscriptTextProperty
        = DependencyProperty.Register("SubscriptText", typeof(string), typeof(TextBlockWithSubscript), new PropertyMetadata(string.Empty, OnCurrentReadingChanged));

        public string SubscriptText
        {
            get { return (string)GetValue(SubscriptTextProperty); }
            set { SetValue(SubscriptTextProperty, value); }
        }


        /// <summary>
        /// WPF calls this only when the effective value changes, so the empty default alone never
        /// triggers it.
        /// </summary>
        private static void OnCurrentReadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as TextBlockWithSubscript;
            uc.SetTextWithSubscript(uc.SubscriptText);
        }

    }
}
