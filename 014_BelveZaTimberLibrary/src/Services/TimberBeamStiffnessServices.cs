/*
 * Chooses the mean elastic modulus for stiffness checks. It returns either the material's E0
 * directly or, when creep is included, a final value built from E0 and a kdef factor. That factor
 * is looked up by service class and material type.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section2_3_2_MaterialProperties;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;

namespace BelveZa.Timber.Library.Services;

public class TimberBeamStiffnessServices
{
    /// <summary>
    /// The lookup table is created once per service instance and shared by every GetEmean_Final
    /// call.
    /// </summary>
    private readonly Table3_2_Kdef _table3_2_Kdef = new Table3_2_Kdef();
    

    public double GetEmean_Effective(TimberMaterial timberMaterial, DesignSettings designSettings)
    {
        // The null-conditional chain yields null when designSettings, SLSSettings or IncludeCreep
        // is missing. Null matches neither the true test nor the false test, so every such case
        // ends in the exception below.
        if (designSettings?.SLSSettings?.IncludeCreep == true)
        {
            return GetEmean_Final(timberMaterial, designSettings.ServiceClass);
        }
        else if (designSettings?.SLSSettings?.IncludeCreep == false)
        {
            return GetEmean_Instantaneous(timberMaterial);
        }
        else
        {
            throw new Exception("Unknown if creep should be included");
        }
    }

    public double GetEmean_Instantaneous(TimberMaterial timberMaterial)
    {
      return timberMaterial.E0;
    }

    public double GetEmean_Final(TimberMaterial timberMaterial, ServiceClass serviceClass)
    {
        // The kdef lookup depends on both the service class and the material's Type. Its result,
        // together with E0, feeds Eq2_7_EMeanFinal.
        var kdef = _table3_2_Kdef.GetKdef(serviceClass, timberMaterial.Type);

        var eMean = GetEmean_Instantaneous(timberMaterial);

        Eq2_7_EMeanFinal eq2_7_EMeanFinal = new Eq2_7_EMeanFinal(eMean, kdef);

        return eq2_7_EMeanFinal.EMean_Final;
    }
}
