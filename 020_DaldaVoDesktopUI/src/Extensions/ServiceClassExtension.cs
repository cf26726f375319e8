/*
 * Translates the model's service class into the timber library's equivalent, one to one for the
 * three listed classes. Any other value throws NotImplementedException, so a new service class
 * needs a case here.
 */
using BelveZa.Timber.Library.Enums;
using System;

namespace DaldaVo.DesktopUI.Extensions;
internal static class ServiceClassExtension
{
    internal static ServiceClass GetTimberServiceClass(this Library.Models.Enums.ServiceClass serviceClass)
    {
        return serviceClass switch
        {
            Library.Models.Enums.ServiceClass.ServiceClass1 => ServiceClass.Class1,
            Library.Models.Enums.ServiceClass.ServiceClass2 => ServiceClass.Class2,
            Library.Models.Enums.ServiceClass.ServiceClass3 => ServiceClass.Class3,
            _ => throw new NotImplementedException("Not Implemented ServiceClass")
        };
    }
}
