/*
 * Creates a document with one section whose margins are 3.5 cm at the top, 2.5 cm at the bottom
 * and 2 cm left and right. It then applies either the given style set or the default Styles.
 */
using MigraDocCore.DocumentObjectModel;
using EvmeLia.Migradoc.Standard.Library.Models;

namespace EvmeLia.Migradoc.Standard.Library.Factories;

public static class DocumentFactory
{
    public static Document GetDocument(IStyles styles = null)
    {
        Document document = new Document();
        Section section = document.AddSection();

        section.PageSetup.TopMargin = Unit.FromCentimeter(3.5);
        section.PageSetup.BottomMargin = Unit.FromCentimeter(2.5);
        section.PageSetup.LeftMargin = Unit.FromCentimeter(2.0);
        section.PageSetup.RightMargin = Unit.FromCentimeter(2.0);

        if (styles == null)
            new Models.Styles().SetStyles(document);
        else
            styles.SetStyles(document);

        return document;
    }
}
