/*
 * Maps a file extension to one of the supported input kinds, with Unknown for any extension not
 * listed; the kind decides how a file is later turned into a PDF.
 */
namespace PolyPDF.Library.Enums
{
    public enum FileType
    {
        Unknown,
        PolyBeamFile,
        DaldaVoFile,
        PolyFrameFile,
        CyveVikFile,
        CyveVikSWFile,
        PdfFile
    }

    public static class FileTypeFactory
    {
        /// <summary>
        /// Matching ignores case. Both ".pstr" and ".pstrapi" go to CyveVik, and anything else
        /// is Unknown.
        /// </summary>
        public static FileType GetFileType(string fileExtension)
        {
            // The extension must include its leading dot, as Path.GetExtension returns it, so
            // "pb2" without the dot gives Unknown.
            return fileExtension.ToLower() switch
            {
                ".pb2"      => FileType.PolyBeamFile,
                ".pco"      => FileType.DaldaVoFile,
                ".pfr"      => FileType.PolyFrameFile,
                ".pstr"     => FileType.CyveVikFile,
                ".pstrapi"  => FileType.CyveVikFile,
                ".pstrsw"   => FileType.CyveVikSWFile,
                ".pdf"      => FileType.PdfFile,
                _           => FileType.Unknown
            };
        }
    }
}
