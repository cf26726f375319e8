#pragma warning disable
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
static class ThisAssembly {
    internal const string AssemblyVersion = "3.0.0.0";
    internal const string AssemblyFileVersion = "3.0.11.59990";
    internal const string AssemblyInformationalVersion = "3.0.11+ea564d27d8";
    internal const string GitCommitId = "ea564d27d86b5112f73625ebe651d3b840b0dcf7";
    /// <summary>
    /// DateTime cannot be a const, so the commit dates are static readonly values built from a UTC
    /// tick count.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(639245334220000000L, global::System.DateTimeKind.Utc);
    internal const string AssemblyName = "BelveZa.Timber.Documentation.Library";
    internal const string RootNamespace = "BelveZa.Timber.Documentation.Library";
    internal const string AssemblyTitle = "BelveZa.Timber.Documentation.Library";
    internal const string AssemblyConfiguration = "Debug";
    /// <summary>
    /// These flags are const bools, so any branch that tests them is fixed at compile time.
    /// </summary>
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = false;
    internal static readonly global::System.DateTime GitCommitAuthorDate = new global::System.DateTime(639245334220000000L, global::System.DateTimeKind.Utc);
}
