using MigraDocCore.DocumentObjectModel;
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Documentation.Library.Extensions;
using BelveZa.Steel.Documentation.Library.Settings;
using BelveZa.Steel.Library.Models.Interfaces;
using EvmeLia.Migradoc.Library.Models;

namespace BelveZa.Steel.Documentation.Library;

/// <summary>
/// Holds all relevant design equations for the section
/// </summary>
public class SteelEquations
{
    /// <summary>
    /// Each list is null or sorted by EquationType, then EquationNo. A null list and an empty list
    /// both leave that limit state out of the document.
    /// </summary>
    private List<(ISteelCalculation, LoadCombination)>? _uLSDesignEquations;
    private List<(ISteelCalculation, LoadCombination)>? _sLSDesignEquations;
    private List<(ISteelCalculation, LoadCombination)>? _aLSDesignEquations;
    private List<(ISteelCalculation, LoadCombination)>? _fireDesignEquations;
    private SectionFireProperties? _fireProperties;
    private double? _criticalSteelTemperature;
    private double _relativeDeflectionFire;
    private double _deflectionFire;
    private ImageData? _fireSectionImage;

    /// <summary>
    /// Sets the ULS equations to be documented
    /// </summary>
    /// <param name="designEquations"></param>
    public SteelEquations SetULSEquations(List<(ISteelCalculation, LoadCombination)>? designEquations)
    {
        // A null argument stays null and the ULS block is skipped. OrderBy is a stable sort, so
        // equations with the same type and number keep the caller's order. ToList makes a new
        // list, so later changes to the caller's list are not seen here.
        _uLSDesignEquations = designEquations?
            .OrderBy(item => item.Item1.EquationType)
            .ThenBy(item => item.Item1.EquationNo).ToList();
            
        // Returns this instance so the setters can be chained in one expression.
        return this;
    }

    /// <summary>
    /// Sets the SLS equations to be documented
    /// </summary>
    /// <param name="designEquations"></param>
    public SteelEquations SetSLSEquations(List<(ISteelCalculation, LoadCombination)>? designEquations)
    {
        // Same rule as the ULS setter: null stays null, and the list is sorted by type and then
        // number.
        _sLSDesignEquations = designEquations?
            .OrderBy(item => item.Item1.EquationType)
            .ThenBy(item => item.Item1.EquationNo).ToList();

        return this;
    }

    /// <summary>
    /// Sets the ALS equations to be documented
    /// </summary>
    /// <param name="designEquations"></param>
    public SteelEquations SetALSEquations(List<(ISteelCalculation, LoadCombination)>? designEquations)
    {

        // Same rule as the ULS setter: null stays null, and the list is sorted by type and then
        // number.
        _aLSDesignEquations = designEquations?
        .OrderBy(item => item.Item1.EquationType)
        .ThenBy(item => item.Item1.EquationNo).ToList();

        return this;
    }

    /// <summary>
    /// Sets the Fire equations to be documented
    /// </summary>
    /// <param name="designEquations"></param>
    public SteelEquations SetFireEquations(List<(ISteelCalculation, LoadCombination)>? designEquations)
    {
        // Same rule as the ULS setter. The fire data from SetFireProperties is printed only if
        // this list ends up non-empty.
        _fireDesignEquations = designEquations?
        .OrderBy(item => item.Item1.EquationType)
        .ThenBy(item => item.Item1.EquationNo).ToList();
            
        return this;
    }

    /// <summary>
    /// Sets all the properties relevant for fire design, to be documented
    /// </summary>
    /// <param name="fireProperties"></param>
    /// <param name="crit"></param>
    /// <param name="relativeDeflection"></param>
    /// <param name="deflection"></param>
    /// <param name="fireSection"></param>
    /// <returns></returns>
    public SteelEquations SetFireProperties(SectionFireProperties? fireProperties, double? crit, double relativeDeflection,
        double deflection, ImageData? fireSection)
    {
        // The values are only stored here and are written later in SetFire_PdfSection. If
        // fireProperties is null, no fire data block is printed at all, even when the other values
        // are set.
        _fireProperties = fireProperties;
        _criticalSteelTemperature = crit;
        _relativeDeflectionFire = relativeDeflection;
        _deflectionFire = deflection;
        _fireSectionImage = fireSection;
        return this;
    }

