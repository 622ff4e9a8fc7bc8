#pragma warning disable
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.146.9529"), ExcludeFromCodeCoverage]
static class VersionInfo
{
    internal const string Configuration = "Release";

    internal const string Version = "2.6.1.37";

    internal const string InformationalVersion = "2.6.1.37+8c65e84393";

    internal const string AssemblyName = "LayersStruct";

    internal const string ProductName = "LayersStruct";

    internal const string AssemblyVersion = "2.6.0.0";

    internal static readonly DateTime VersionDate = new DateTime(638902458070000000L, DateTimeKind.Utc);

    internal const string CommitHash = "8c65e8439327332c989c9331883c7fa07888779f";

    internal const bool IsPublicRelease = false;

    internal const bool IsPrerelease = false;

    internal const string RepositoryName = "LayersStruct";
}
