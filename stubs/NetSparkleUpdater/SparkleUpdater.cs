// Stand-in for the updater library's updater, which no package registry serves here. It is not the
// real updater library: it takes the feed address, the signature checker and the downloaders, and
// the check that StartLoop starts reads no feed, so no server is contacted and no update is ever
// found. Only what the code calls is here.
using NetSparkleUpdater.Downloaders;
using NetSparkleUpdater.SignatureVerifiers;

namespace NetSparkleUpdater;

public class SparkleUpdater
{
    public SparkleUpdater(string appcastUrl, Ed25519Checker signatureVerifier) { }

    public WebRequestAppCastDataDownloader? AppCastDataDownloader { get; set; }

    public WebClientFileDownloader? UpdateDownloader { get; set; }

    public void StartLoop(bool doInitialCheck) { }
}
