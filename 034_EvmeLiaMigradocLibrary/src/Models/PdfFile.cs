/*
 * Holds the path of a saved PDF; OpenPdf gives the quoted path to the operating-system shell,
 * which opens it with the default viewer.
 */
using System.Diagnostics;

namespace EvmeLia.Migradoc.Library.Models
{
    public class PdfFile
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create one directly.
        /// </summary>
        internal PdfFile(string fileName)
        {
            this._fileName = fileName;
        }

        private string _fileName { get; }

        public void OpenPdf()
        {
            Process p = new();
            p.StartInfo = new ProcessStartInfo("\"" + _fileName + "\"") { UseShellExecute = true };
            p.Start();
        }
    }
}
