/*
 * Drives the wall connector end to end against the program that the build places beside the tests.
 * Most tests connect, which starts that program, and then open, retrieve, save, calculate or close
 * through it. Every call that waits on the program goes through Bounded, so a hung exchange fails
 * the test after 30 seconds instead of blocking the run. Each test instance gets its own temporary
 * folder for output files, which Dispose deletes recursively, and models are compared through
 * their serialized strings.
 */
using System.Diagnostics;
using CyveVik.Tool.Wall.DataModels;
using CyveVik.Tool.Wall.DataModels.Services;

namespace CyveVik.Tool.Wall.Connector.Tests;

/// <summary>
/// Runs the connector against the stand-in wall application, which the build puts beside the tests
/// as CyveVik.Tool.Wall.DesktopUI.exe, the name the connector starts.
/// </summary>
public class CyveVikWallConnectionTests : IDisposable
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
    private readonly string folder = Directory.CreateTempSubdirectory("CyveVikWall").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// Runs the job on the thread pool and waits at most Timeout; WaitAsync throws TimeoutException
    /// when time runs out, and GetResult rethrows the job's own exception rather than an
    /// AggregateException.
    /// </summary>
    private static T Bounded<T>(Func<T> job) => Task.Run(job).WaitAsync(Timeout).GetAwaiter().GetResult();

    /// <summary>
    /// AppContext.BaseDirectory is the test output folder, where the program the connector starts
    /// is placed.
    /// </summary>
    private static CyveVikWallConnection Connect() => Bounded(() => new CyveVikWallConnection(AppContext.BaseDirectory));

    // On Linux a process is named after the file it runs.
    private static int[] StandIns() => Process.GetProcessesByName("CyveVik.Tool.Wall.DesktopUI.exe").Select(p => p.Id).ToArray();

    /// <summary>
    /// Builds a fresh model on each call, so one test's changes cannot leak into the model used as
    /// the expected value.
    /// </summary>
    private static CyveVikWallDataModel Wall() => new CyveVikWallDataModel
    {
        Width = 6.0,
        Height = 3.0,
        StringerDistanceLeft = 0.1,
        Openings = [new Opening { X1 = 1.0, X2 = 2.0, Y1 = 0.0, Y2 = 2.1 }],
        LoadCombinations = [new LoadCombination { Name = "ULS 1" }],
        CalculateReaction = true,
    };

    [Fact]
    public void Connect_StartsApplicationAndConnects()
    {
        using var connection = Connect();

        Assert.True(connection.IsConnected);
    }

    [Fact]
    public void Open_ThenRetrieveModel_GivesSameModelBack()
    {
        using var connection = Connect();

        // Open returns nothing, so the lambda returns 0 to fit Bounded's Func<T>.
        Bounded(() => { connection.Open(Wall()); return 0; });
        var model = Bounded(connection.RetrieveModel);

        // Comparing serialized strings checks every serialized field at once.
        Assert.Equal(DataAccessService.ConvertModelToString(Wall()), DataAccessService.ConvertModelToString(model!));
    }

    [Fact]
    public void SaveCyveVikFile_WritesFileThatReadsBack()
    {
        using var connection = Connect();
        string path = Path.Combine(folder, "wall" + DataAccessService.FileExtension);

        Assert.True(Bounded(() => connection.SaveCyveVikFile(Wall(), path)));

        // Reading the file back goes through FileAccessService, not the connection, so the check
        // does not depend on the program.
        var model = FileAccessService.LoadModelFromFile(path);
        Assert.Equal(DataAccessService.ConvertModelToString(Wall()), DataAccessService.ConvertModelToString(model));
    }

    [Fact]
    public void CalculateAndSavePDF_ReturnWhatApplicationAnswered()
    {
        using var connection = Connect();
        string pdf = Path.Combine(folder, "wall.pdf");

        // The stand-in has no wall calculation and sends no results.
        Assert.Null(Bounded(() => connection.Calculate(Wall())));
        Assert.True(Bounded(() => connection.SavePDF(Wall(), pdf)));
        // A PDF file begins with the "%PDF" header, so only the first four characters are
        // compared.
        Assert.Equal("%PDF", File.ReadAllText(pdf)[..4]);
    }

    [Fact]
    public void MissingInputFile_ThrowsFileNotFound()
    {
        using var connection = Connect();
        string missing = Path.Combine(folder, "missing" + DataAccessService.FileExtension);

        // Each file-path overload is expected to fail with FileNotFoundException for a path that
        // does not exist.
        Assert.Throws<FileNotFoundException>(() => connection.Open(missing));
        Assert.Throws<FileNotFoundException>(() => connection.Calculate(missing));
        Assert.Throws<FileNotFoundException>(() => connection.SavePDF(missing, Path.Combine(folder, "wall.pdf")));
        Assert.Throws<FileNotFoundException>(() => connection.SaveCyveVikFile(missing, Path.Combine(folder, "wall.pstrSW")));
    }

    [Fact]
    public void CloseApplication_EndsProcess()
    {
        // The new process is found as the one present after connecting but not before; Single
        // fails if none or more than one appeared.
        var before = StandIns();
        var connection = Connect();
        var process = Process.GetProcessById(StandIns().Except(before).Single());

        connection.CloseApplication();

        // WaitForExit returns false if the process is still running when Timeout ends.
        Assert.True(process.WaitForExit(Timeout));
    }

    [Fact]
    public void WrongInstallationFolder_HasNotBeenFound()
    {
        // Throws<Exception> requires the exact Exception type, so a more specific exception type
        // would fail this test.
        var e = Assert.Throws<Exception>(() => new CyveVikWallConnection(Path.Combine(folder, "nowhere")));

        Assert.Contains("has not been found", e.Message);
    }
}
