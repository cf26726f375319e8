/*
 * Collects advisory messages over a set of beam sections: warnings for shear buckling and built-up
 * sections, plus an OK note when shear buckling can be skipped. All results are computed in the
 * private constructor, reached through the two Create factories, and exposed read-only.
 */
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.Services;
public class SteelSectionChecker

{
    public static SteelSectionChecker Create(List<IEnumerable<BeamSection>> beamSectionsList)
    {
        // Flattens the groups so messages are judged over every section together.
        List<BeamSection> beamSections = beamSectionsList.SelectMany(item => item).ToList();
        return new SteelSectionChecker(beamSections);
    }

    public static SteelSectionChecker Create(IEnumerable<BeamSection> beamSections)
    {
        return new SteelSectionChecker(beamSections.ToList());
    }

    public string CriticalErrorMessage { get; } = "";
    public List<string> CriticalErrorMessages { get; } = new List<string>();

    private SteelSectionChecker(List<BeamSection> beamSections)
    {
        BeamSections = beamSections;
        // GetAllMessages reads ErrorMessages and OKMessages, so both must be filled before it
        // runs. ErrorMessage is the first error, or null when there are none.
        ErrorMessages = GetErrorMessages();
        if (ErrorMessages != null && ErrorMessages.Count > 0)
        {
            ErrorMessage = ErrorMessages.First();
        }

        OKMessages = GetOKMessages();
        AllMessages = GetAllMessages();
    }

    public List<BeamSection> BeamSections { get; }
    public string ErrorMessage { get; }
    public List<string> ErrorMessages { get; }
    public List<string> OKMessages { get; }
    public string AllMessages { get; }

    internal string GetAllMessages()
    {
        string allMessages = "";
        List<string> messages = new();
        messages.AddRange(OKMessages);
        messages.AddRange(ErrorMessages);
        // OK messages come first, then errors. The possible messages are all different strings, so
        // comparing with Last() puts a newline between each pair and none at the end.
        foreach (var message in messages)
        {
            allMessages += message;
            if (message != messages.Last())
            {
                allMessages +="\n";
            }
        }

        return allMessages;
    }

    private List<string> GetErrorMessages()
    {
        List<string> errorMsgs = new List<string>();
        BeamSection beamSection;
        //SHEAR BUCKLING CHECK
        beamSection = BeamSections.Find(item =>
            item.Section.ShearBucklingCheck is not null && item.Section.ShearBucklingCheck.ShouldShearBucklingBeChecked());
        // One section needing the check raises the warning; sections without a ShearBucklingCheck
        // object are ignored.
        if (beamSection != null) errorMsgs.Add("Not OK - Shear buckling should be checked acc. EN1993-1-5 - h_{w} / t_{w} > 72 ε / η");
        //BUILD UP SECTION CHECK
        beamSection = BeamSections.Find(item => item.Section.BuiltUpSectionAcc6_4_4);
        if (beamSection != null) errorMsgs.Add("Section is created as a built-up section and assumed interactive, checks according to EN1993-1-1 6.4.4 needs to be fulfilled");
        return errorMsgs;
    }

    private List<string> GetOKMessages()
    {
        List<string> errorMsgs = new List<string>();
        //SHEAR BUCKLING CHECK
        
        bool forAll = BeamSections.TrueForAll(item =>
            item.Section.ShearBucklingCheck is not null && !item.Section.ShearBucklingCheck.ShouldShearBucklingBeChecked());
        // Every section needs a check object that does not require shear buckling. An empty list
        // passes TrueForAll and still gets the note.
        if (forAll) errorMsgs.Add("OK - Shear buckling capacity check acc. EN1993-1-5 is not needed - h_{w} / t_{w} < 72 ε / η");
        return errorMsgs;
    }

}
