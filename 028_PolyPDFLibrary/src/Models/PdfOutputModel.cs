/*
 * Collects the outcome of one run: the names of converted and failed files, and where the merged
 * PDF was saved.
 */
using System.Collections.Generic;

namespace PolyPDF.Library.Models
{
    public class PdfOutputModel
    {
        public bool Success => FailedFiles.Count == 0;

        public string? ActualMergedPdfPath { get; set; }

        public List<string> SucceededFiles { get; } = new();

        public List<string> FailedFiles { get; } = new();
    }
}
