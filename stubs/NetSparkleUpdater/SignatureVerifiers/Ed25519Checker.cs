// Stand-in for the updater library's Ed25519 signature checker (see SparkleUpdater.cs). It is not
// the real updater library: nothing is downloaded, so it checks no signature.
using NetSparkleUpdater.Enums;

namespace NetSparkleUpdater.SignatureVerifiers;

public class Ed25519Checker
{
    public Ed25519Checker(SecurityMode mode, string publicKey) { }
}
