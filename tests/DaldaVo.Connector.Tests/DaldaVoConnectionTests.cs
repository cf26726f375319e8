/*
 * Tests the DaldaVo connector with a shell script placed under the desktop program's name. The
 * script records the arguments it is started with, and the test reads the pipe name from them and
 * serves that named pipe itself, answering one JSON request per line. WithProgram sets up the
 * steps in order: it creates the folder, starts the server task and constructs the connection,
 * then runs the test body, closes the program and requires the server task to finish. The recorded
 * requests let the tests check what the connector sent: the command, the requested result and
 * model versions, and the model JSON.
 */
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using DaldaVo.Connector.Enums;
using DaldaVo.Connector.Models;
using DaldaVo.DataModels;
using DaldaVo.DataModels.Results;
using DaldaVo.DataModels.Services;
using DaldaVo.DataModels.Steel;
using Xunit;

namespace DaldaVo.Connector.Tests;

public class DaldaVoConnectionTests
{
    private static DaldaVoDataModel CreateModel() => new()
    {
        LoadCases = [new LoadCase { Name = "Dead", LoadGroup = "G", PointLoads = [new DataModels.Loads.PointLoad { Location = 1.5, LoadZ = 10 }] }],
        LoadGroups = [new DataModels.LoadGroups.LoadGroup { Name = "G", Type = DataModels.LoadGroups.LoadGroupType.PermanentLoad, CustomLoadDuration = DataModels.LoadGroups.LoadDuration.Permanent }],
        ColumnProperties = new ColumnProperties
        {
            ColumnType = ColumnType.SteelColumn,
            SteelColumnProperties = new SteelColumnProperties { SectionName = "HE200A", SteelGrade = new SteelMaterial { Name = "S275" } }
        }
    };

    /// <summary>
    /// Puts a stand-in program named like the desktop program into a fresh folder. It only writes
    /// its arguments to args.txt and then waits, so the test itself can serve the pipe it names.
    /// </summary>
    private static string CreateInstallationFolder()
    {
        var folder = Directory.CreateTempSubdirectory("daldavo").FullName;
        var exe = Path.Combine(folder, "DaldaVo.DesktopUI.exe");
        // The arguments go to args.tmp first and are then renamed to args.txt, so the polling
        // server never reads a half-written file. exec sleep keeps the process alive for up to 60
        // seconds.
        File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args.tmp\"\nmv \"$(dirname \"$0\")/args.tmp\" \"$(dirname \"$0\")/args.txt\"\nexec sleep 60\n");
        // The script needs the user execute bit to be started as a program.
        File.SetUnixFileMode(exe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        return folder;
    }