    /// <summary>
    /// Off by default, so the limit-state headings appear only after AddEquationHeadings has been
    /// called.
    /// </summary>
    private bool _withEquationHeadings = false;
    
    /// <summary>
    /// Add headings before each equation-list document pages
    /// </summary>
    /// <returns></returns>
    public SteelEquations AddEquationHeadings()
    {
        _withEquationHeadings = true;
        return this;
    }
    
    /// <summary>
    /// Adds the relevant equations to the pdf-document
    /// </summary>
    /// <param name="document"></param>
    /// <exception cref="ArgumentNullException"></exception>
    public void AddToDocument(Document document)
    {
        // The order here sets the order in the PDF: ULS, SLS, ALS, then Fire. All content is
        // appended to the document's last section.
        CheckInput(document);
        SetULS_PdfSection(document);
        SetSLS_PdfSection(document);
        SetALS_PdfSection(document);
        SetFire_PdfSection(document);
    }

    private void CheckInput(Document document)
    {
        // The check runs before anything is written, so a bad document fails without partial
        // output. LastSection must exist because every heading is added to it.
        if(document is null)
            throw new ArgumentNullException(nameof(document));
        if(document.LastSection is null)
            throw new ArgumentNullException(nameof(document.LastSection));
    }

    /// <summary>
    /// Sets the ULS equations to pdf-file
    /// </summary>
    /// <param name="document"></param>
    private void SetULS_PdfSection(Document document)
    {
        if (_uLSDesignEquations != null && _uLSDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                // KeepWithNext keeps the heading on the same page as the first content that
                // follows it.
                document.LastSection.AddParagraph("Ultimate Limit State (ULS)", HeaderStyleSettings.EquationsHeadingStyle)
                    .Format.KeepWithNext = true;
                
            }
            
            // Each calculation writes its own content for its paired load combination, in the
            // sorted order.
            foreach (var (designEquation, loadCombination) in _uLSDesignEquations)
            {
                designEquation.SetRelevantEquationToPdf(document, loadCombination);
            }
        }
    }

    /// <summary>
    /// Sets the SLS equations to pdf-file
    /// </summary>
    /// <param name="document"></param>
    private void SetSLS_PdfSection(Document document)
    {
        if (_sLSDesignEquations != null && _sLSDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                document.LastSection.AddParagraph("Serviceability Limit State (SLS)", HeaderStyleSettings.EquationsHeadingStyle)
                    .Format.KeepWithNext = true;
                
            }
            
            foreach (var (designEquation, loadCombination) in _sLSDesignEquations)
            {
                designEquation.SetRelevantEquationToPdf(document, loadCombination);
            }
        }
    }

    /// <summary>
    /// Sets the ALS equations to pdf-file
    /// </summary>
    /// <param name="document"></param>
    private void SetALS_PdfSection(Document document)
    {
        if (_aLSDesignEquations != null && _aLSDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                document.LastSection.AddParagraph("Accidental Limit State (ALS)", HeaderStyleSettings.EquationsHeadingStyle)
                    .Format.KeepWithNext = true;
                
            }
            
            foreach (var (designEquation, loadCombination) in _aLSDesignEquations)
            {
                designEquation.SetRelevantEquationToPdf(document, loadCombination);
            }
        }
    }

    /// <summary>
    /// Sets the Fire equations to pdf-file
    /// </summary>
    /// <param name="document"></param>
    private void SetFire_PdfSection(Document document)
    {
        // With no fire equations, nothing for fire is printed: no heading, no fire data and no
        // section image.
        if (_fireDesignEquations != null && _fireDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                document.LastSection.AddParagraph("Fire", HeaderStyleSettings.EquationsHeadingStyle)
                    .Format.KeepWithNext = true;
                
            }
            // The fire data is written after the heading and before the equations, so it comes
            // first under the Fire heading.
            if (_fireProperties != null)
            {
                _fireProperties.SetFireProperties(document, _criticalSteelTemperature, _relativeDeflectionFire,
                    _deflectionFire, _fireSectionImage);
            }
            
            foreach (var (designEquation, loadCombination) in _fireDesignEquations)
            {
                designEquation.SetRelevantEquationToPdf(document, loadCombination);
            }
        }
    }
}
