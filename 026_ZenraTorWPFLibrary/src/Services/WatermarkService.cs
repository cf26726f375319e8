/*
 * Shows a watermark adorner over a TextBox or TextBlock while its text is empty, and removes it
 * once text appears. Each Attach hooks a refresh that runs on load and on every text change. The
 * refresh adds a WatermarkAdorner only if the element has none, and otherwise removes all of them.
 */
using ZenraTor.WPF.Library.Adorners;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace ZenraTor.WPF.Library.Services;

public static class WatermarkService
{
    public static void Attach(TextBox textBox, string watermark)
    {
        textBox.TextChanged += (s, e) => UpdateWatermark();
        textBox.Loaded += (s, e) => UpdateWatermark();

        void UpdateWatermark()
        {
            var layer = AdornerLayer.GetAdornerLayer(textBox);
            // Before the element has an adorner layer, the refresh does nothing; the Loaded
            // handler runs it again once the layer exists.
            if (layer == null) return;

            var adorners = layer.GetAdorners(textBox);
            if (string.IsNullOrEmpty(textBox.Text))
            {
                if (adorners == null || !adorners.OfType<WatermarkAdorner>().Any())
                    layer.Add(new WatermarkAdorner(textBox, watermark));
            }
            else if (adorners != null)
            {
                foreach (var a in adorners.OfType<WatermarkAdorner>())
                    layer.Remove(a);
            }
        }
    }

    public static void Attach(TextBlock textBlock, string watermark)
    {
        // TextBlock has no TextChanged event, so changes to its Text dependency property are
        // observed through a property descriptor.
        var dp = System.ComponentModel.DependencyPropertyDescriptor
            .FromProperty(TextBlock.TextProperty, typeof(TextBlock));

        System.EventHandler onTextChanged = (s, e) => UpdateWatermark();
        dp.AddValueChanged(textBlock, onTextChanged);
        textBlock.Loaded += (s, e) =>
        {
            // Removing before adding keeps exactly one subscription across the first load and
            // every reload after Unloaded removed it.
            dp.RemoveValueChanged(textBlock, onTextChanged);
            dp.AddValueChanged(textBlock, onTextChanged);
            UpdateWatermark();
        };
        textBlock.Unloaded += (s, e) => dp.RemoveValueChanged(textBlock, onTextChanged);

        void UpdateWatermark()
        {
            var layer = AdornerLayer.GetAdornerLayer(textBlock);
            if (layer == null) return;

            var adorners = layer.GetAdorners(textBlock);
            if (string.IsNullOrEmpty(textBlock.Text))
            {
                if (adorners == null || !adorners.OfType<WatermarkAdorner>().Any())
                    layer.Add(new WatermarkAdorner(textBlock, watermark));
            }
            else if (adorners != null)
            {
                foreach (var a in adorners.OfType<WatermarkAdorner>())
                    layer.Remove(a);
            }
        }
    }
}
