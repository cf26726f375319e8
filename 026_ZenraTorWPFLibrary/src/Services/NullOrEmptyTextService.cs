/*
 * Shows a placeholder adorner over a TextBlock while its text is null or empty, and removes it
 * once text is present. Attach only subscribes two handlers, one on Loaded and one on
 * DataContextChanged, and both run the same check against the block's adorner layer. Across
 * repeated runs, the check that looks for an existing NullOrEmptyTextAdorner keeps the layer at no
 * more than one such adorner.
 */
using ZenraTor.WPF.Library.Adorners;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZenraTor.WPF.Library.Services
{
    public static class NullOrEmptyTextService
    {
        public static void Attach(TextBlock textBlock, string displayText)
        {
            textBlock.Loaded += (s, e) => 
            {
                // The adorner layer is looked up on each event rather than in Attach, because it
                // can only be found once the block sits in a visual tree with an adorner layer
                // above it.
                var adornerLayer = AdornerLayer.GetAdornerLayer(textBlock);
                // With no adorner layer found, nothing is added or removed.
                if (adornerLayer == null) 
                    return;

                // GetAdorners returns null when the element has no adorners, so both branches test
                // for null before using the array.
                Adorner[] adorners = adornerLayer.GetAdorners(textBlock);
                if (string.IsNullOrEmpty(textBlock.Text))
                {
                    if (adorners == null || 
                        !adorners.OfType<NullOrEmptyTextAdorner>().Any())
                        adornerLayer.Add(new NullOrEmptyTextAdorner(textBlock, displayText));
                }
                else
                {
                    // Only NullOrEmptyTextAdorner instances are removed; any other adorners on the
                    // block stay.
                    if (adorners != null)
                    {
                        foreach (var toRemove in adorners.OfType<NullOrEmptyTextAdorner>())
                        {
                            adornerLayer.Remove(toRemove);
                        }
                    }
                }
            };

            // Re-runs the Loaded check when the DataContext changes, so a new context that changes
            // Text can add or drop the placeholder.
            textBlock.DataContextChanged += (s, e) =>
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(textBlock);
                if (adornerLayer == null) 
                    return;

                Adorner[] adorners = adornerLayer.GetAdorners(textBlock);
                if (string.IsNullOrEmpty(textBlock.Text))
                {
                    if (adorners == null ||
                        !adorners.OfType<NullOrEmptyTextAdorner>().Any())
                        adornerLayer.Add(new NullOrEmptyTextAdorner(textBlock, displayText));
                }
                else
                {
                    if (adorners != null)
                    {
                        foreach (var toRemove in adorners.OfType<NullOrEmptyTextAdorner>())
                        {
                            adornerLayer.Remove(toRemove);
                        }
                    }
                }
            };
        }
    }
}
