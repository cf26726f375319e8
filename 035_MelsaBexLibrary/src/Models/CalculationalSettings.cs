/*
 * Picks the process-wide Math.NET linear algebra provider, native MKL or managed, when an instance
 * is constructed.
 */
using MathNet.Numerics;
using System.Runtime;

namespace MelsaBex.Library.Models
{
    internal class CalculationalSettings
    {
        internal CalculationalSettings(bool useMKL)
        {
            if (useMKL)
                SetControlToMKL();
            else
                SetControlToDefaultMatNet();
        }

        internal void SetControlToDefaultMatNet()
        {
            Control.UseManaged();
        }

        internal void SetControlToMKL()
        {
            // If the native MKL provider cannot be loaded, the managed provider is selected
            // instead and construction carries on.
            try
            {
                Control.UseNativeMKL();
            }
            catch (Exception)
            {
                Control.UseManaged();
            }
        }
    }
}
