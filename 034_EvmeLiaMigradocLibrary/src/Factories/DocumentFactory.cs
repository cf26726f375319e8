/*
 * Builds a new Document with one section and fixed margins. Its styles come from the given
 * IStyles, or from the default Styles when none is passed.
 */
using MigraDocCore.DocumentObjectModel;
using EvmeLia.Migradoc.Library.Models;

namespace EvmeLia.Migradoc.Library.Factories
{
    public static class DocumentFactory
    {
        public static Document GetDocument(IStyles? styles = null)
        {
            Document document = new();
            // Header and Footer write into document.LastSection and throw if it is null, so this
            // first section has to exist.
            document.AddSection();
            document.DefaultPageSetup.TopMargin = Unit.FromCentimeter(3.5);
            document.DefaultPageSetup.BottomMargin = Unit.FromCentimeter(2.5);
            document.DefaultPageSetup.LeftMargin = Unit.FromCentimeter(2);
            document.DefaultPageSetup.RightMargin = Unit.FromCentimeter(2);

            if (styles == null)
            {
                new Models.Styles().SetStyles(document);
            }
            else
            {
                styles.SetStyles(document);
            }

            return document;
        }
    }
}
