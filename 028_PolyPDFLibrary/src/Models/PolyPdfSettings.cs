/*
 * Holds the executable path of each external program used for conversion. The constructor fills in
 * default install locations, and stored settings replace them when loaded.
 */
namespace PolyPDF.Library.Models
{
    public class PolyPdfSettings
    {
        public PolyPdfSettings()
        {
            PolyBeamPath = @"C:\Program Files (x86)\PolyStruc\PolyBeam 2\PolyBeam.DesktopUI.exe";
            DaldaVoPath = @"C:\Program Files (x86)\PolyStruc\DaldaVo\DaldaVo.DesktopUI.exe";
            PolyFramePath = @"C:\Program Files\GalmeVo\PolyFrame\PolyFrame.DesktopUI.exe";
            CyveVikPath = @"C:\Program Files (x86)\PolyStruc\CyveVik\CyveVik.exe";
            CyveVikSWPath = @"C:\Program Files (x86)\PolyStruc\CyveVik ShearWall\CyveVik.Tool.Wall.DesktopUI.exe";
        }

        /// <summary>
        /// Conversion uses only the folder part of most of these paths; the CyveVik path is started
        /// as a program directly.
        /// </summary>
        public string PolyBeamPath { get; set; }

        public string DaldaVoPath { get; set; }

        public string PolyFramePath { get; set; }

        public string CyveVikPath { get; set; }

        public string CyveVikSWPath { get; set; }
    }
}
