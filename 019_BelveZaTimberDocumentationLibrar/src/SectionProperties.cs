/*
 * Adds a timber section's properties to a document. The constructor captures the section,
 * material, service class and image, and rejects a null section, material or image. AddHeading
 * optionally turns on a "Section Properties" heading. AddToDocument validates the document, writes
 * that heading if requested, and passes the actual rendering to SetSectionProperties on the
 * section.
 */
using MigraDocCore.DocumentObjectModel;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Documentation.Library.Extensions;
using EvmeLia.Migradoc.Library.Models;
using BelveZa.Timber.Documentation.Library.Settings;

namespace BelveZa.Timber.Documentation.Library;
public class SectionProperties
{
    private readonly ITimberSection _timberSection;
    private readonly TimberMaterial _timberMaterial;
    private readonly ServiceClass _serviceClass;
    private readonly ImageData _sectionImage;

    /// <summary>
    /// Off by default. Only AddHeading turns it on, and nothing turns it back off.
    /// </summary>
    private bool _withEquationHeadings = false;

    public SectionProperties(
        ITimberSection timberSection,
        TimberMaterial timberMaterial,
        ServiceClass serviceClass,
        ImageData sectionImage)
    {
        _timberSection = timberSection ?? throw new ArgumentNullException(nameof(timberSection));
        _timberMaterial = timberMaterial ?? throw new ArgumentNullException(nameof(timberMaterial));
        _serviceClass = serviceClass;
        _sectionImage = sectionImage ?? throw new ArgumentNullException(nameof(sectionImage));
    }

    /// <summary>
    /// Returns this so the call can be chained before AddToDocument. Calling it afterwards does not
    /// change output already written.
    /// </summary>
    public SectionProperties AddHeading()
    {
        _withEquationHeadings = true;
        return this;
    }

    public void AddToDocument(Document document)
    {
        CheckInput(document);

        if (_withEquationHeadings)
        {
            // Written before the section content and kept with it, so the heading does not end a
            // page alone.
            document.LastSection.AddParagraph("Section Properties", HeadingStyleSettings.EquationsHeadingStyle).Format.KeepWithNext = true;
        }

        _timberSection.SetSectionProperties(document, _timberMaterial, _serviceClass, _sectionImage);
    }

    /// <summary>
    /// The document and its LastSection must both be non-null, because everything is appended to
    /// the last section.
    /// </summary>
    private void CheckInput(Document document)
    {
        if (document == null) throw new ArgumentNullException(nameof(document));
        if (document.LastSection == null) throw new ArgumentNullException(nameof(document.LastSection));
    }
}
