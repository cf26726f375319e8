// Stand-in for the PolyFrame connector, another program's pipe client that is not in this repo.
// It starts no program and opens no pipe: SavePDF always reports that no PDF was made.
namespace PolyFrame.Connector
{
    public class PolyFrameConnection
    {
        public PolyFrameConnection(string installationDirectory)
        {
        }

        /// <summary>
        /// Without the PolyFrame program nothing can print the file, so no PDF is written and false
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
