/*
 * Pairs a load combination name with its labelled WPF panels. The constructor's unnamed tuples are
 * read back with the element names labelName and image.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels
{
    public class LoadCombinationImageModel
    {
        public LoadCombinationImageModel(
            string loadCombination,
            List<(string, Panel)> images)
        {
            LoadCombination = loadCombination;
            Images = images;
        }

        internal string LoadCombination { get; set; }
        internal List<(string labelName, Panel image)> Images { get; set; }
    }
}
