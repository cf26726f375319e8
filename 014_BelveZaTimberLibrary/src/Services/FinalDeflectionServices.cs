/*
 * Computes final deflection from the instantaneous deflection, psi_2 and kdef. The second overload
 * first reads kdef from Table3_2_Kdef by service class and material type.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section2_2_3_SLS;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;

namespace BelveZa.Timber.Library.Services;
public class FinalDeflectionServices
{
    /// <summary>
    /// One table instance per service, reused by every lookup.
    /// </summary>
    private readonly Table3_2_Kdef _table3_2_Kdef = new();
    public double GetFinalDeflection(double uInst, double psi_2, double kdef)
    {
        Eq2_4_UFin eq24_UFin = new(uInst, psi_2, kdef);
        return eq24_UFin.UFin;
    }

    public double GetFinalDeflection(double uInst, double psi_2, TimberMaterial timberMaterial, ServiceClass serviceClass)
    {
        double kdef = _table3_2_Kdef.GetKdef(serviceClass, timberMaterial.Type);
        return GetFinalDeflection(uInst, psi_2, kdef);
    }
}
