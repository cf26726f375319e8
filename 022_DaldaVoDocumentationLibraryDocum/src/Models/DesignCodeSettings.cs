/*
 * Bundles the design code's text and image with a list of named partial factors, all fixed at
 * construction.
 */
using System.Drawing;

namespace DaldaVo.Documentation.Library.Documentation.Models
{
    public class DesignCodeSettings
    {
        public DesignCodeSettings(
            string designCodeText,
            Bitmap designCodeImage,
            List<(string, double)> partialFactors)
        {
            DesignCodeText = designCodeText;
            DesignCodeImage = designCodeImage;
            PartialFactors = partialFactors;
        }

        public string DesignCodeText { get; }
        public Bitmap DesignCodeImage { get; }
        /// <summary>
        /// The unnamed tuple list from the constructor is read back with the element names
        /// PartialFactorName and PartialFactor, and the same list object is stored.
        /// </summary>
        public List<(string PartialFactorName, double PartialFactor)> PartialFactors { get; }
    }
}
