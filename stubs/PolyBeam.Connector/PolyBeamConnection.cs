// Stand-in for the PolyBeam connector, another program's pipe client that is not in this repo.
// It starts no program and opens no pipe: SavePDF always reports that no PDF was made.
namespace PolyBeam.Connector
{
    public class PolyBeamConnection
    {
        public PolyBeamConnection(string installationDirectory)
        {
        }

        /// <summary>
        /// Without the PolyBeam program nothing can print the file, so no PDF is written and false
        /// is returned.
        /// </summary>
        public bool SavePDF(string filePath, string pdfFilePath)
        {
            return false;
        }

        public void CloseApplication()
        {
        }
    }
}
