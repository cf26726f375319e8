/*
 * Keeps the path of a saved PDF and opens it through shell execute, so the operating system's
 * default handler for the file is used.
 */
using System.Diagnostics;

namespace EvmeLia.Migradoc.Standard.Library.Models;

public class PdfFile
{
    private string _fileName { get; }

    internal PdfFile(string fileName)
    {
        _fileName = fileName;
    }

    public void OpenPdf()
    {
        new Process
        {
            StartInfo = new ProcessStartInfo("\"" + _fileName + "\"") { UseShellExecute = true }
        }.Start();
    }
}
