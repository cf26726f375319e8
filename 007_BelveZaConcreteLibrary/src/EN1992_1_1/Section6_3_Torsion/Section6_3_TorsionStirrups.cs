/*
 * Checks the torsion carried by stirrups for one beam section, all within the constructor. It
 * takes TEd from the section's MxEd and reads the stirrup yield strength, area and spacing. It
 * then builds Section6_3_2 for the effective widths, Ak and minimum wall thickness, computes the
 * stirrup resistance and the Eq6_30_TRdMax limit, and keeps the smaller as TRd. Utilization
 * follows from TEd and TRd, and the result of GetCalculationParameters then sets Calculated,
 * Utilization and ErrorMessage.
 */
using BelveZa.Library.Models;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;

public class Section6_3_TorsionStirrups : IConcreteCalculation
{
    internal Section6_3_TorsionStirrups(BeamSection beamSection, IConcreteDesignFactors designFactors)
    {
        this.BeamSection = beamSection;
        this.DesignFactors = designFactors;
        this.GammaC = designFactors.GammaC;
        this.GammaS = designFactors.GammaS;
        this.AlphaCC = designFactors.AlphaCC;
        
        this.TEd = BeamSection.SectionalForce.MxEd;

        // ValidInput is recorded, but it does not stop the steps below; they run whatever it
        // holds.
        this.ValidInput = CheckInput();

        this.fyk = BeamSection.ConcreteSection.GetfykShear();
        this.Asw = BeamSection.ConcreteSection.GetAswTorsion();
        this.s = BeamSection.ConcreteSection.GetS();
        
        // Section6_3_2 must be built before both resistance equations, because Ak and tef_Min feed
        // them.
        Section6_3_2 = new Section6_3_2(BeamSection.ConcreteSection);
        EffectiveWidths = Section6_3_2.EffectiveWidths;
        Ak = Section6_3_2.Ak;
        tef_Min = Section6_3_2.tef_Min;
        
        this.Eq_TRd = new Eq_TRd_Stirrups(fyk, GammaS, Asw, s, BeamSection.CotTheta, Ak);
        this.Eq6_30 = GetEq6_30_TRdMax();
        // The smaller resistance governs: TRd_s = 40 and TRd_Max = 55 give TRd = 40.
        this.TRd = Math.Min(Eq_TRd.TRd_s, Eq6_30.TRd_Max);
        
        this.Eq_TorsionUtilization = new Eq_TorsionUtilization(TEd, TRd);
        this.Utilization = Eq_TorsionUtilization.Utilization;
        // The values returned here replace the Utilization assigned just above, so the final
        // Utilization is the returned one.
        var calculationParameters = this.GetCalculationParameters("Stirrups is not checked for Torsion");
        Calculated = calculationParameters.Calculated;
        Utilization = calculationParameters.Utilization;
        ErrorMessage = calculationParameters.ErrorMessage;
    }
    
    public BeamSection BeamSection { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double TEd { get; }
    public double fyk { get; }
    public double s { get; }
    public double Asw { get; }
    public List<EffectiveWidth> EffectiveWidths { get; }
    public double tef_Min { get; }
    public double Ak { get; }
    public double TRd { get; }
    public Section6_3_2 Section6_3_2 { get; }
    public Eq_TorsionUtilization Eq_TorsionUtilization { get; }
    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public virtual string Description { get; } = "Torsion Capacity - Stirrups (EN 1992-1-1 6.3)";
    public bool ValidInput { get; } = false;
    public virtual int EquationNo { get; } = 1040;
    public Eq_TRd_Stirrups Eq_TRd { get; }
    
    public Eq6_30_TRdMax Eq6_30 { get; }
    public string? ErrorMessage { get; }
    
    public string GetTRdsEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.BendingMoment> unitConverter)
    {
        return Eq_TRd.EquationLatexString + " = " + unitConverter.GetDisplayString(Eq_TRd.TRd_s);
    }
    
    public string GetTRdMaxEquationLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.BendingMoment> unitConverter)
    {
        return Eq6_30.EquationLatexString + " = " + unitConverter.GetDisplayString(Eq6_30.TRd_Max);
    }
    
    /// <summary>
    /// Called from the constructor, so an override can use only Ak, tef_Min and the factors already
    /// assigned.
    /// </summary>
    protected virtual Eq6_30_TRdMax GetEq6_30_TRdMax()
    {
        return new Eq6_30_TRdMax(BeamSection.ConcreteSection.Material.fck, GammaC, Ak, tef_Min, BeamSection.CotTheta, AlphaCC);
    }

    private bool CheckInput()
    {
        if (BeamSection.ConcreteSection.Material.fck <= 0) return false;
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        // A torsion of exactly zero counts as invalid input.
        if (TEd == 0) return false;
        if (BeamSection.ConcreteSection == null) return false;
        return true;
    }
}
