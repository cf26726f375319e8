/*
 * Builds lists of image rows for the document from the load case and load combination images
 * carried by a DocumentationInput. Every row wraps exactly one ImageData whose width is fixed in
 * centimetres, and the row also takes that image's Item1 as its own first argument. A missing
 * image list yields an empty list, not null.
 */
using MigraDocCore.DocumentObjectModel;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using BelveZa.Concrete.DesktopUI.Library.Models;
using EvmeLia.Migradoc.Library.Models;

namespace DaldaVo.Documentation.Library.Documentation.Content.Image
{
    internal class ImageGenerator
    {
        /// <summary>
        /// Load case images always get a width of 9 cm, because unlike the combination overloads
        /// this method has no width parameter.
        /// </summary>
        internal List<ImageDataRow> GetAllLoadCaseImages(DocumentationInput input)
        {
            List<ImageDataRow> images = new();
            if (input.LoadCaseImages != null)
            {
                foreach (var image in input.LoadCaseImages)
                {
                    var imagesToAdd = new List<ImageData>();
                    var imageWidth = 9.0;
                    // The width is concatenated into a string such as "9cm" and cast to a MigraDoc
                    // Unit.
                    imagesToAdd.Add(new ImageData(image.Item1, image.Item2, (Unit)(imageWidth + "cm")));
                    images.Add(new ImageDataRow(image.Item1, imagesToAdd));
                }
            }
            return images;
        }

        /// <summary>
        /// Flattens the Images of every load combination entry into one list, keeping entry order
        /// and then image order within each entry.
        /// </summary>
        internal List<ImageDataRow> GetAllLoadCombinationImages(DocumentationInput input, double imageWidth = 9.0)
        {
            List<ImageDataRow> images = new();
            if (input.LoadCombinationImages != null)
            {
                foreach (var image in input.LoadCombinationImages.SelectMany(item=>item.Images))
                {
                    var imagesToAdd = new List<ImageData>();
                    imagesToAdd.Add(new ImageData(image.Item1, image.Item2, (Unit)(imageWidth + "cm")));
                    images.Add(new ImageDataRow(image.Item1, imagesToAdd));
                }
            }
            return images;
        }

        /// <summary>
        /// Keeps only the entries whose LoadCombination string equals the model's
        /// LoadCombinationName, so a name with no match gives an empty list.
        /// </summary>
        internal List<ImageDataRow> GetAllLoadCombinationImages(DocumentationInput input, LoadCombinationModel loadCombination, double imageWidth = 9.0)
        {
            List<ImageDataRow> images = new();
            if (input.LoadCombinationImages != null)
            {
                foreach (var image in input.LoadCombinationImages.Where(item=>item.LoadCombination==loadCombination.LoadCombinationName))
                {
                    foreach (var singleImage in image.Images)
                    {
                        var imagesToAdd = new List<ImageData>();
                        imagesToAdd.Add(new ImageData(singleImage.Item1, singleImage.Item2, (Unit)(imageWidth + "cm")));
                        images.Add(new ImageDataRow(singleImage.Item1, imagesToAdd));
                    }

                }
            }
            return images;
        }
    }
}
