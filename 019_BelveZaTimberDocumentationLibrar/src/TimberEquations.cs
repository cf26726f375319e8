/*
 * Collects timber design checks grouped by limit state (ULS, SLS, ALS and fire) through chaining
 * setters and writes them into the document's last section. Each setter sorts its list by equation
 * type and then equation number, so output order does not depend on input order. AddToDocument
 * emits the groups in a fixed order and skips any group that is null or empty. Each calculation
 * renders itself through SetRelevantEquationToPdf with its paired load combination. The fire group
 * also writes the reduced section's properties and a design strengths table before its equations,
 * so SetFireProperties must be called before AddToDocument.
 */
using MigraDocCore.DocumentObjectModel;
using BelveZa.Library.Models;
using BelveZa.Timber.Documentation.Library.Extensions;
using BelveZa.Timber.Documentation.Library.Services;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using EvmeLia.Migradoc.Library.Models;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Timber.Documentation.Library.Settings;

namespace BelveZa.Timber.Documentation.Library
{
    public class TimberEquations
    {
        /// <summary>
        /// The shared unit service; its time converter formats the fire duration in the fire
        /// heading.
        /// </summary>
        private static readonly UnitService _unitService = UnitService.GetInstance();

        /// <summary>
        /// A null list means the group was never set, and it is treated the same as an empty one.
        /// </summary>
        private List<(ITimberCalculation, LoadCombination)>? _uLSDesignEquations;
        private List<(ITimberCalculation, LoadCombination)>? _sLSDesignEquations;
        private List<(ITimberCalculation, LoadCombination)>? _aLSDesignEquations;
        private List<(ITimberCalculation, LoadCombination)>? _fireDesignEquations;
        private Section4_2_2Base? _fireReducedTimberSection;
        private double _kmodFi;
        private double _fireTime;
        private ImageData? _fireSectionImage;
        private bool _withEquationHeadings = false;

        public TimberEquations SetULSEquations(List<(ITimberCalculation, LoadCombination)>? designEquations)
        {
            // A null input leaves the field null. ToList builds a new list, so adding to or
            // removing from the caller's list later has no effect here. OrderBy is stable, so
            // items with equal type and number keep their input order. For example, (type 2, no
            // 1), (type 1, no 2), (type 1, no 1) becomes (1,1), (1,2), (2,1).
            _uLSDesignEquations = designEquations?.OrderBy(item => item.Item1.EquationType).ThenBy(item => item.Item1.EquationNo).ToList();
            return this;
        }

        public TimberEquations SetSLSEquations(List<(ITimberCalculation, LoadCombination)>? designEquations)
        {
            _sLSDesignEquations = designEquations?.OrderBy(item => item.Item1.EquationType).ThenBy(item => item.Item1.EquationNo).ToList();
            return this;
        }

        public TimberEquations SetALSEquations(List<(ITimberCalculation, LoadCombination)>? designEquations)
        {
            _aLSDesignEquations = designEquations?.OrderBy(item => item.Item1.EquationType).ThenBy(item => item.Item1.EquationNo).ToList();
            return this;
        }

        /// <summary>
        /// The fire time is stored only for the fire heading.
        /// </summary>
        public TimberEquations SetFireEquations(List<(ITimberCalculation, LoadCombination)>? designEquations, double fireTime)
        {
            _fireDesignEquations = designEquations?.OrderBy(item => item.Item1.EquationType).ThenBy(item => item.Item1.EquationNo).ToList();
            _fireTime = fireTime;
            return this;
        }

        /// <summary>
        /// Any argument may be null. Without a reduced section, no fire properties are written, and
        /// kmodFi and the image go unused.
        /// </summary>
        public TimberEquations SetFireProperties(Section4_2_2Base? fireReducedTimberSection, double kmodFi, ImageData? fireSectionImage)
        {
            _fireReducedTimberSection = fireReducedTimberSection;
            _kmodFi = kmodFi;
            _fireSectionImage = fireSectionImage;
            return this;
        }

        /// <summary>
        /// One flag controls the headings of all four groups.
        /// </summary>
        public TimberEquations AddEquationHeadings()
        {
            _withEquationHeadings = true;
            return this;
        }

        /// <summary>
        /// defaultColumnWidth is only used for the fire design strengths table, where it is split
        /// into two equal columns.
        /// </summary>
        public void AddToDocument(Document document, double defaultColumnWidth = 12)
        {
            CheckInput(document);

            SetULS_PdfSection(document);
            SetSLS_PdfSection(document);
            SetALS_PdfSection(document);
            SetFire_PdfSection(document, defaultColumnWidth);
        }

        private void CheckInput(Document document)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (document.LastSection == null) throw new ArgumentNullException(nameof(document.LastSection));
        }

        private void SetULS_PdfSection(Document document)
        {
            // The heading is written only inside this check, so an empty group leaves no orphan
            // heading.
            if (_uLSDesignEquations != null && _uLSDesignEquations.Count > 0)
            {
                if (_withEquationHeadings)
                {
                    document.LastSection.AddParagraph("Ultimate Limit State (ULS)", HeadingStyleSettings.EquationsHeadingStyle).Format.KeepWithNext = true;
                }
                foreach (var (calculation, loadCombination) in _uLSDesignEquations)
                {
                    calculation.SetRelevantEquationToPdf(document, loadCombination);
                }
            }
        }

        private void SetSLS_PdfSection(Document document)
        {
            if (_sLSDesignEquations != null && _sLSDesignEquations.Count > 0)
            {
                if (_withEquationHeadings)
                {
                    document.LastSection.AddParagraph("Serviceability Limit State (SLS)", HeadingStyleSettings.EquationsHeadingStyle).Format.KeepWithNext = true;
                }
                foreach (var (calculation, loadCombination) in _sLSDesignEquations)
                {
                    calculation.SetRelevantEquationToPdf(document, loadCombination);
                }
            }
        }

        private void SetALS_PdfSection(Document document)
        {
            if (_aLSDesignEquations != null && _aLSDesignEquations.Count > 0)
            {
                if (_withEquationHeadings)
                {
                    document.LastSection.AddParagraph("Accidental Limit State (ALS)", HeadingStyleSettings.EquationsHeadingStyle).Format.KeepWithNext = true;
                }
                foreach (var (calculation, loadCombination) in _aLSDesignEquations)
                {
                    calculation.SetRelevantEquationToPdf(document, loadCombination);
                }
            }
        }

        private void SetFire_PdfSection(Document document, double defaultColumnWidth)
        {
            if (_fireDesignEquations != null && _fireDesignEquations.Count > 0)
            {
                if (_withEquationHeadings)
                {
                    // If the converter returns "60", the heading reads "Fire - Fire Resistance
                    // (R60)".
                    document.LastSection.AddParagraph("Fire - Fire Resistance (R" + _unitService.TimeConverter.GetDisplayString(_fireTime, false) + ")", HeadingStyleSettings.EquationsHeadingStyle).Format.KeepWithNext = true;
                }

                if (_fireReducedTimberSection != null)
                {
                    _fireReducedTimberSection?.SetFireProperties(document, _kmodFi, _fireSectionImage);
                }

                // Only the calculations are passed. DesignStrengthsFire filters them and adds
                // nothing when none are relevant.
                DesignStrengthsFire.SetDesignStrength(_fireDesignEquations.Select(item => item.Item1), document, defaultColumnWidth);

                // The fire equations follow the section properties and strengths table, in sorted
                // order.
                foreach (var (calculation, loadCombination) in _fireDesignEquations)
                {
                    calculation.SetRelevantEquationToPdf(document, loadCombination);
                }
            }
        }
    }
}
