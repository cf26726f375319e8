/*
 * Writes the timber design-check section in the same order as the steel one: the shared base
 * helpers, then section properties, the buckling row, and equations from the external timber
 * documentation library. Unlike steel, the section-properties block is built entirely by that
 * library's SectionProperties. It uses the section, the timber material, the service class and a
 * prepared section image from the input. The library's static heading styles and its shared unit
 * service are overwritten from the input before the equations are added to the document.
 */
using MigraDocCore.DocumentObjectModel;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam;
using BelveZa.Library.Models;
using BelveZa.Timber.Documentation.Library;
using BelveZa.Timber.Library.Models;
using System.Collections.Generic;

namespace DaldaVo.Documentation.Library.Documentation.Content.DesignCheck.TimberDesign
{
    internal class TimberDesignCheckGenerator : DesignCheckGenerator
    {

        internal override void CreateDesignCheck(DocumentationInput input, Document document)
        {
            // Nothing is written unless the beam is timber, the section list is non-null and the
            // results are timber results.
            if (input.BeamProperties is TimberBeamPropertiesModel beamProperties && input.SectionProperties is not null && input.DesignEquationsResults is not null
                && input.DesignEquationsResults is TimberDesignEquationsResults designEquationsResults)
            {
                // The block reads nothing from the section list, so it is written once when the
                // list has an entry.
                if (input.SectionProperties.Count > 0)
                {
                    SetTitleString(document);
                    SetSecondOrderEffectsString(document, input);
                    SetDesignCodeTable(document, input);
                    SetPartialFactorsTable(document, input);

                    // Null result lists become empty lists, so every setter below gets a non-null
                    // collection.
                    var ULSDesignEquations = designEquationsResults.ULSDesignEquations ?? new List<(ITimberCalculation, LoadCombination)>();
                    var SLSDesignEquations = designEquationsResults.SLSDesignEquations ?? new List<(ITimberCalculation, LoadCombination)>();
                    var ALSDesignEquations = designEquationsResults.ALSDesignEquations ?? new List<(ITimberCalculation, LoadCombination)>();
                    var FireDesignEquations = designEquationsResults.FireDesignEquations ?? new List<(ITimberCalculation, LoadCombination)>();
                    
                    SetSectionProperties(document, input, beamProperties);                   
                    SetBuckling(document, input);

                    SetBelveZaDocumentationSettings(input);

                    var timberEquations = new TimberEquations();
                    if (input.ShowCalculationDetailsULS) { timberEquations.SetULSEquations(ULSDesignEquations); }
                    if (input.ShowCalculationDetailsSLS) { timberEquations.SetSLSEquations(SLSDesignEquations); }
                    if (input.ShowCalculationDetailsALS) { timberEquations.SetALSEquations(ALSDesignEquations); }
                    // A missing FireTime becomes 0 through GetValueOrDefault. The reduced-section
                    // calculator, kModfi and the fire section image are then passed to the fire
                    // properties.
                    if (input.ShowCalculationDetailsFire) { timberEquations.SetFireEquations(FireDesignEquations, input.FireTime.GetValueOrDefault()).SetFireProperties(designEquationsResults.ReducedSectionCalculator, designEquationsResults.kModfi, input.FireSectionImage); }

                    // Headings are added once all selected groups are set, and then the equations
                    // are written to the document.
                    timberEquations
                        .AddEquationHeadings()
                        .AddToDocument(document, 12);
                }
            }
        }

        private void SetSectionProperties(Document document, DocumentationInput input, TimberBeamPropertiesModel timberBeam)
        {
            // Heading and table both come from the library. The section image must already be
            // prepared in the input, because no canvas is drawn here.
            new SectionProperties(timberBeam.Section, timberBeam.TimberMaterial, input.ServiceClass, input.SectionImage)
                .AddHeading()
                .AddToDocument(document);
        }
    
        private void SetBelveZaDocumentationSettings(DocumentationInput input)
        {
            //Change Heading Style
            BelveZa.Timber.Documentation.Library.Settings.HeadingStyleSettings.EquationDescriptionHeadingStyle = "Heading4";
            BelveZa.Timber.Documentation.Library.Settings.HeadingStyleSettings.EquationsHeadingStyle = "Heading3";

            //Change Unit Service
            var unitService = BelveZa.Timber.Documentation.Library.Services.UnitService.GetInstance();
            unitService.XAxesConverter = input.PDFUnitService.XAxesConverter;
            unitService.UtilizationConverter = input.PDFUnitService.UtilizationConverter;
            unitService.ForceConverter = input.PDFUnitService.ForceConverter;
            unitService.StressConverter = input.PDFUnitService.StressConverter;
            unitService.GeometryConverter = input.PDFUnitService.GeometryConverter;
            unitService.TimeConverter = input.PDFUnitService.TimeConverter;
            unitService.BendingMomentConverter = input.PDFUnitService.BendingMomentConverter;
            unitService.RelativeDeflectionConverter = input.PDFUnitService.RelativeDeflectionConverter;
            unitService.AreaConverter = input.PDFUnitService.AreaConverter;
            unitService.MomentOfInertiaConverter = input.PDFUnitService.MomentOfInertiaConverter;
            unitService.SectionModulusConverter = input.PDFUnitService.SectionModulusConverter;
            unitService.DensityConverter = input.PDFUnitService.DensityConverter;
        }   
    }
}
