/*
 * Service classes with Unknown as the zero default; Description attributes supply display text
 * such as Class 1.
 */
using System.ComponentModel;
namespace BelveZa.Timber.Library.Enums
{
    
    public enum ServiceClass
    {
        Unknown,
        [Description("Class 1")]
        Class1,
        [Description("Class 2")]
        Class2,
        [Description("Class 3")]
        Class3,
    }
}