    /// <summary>
    /// Answers each request line as the desktop program's API does: results and models go back
    /// as JSON in the version the request asks for, and a request to open a model is refused.
    /// </summary>
    private static async Task ServeAsync(string folder, List<APIInputMessageModel> requests)
    {
        var argsFile = Path.Combine(folder, "args.txt");
        // Polls every 20 ms until the started script has written its arguments.
        while (!File.Exists(argsFile))
            await Task.Delay(20);
        // echo joins the arguments with spaces, so splitting on spaces gives "/pipe" and then the
        // pipe name.
        var args = File.ReadAllText(argsFile).Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        Assert.Equal("/pipe", args[0]);

        // A single server instance in byte mode is enough, because the connector opens one
        // connection and each message ends with a newline.
        using var server = new NamedPipeServerStream(args[1], PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        await server.WaitForConnectionAsync();
        using var reader = new StreamReader(server, Encoding.UTF8);
        using var writer = new StreamWriter(server, Encoding.UTF8);
        // ReadLineAsync returns null once the client side closes, which ends the loop and lets the
        // server task complete.
        while (await reader.ReadLineAsync() is { } line)
        {
            var request = JsonSerializer.Deserialize<APIInputMessageModel>(line)!;
            requests.Add(request);
            // Results are written in the version given by the requested ResultsModelType value
            // plus 1, and models in the OutputDataModelType value plus 10. Any other command, such
            // as opening a model, gets the refusal message.
            var reply = request.Command switch
            {
                Command.Calculate when string.IsNullOrEmpty(request.ModelAsJson) => new APIOutputMessageModel
                {
                    Message = "Model was Null - No calculation completed."
                },
                Command.Calculate => new APIOutputMessageModel
                {
                    Success = true,
                    ResultsAsJson = DataAccessService.ConvertResultToString(new DaldaVoDataModelResult { ULSUtilization = 0.8 }, (int)request.ResultsModelType!.Value + 1)
                },
                Command.RetrieveModel => new APIOutputMessageModel
                {
                    Success = true,
                    ResultsAsJson = DataAccessService.ConvertModelToString(CreateModel(), (int)request.OutputDataModelType!.Value + 10)
                },
                _ => new APIOutputMessageModel { Message = "Could not set model" }
            };
            await writer.WriteLineAsync(reply.ToJson());
            // The writer buffers, so each reply is flushed at once; otherwise the connector would
            // wait for a reply that never arrives.
            await writer.FlushAsync();
        }
    }

    /// <summary>
    /// Starts the stand-in program with the test serving its pipe, hands the connection to the
    /// test, then closes the program and checks that the serving ended.
    /// </summary>
    private static void WithProgram(Action<DaldaVoConnection, string, List<APIInputMessageModel>> test)
    {
        var folder = CreateInstallationFolder();
        var requests = new List<APIInputMessageModel>();
        // The server runs in the background, because it must be waiting for args.txt while the
        // connection starts the program.
        var server = Task.Run(() => ServeAsync(folder, requests));

        var connection = new DaldaVoConnection(folder);
        try
        {
            test(connection, folder, requests);
        }
        finally
        {
            // Closing in finally ends the sleeping script even when the test body fails.
            connection.CloseApplication();
            Directory.Delete(folder, true);
        }
        // If the server task faulted, for example on the "/pipe" assertion, Wait rethrows that
        // failure here. A false result means the pipe was never closed.
        Assert.True(server.Wait(TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public void Connection_StartsTheProgramAndExchangesMessages()
    {
        WithProgram((connection, _, requests) =>
        {
            var result = connection.Calculate(CreateModel());
            Assert.Equal(0.8, result.ULSUtilization);

            var calculate = requests[0];
            Assert.Equal(Command.Calculate, calculate.Command);
            // requests[0] is the first line the server received, so this checks the order in which
            // the connector sent its messages.
            Assert.Equal(ResultsModelType.V3, calculate.ResultsModelType);
            Assert.Equal("HE200A", DataAccessService.ConvertStringToModel(calculate.ModelAsJson!).ColumnProperties!.SteelColumnProperties!.SectionName);

            var model = connection.RetrieveModel();
            Assert.Equal(OutputDataModelType.V12, requests[1].OutputDataModelType);
            // A request to retrieve the model carries no model of its own.
            Assert.Null(requests[1].ModelAsJson);
            // LoadZ 10 comes from the CreateModel that the server returned, so this proves the
            // reply was deserialized.
            Assert.Equal(10, model!.LoadCases![0].PointLoads![0].LoadZ);

            // The server refuses the open request, and the connector is expected to throw with the
            // server's message.
            var error = Assert.Throws<Exception>(() => connection.Open(CreateModel()));
            Assert.Contains("Could not set model", error.Message);
        });
    }

    [Fact]
    public void Calculate_ModelTheProgramCannotCalculate_ThrowsWithItsMessage()
    {
        WithProgram((connection, folder, _) =>
        {
            var emptyFile = Path.Combine(folder, "empty.pccx");
            File.WriteAllText(emptyFile, "");

            // The empty file's content gives the empty-model branch of the server, whose message
            // the exception must carry.
            var error = Assert.Throws<Exception>(() => connection.Calculate(emptyFile));
            Assert.Contains("Model was Null - No calculation completed.", error.Message);
        });
    }

    [Fact]
    public void Connection_WithoutTheProgram_Throws()
    {
        var folder = Directory.CreateTempSubdirectory("daldavo").FullName;

        var error = Assert.Throws<Exception>(() => new DaldaVoConnection(folder));

        Assert.Contains("DaldaVo.DesktopUI.exe does not exist", error.Message);
        // The folder is empty, so a non-recursive delete is enough.
        Directory.Delete(folder);
    }
}
