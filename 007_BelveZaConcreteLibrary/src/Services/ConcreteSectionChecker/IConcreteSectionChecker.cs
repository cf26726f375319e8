/*
 * Common contract for section checkers: the input sections, the design code, the partial factors,
 * the reinforcement flag and the message lists. Default members, reached through an interface
 * cast, derive geometry validity, the critical messages and the combined text from BeamSections
 * and the lists. They read those properties, so implementers must set them before calling.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services.ConcreteSectionChecker
{
    public interface IConcreteSectionChecker
    {
        List<BeamSection> BeamSections { get; }
        DesignCode DesignCode { get; }

        double GammaC { get; }
        double GammaS { get; }

        bool IsNormalReinforced { get; }

        string ErrorMessage { get; }
        List<string> ErrorMessages { get; }
        List<string> OKMessages { get; }
        string AllMessages { get; }

        bool IsGeometryValid { get; }
        string CriticalErrorMessage { get; }
        List<string> CriticalErrorMessages { get; }

        /// <summary>
        /// Joins the messages in OK, error, critical order, separated by newlines with none after
        /// the last one.
        /// </summary>
        internal string GetAllMessages()
        {
            string messages = "";

            List<string> allMessages = new List<string>();
            allMessages.AddRange(OKMessages);
            allMessages.AddRange(ErrorMessages);
            allMessages.AddRange(CriticalErrorMessages);

            foreach (var message in allMessages)
            {
                messages += message;
                if (message != allMessages.Last())
                {
                    messages += "\n";
                }
            }

            return messages;
        }

        internal bool GetIsGeometryValid()
        {
            // Any invalid section makes the result false; an empty list gives true.
            return BeamSections.All(item => item.ConcreteSection.IsGeometryValid);
        }

        internal List<string> GetAllInvalidErrorMessages()
        {
            List<string> errorMessages = new List<string>();

            foreach (var beamSection in BeamSections)
            {
                if (!beamSection.ConcreteSection.IsGeometryValid)
                {
                    errorMessages.Add("Not OK - " + beamSection.ConcreteSection.InvalidGeometryMessage);
                }
            }

            // Distinct drops identical messages, so a section shared by many beam sections is
            // reported once.
            return errorMessages.Distinct().ToList();
        }
    }
}
