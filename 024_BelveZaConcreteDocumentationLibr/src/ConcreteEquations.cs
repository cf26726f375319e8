/*
 * Collects design calculations, each paired with its load combination, for four groups (ULS, SLS,
 * ALS and fire) and writes them into the last section of a MigraDoc document. The chainable
 * setters only store state, so they can be called in any order. Nothing is rendered until
 * AddToDocument runs. That method checks the document and then writes the groups in the fixed
 * order ULS, SLS, ALS, fire, skipping any group that has no entries, including its heading. The
 * SLS and fire groups can write shared parameter blocks before their equations when
 * SetSLSParameters or SetFireParameters supplied them.
 */
using MigraDocCore.DocumentObjectModel;
using BelveZa.Concrete.Documentation.Library.Extensions;
using BelveZa.Concrete.Documentation.Library.Settings;
using BelveZa.Concrete.Documentation.Library.Services;
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Documentation.Library;
public class ConcreteEquations
{
    /// <summary>
    /// Each setter replaces its whole list rather than appending, so calling SetULSEquations twice
    /// keeps only the second set of pairs.
    /// </summary>
    private List<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> _uLSDesignEquations = new();
    private List<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> _sLSDesignEquations = new();
    private List<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> _aLSDesignEquations = new();
    private List<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> _fireDesignEquations = new();
    private IDamagedZonesCalculator? _fireDamagedZones;
    /// <summary>
    /// Used only in the fire heading text and set together with the fire equations.
    /// </summary>
    private double _fireTime;

    private bool _withEquationHeadings = false;

    /// <summary>
    /// SLS parameters are written only when both this and the shrinkage model are set;
    /// SetSLSParameters assigns them together.
    /// </summary>
    private AnnexB? _finalModel;
    private Section3_1_4_ShrinkageStrain? _shrinkageModel;

    /// <summary>
    /// Reads the shared singleton on each access, so unit settings changed elsewhere affect the
    /// fire heading.
    /// </summary>
    private static UnitService _unitService => UnitService.GetInstance();

    public ConcreteEquations SetULSEquations(IEnumerable<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> designEquations)
    {
        // OrderBy is stable, so calculations with the same EquationNo keep their input order, and
        // ToList stores a copy of the sorted sequence rather than the caller's enumerable.
        _uLSDesignEquations = designEquations.OrderBy(item => item.designCalculation.EquationNo).ToList();
        return this;
    }

    public ConcreteEquations SetSLSEquations(IEnumerable<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> designEquations)
    {
        _sLSDesignEquations = designEquations.OrderBy(item => item.designCalculation.EquationNo).ToList();
        return this;
    }

    public ConcreteEquations SetSLSParameters(AnnexB finalModel, Section3_1_4_ShrinkageStrain shrinkageModel)
    {
        _finalModel = finalModel;
        _shrinkageModel = shrinkageModel;
        return this;
    }

    public ConcreteEquations SetALSEquations(IEnumerable<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> designEquations)
    {
        _aLSDesignEquations = designEquations.OrderBy(item => item.designCalculation.EquationNo).ToList();
        return this;
    }

    public ConcreteEquations SetFireEquations(IEnumerable<(IConcreteCalculation designCalculation, LoadCombination loadCombination)> designEquations, double fireTime)
    {
        _fireDesignEquations = designEquations.OrderBy(item => item.designCalculation.EquationNo).ToList();
        // Stored only for the fire heading, which reports this time through the time converter.
        _fireTime = fireTime;
        return this;
    }

    public ConcreteEquations SetFireParameters(IDamagedZonesCalculator damagedZonesCalculator)
    {
        _fireDamagedZones = damagedZonesCalculator;
        return this;
    }

    /// <summary>
    /// One-way switch: no method turns headings off again, and it must be called before
    /// AddToDocument to have any effect.
    /// </summary>
    public ConcreteEquations AddEquationHeadings()
    {
        _withEquationHeadings = true;
        return this;
    }

    public void AddToDocument(Document document)
    {
        // Validation runs before any group is written, so a bad document fails without receiving
        // partial output.
        CheckInput(document);

        // This call order sets the order of the groups in the document.
        SetULS_PdfSection(document);
        SetSLS_PdfSection(document);
        SetALS_PdfSection(document);
        SetFire_PdfSection(document);
    }

    private void CheckInput(Document document)
    {
        if (document == null)
            throw new ArgumentNullException(nameof(document));
        // Every group writer appends to LastSection, which is null when the document has no
        // sections yet.
        if (document.LastSection == null)
            throw new ArgumentNullException(nameof(document.LastSection));
    }

    private void SetULS_PdfSection(Document document)
    {
        if (_uLSDesignEquations is not null && _uLSDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                var heading3Paragraph = document.LastSection.AddParagraph("Ultimate Limit State (ULS)", HeadingStyleSettings.EquationsHeadingStyle);
                // KeepWithNext stops the heading being left alone at the bottom of a page, apart
                // from the equations below it.
                heading3Paragraph.Format.KeepWithNext = true;
            }

            foreach (var item in _uLSDesignEquations)
            {
                item.designCalculation.SetRelevantEquationToPdf(document, item.loadCombination);
            }
        }
    }

    private void SetSLS_PdfSection(Document document)
    {
        if (_sLSDesignEquations is not null && _sLSDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                var heading3Paragraph = document.LastSection.AddParagraph("Serviceability Limit State (SLS)", HeadingStyleSettings.EquationsHeadingStyle);
                heading3Paragraph.Format.KeepWithNext = true;
            }

            if (_finalModel is not null && _shrinkageModel is not null)
            {
                // Written after the heading and before the SLS equations, and only when at least
                // one SLS equation exists.
                _finalModel.SetParameters(document, _shrinkageModel);
            }

            foreach (var item in _sLSDesignEquations)
            {
                item.designCalculation.SetRelevantEquationToPdf(document, item.loadCombination);
            }
        }
    }

    private void SetALS_PdfSection(Document document)
    {
        if (_aLSDesignEquations is not null && _aLSDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                var heading3Paragraph = document.LastSection.AddParagraph("Accidental Limit State (ALS)", HeadingStyleSettings.EquationsHeadingStyle);
                heading3Paragraph.Format.KeepWithNext = true;
            }

            foreach (var item in _aLSDesignEquations)
            {
                item.designCalculation.SetRelevantEquationToPdf(document, item.loadCombination);
            }
        }
    }

    private void SetFire_PdfSection(Document document)
    {
        if (_fireDesignEquations is not null && _fireDesignEquations.Count > 0)
        {
            if (_withEquationHeadings)
            {
                // The time is formatted by UnitService.TimeConverter, whose default unit is
                // seconds with no decimals, and the result is wrapped as "(R…)" in the heading.
                var heading3Paragraph = document.LastSection.AddParagraph("Fire - Fire Resistance (R" + _unitService.TimeConverter.GetDisplayString(_fireTime, false) + ")", HeadingStyleSettings.EquationsHeadingStyle);
                heading3Paragraph.Format.KeepWithNext = true;
            }

            if (_fireDamagedZones is not null)
            {
                // Written only when fire equations exist, after the heading and before the
                // equations.
                _fireDamagedZones.SetFireParameters(document);
            }

            foreach (var item in _fireDesignEquations)
            {
                item.designCalculation.SetRelevantEquationToPdf(document, item.loadCombination);
            }
        }
    }
}
