using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
[ExcludeFromCodeCoverage]
[GeneratedCode(tool: "Nerdbank.GitVersioning.Tasks", version: "3.7.115.8147")]
internal static class ThisAssembly
{
    /// <summary>
    /// The version number for this assembly.
    /// </summary>
    internal const string AssemblyVersion = "2.2.0.0";
    /// <summary>
    /// The full version string, which includes prerelease tags.
    /// </summary>
    internal const string AssemblyInformationalVersion = "2.2.42.37+a20cdd42b4";
    /// <summary>
    /// The default namespace for this project.
    /// </summary>
    internal const string RootNamespace = "MelsaBex.Library";
    /// <summary>
    /// The configuration associated with this build.
    /// </summary>
    internal const string AssemblyConfiguration = "Debug";
    /// <summary>
    /// The Major.Minor.Build string, as normally used for NuGet package version.
    /// </summary>
    internal const string AssemblyFileVersion = "2.2.42.37";
    /// <summary>
    /// The Git commit ID from which this assembly was built.
    /// </summary>
    internal const string GitCommitId = "a20cdd42b4791c48632dcbe2ab1632e3fc915147";
    /// <summary>
    /// A value indicating whether this assembly was built from a release branch.
    /// </summary>
    internal const bool IsPublicRelease = false;
    /// <summary>
    /// A value indicating whether this assembly has a prerelease version.
    /// </summary>
    internal const bool IsPrerelease = false;
    /// <summary>
    /// The name of the assembly.
    /// </summary>
    internal const string AssemblyName = "MelsaBex.Library";
    /// <summary>
    /// The friendly name of the assembly.
    /// </summary>
    internal const string AssemblyTitle = "MelsaBex.Library";
    /// <summary>
    /// The UTC date of the Git commit from which this assembly was built.
    /// </summary>
    internal static readonly DateTime GitCommitDate = new DateTime(639245502520000000, DateTimeKind.Utc);
    /// <summary>
    /// The UTC author date of the Git commit from which this assembly was built.
    /// </summary>
    internal static readonly DateTime GitCommitAuthorDate = new DateTime(639245502520000000, DateTimeKind.Utc);
}
