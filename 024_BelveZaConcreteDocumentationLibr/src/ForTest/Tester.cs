/*
 * Builds a complete PDF report from one set of calculation results and opens it. It first creates
 * the document, then adds a footer and header. Next it pulls the fire-reduced section, the creep
 * coefficient and the shrinkage strain from belveZaer, and sets the heading styles. Finally it
 * adds the section properties and the chained ULS, SLS, ALS and fire equations, then writes the
 * file. Only IO errors are caught and shown in a message box; every other exception reaches the
 * caller.
 */
using MigraDocCore.DocumentObjectModel;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.Documentation.Library.Settings;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.EN1992_1_1;
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using EvmeLia.Migradoc.Standard.Library.Extensions;
using EvmeLia.Migradoc.Standard.Library.Factories;
using EvmeLia.Migradoc.Standard.Library.Models;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace BelveZa.Concrete.Documentation.Library.ForTest
{
    public class Tester
    {
        /// <summary>
        /// fireTime is only passed through to the fire equations. belveZaer must already hold
        /// results for the fire, creep and shrinkage queries below.
        /// </summary>
        public void CreateDocumentation(string fileNameFullPath, BelveZaerWithLoadCombinationsCollection belveZaer, double fireTime, IConcreteViewModel concreteBeam, ConcreteSectionSummerieViewModel concreteSection)
        {

            // Document creation, calculation queries and PDF writing all share this one try, so an
            // IO failure at any of these steps ends up in the same handler.
            try
            {

                // Setup Pdf Document.    
                Document document = DocumentFactory.GetDocument();

                //Add Footer
                Footer footer = new()
                {
                    LicenseTypeText = "Test License",
                    ProgramNameVersionText = "DaldaVo" + "\n" + "Version 1.2.3" + "\n" + "www.vendor-software.example"

                };
                // The footer and header are added before any content, as the first changes made to
                // the fresh document.
                footer.AddToDocument(document);

                //Add Header
                Header header = new()
                {
                    DocumentTitle = "This is a title",
                    UserName = "Alex Sample",
                    HeaderTopLeft = "Top Left",
                    HeaderTopCenter = "[title]",
                    HeaderBottomRight = "[date]",
                    HeaderTopRight = "[initials]"
                };
                // The header placeholders in square brackets are passed to the Header as they are,
                // without being filled in here.
                header.AddToDocument(document);

                //Get the concrete section for the fire design
                ReducedConcreteSectionHelpers fireReducedConcreteSection = belveZaer.GetFireReducedConcreteSection().FirstOrDefault().Item1;
                //Get the creep coefficient
                AnnexB creepCoeffiecientCalc = belveZaer.GetFinalCreepCoefficient().FirstOrDefault().Item1;
                //Get the shrinkage strain
                Section3_1_4_ShrinkageStrain shrinkageStrainCalc = belveZaer.GetShrinkageStrain().FirstOrDefault().Item1;
                //Set the heading styles of the equation sections
                HeadingStyleSettings.EquationDescriptionHeadingStyle = "Heading4";
                // These static settings are set before the equation chain runs, so any later read
                // of them during this run sees these style names. They also persist for later
                // runs.
                HeadingStyleSettings.EquationsHeadingStyle = "Heading3";
                //--------------------------SETUP----------------------


                //Set Section Properties
                SectionProperties.SetSectionProperties(document, concreteBeam, concreteSection);


                // Each Set call returns the builder so the calls can chain. AddEquationHeadings
                // comes after all the sets, and AddToDocument comes last.
                new ConcreteEquations()
                    .SetULSEquations(belveZaer.GetULSDesignEquations())
                    .SetSLSEquations(belveZaer.GetSLSDesignEquations())
                    .SetSLSParameters(creepCoeffiecientCalc, shrinkageStrainCalc)
                    .SetALSEquations(belveZaer.GetALSDesignEquations())
                    .SetFireEquations(belveZaer.GetFireDesignEquations(), fireTime)
                    .SetFireParameters(fireReducedConcreteSection.DamagedZonesCalculator)
                    .AddEquationHeadings()
                    .AddToDocument(document);

                //Create Pdf
                PdfFile pdfFile = document.CreatePdf(fileNameFullPath);
                //Open pdf
                pdfFile.OpenPdf();
            }
            catch (IOException ex)
            {
                // Shown in a message box instead of rethrown, so a file that cannot be written
                // does not end the caller's flow.
                System.Windows.Forms.MessageBox.Show(ex.Message, "An error occoured");
            }
            catch
            {
                // The bare rethrow keeps the original stack trace. Any failure other than IO, such
                // as an empty query result, reaches the caller unchanged.
                throw;
            }
        }
    }
}
