// Plain stand-in for the CyveVik ShearWall application, which is another program and not in this
// repo. Started as "<exe> /pipe NAME", it serves the named pipe with the connector's protocol: one
// JSON request line, one JSON reply line. It keeps the model it was sent and saves it as a
// CyveVik file; it has no wall calculation, and its PDF only says that it comes from this stand-in.
using System.IO.Pipes;
using System.Text.Json;
using CyveVik.Tool.Wall.DataModels;
using CyveVik.Tool.Wall.DataModels.Services;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

const string StandIn = "CyveVik ShearWall stand-in";

int pipeIndex = Array.IndexOf(args, "/pipe");
if (pipeIndex < 0 || pipeIndex + 1 >= args.Length)
{
    Console.Error.WriteLine($"{StandIn}: usage: /pipe NAME");
    return 1;
}

CyveVikWallDataModel? model = null;

using var pipe = new NamedPipeServerStream(args[pipeIndex + 1], PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
pipe.WaitForConnection();

using var reader = new StreamReader(pipe, System.Text.Encoding.UTF8, false, 4096, true);
using var writer = new StreamWriter(pipe, new System.Text.UTF8Encoding(false), 4096, true);

// Serves until the connector closes its end of the pipe.
string? line;
while ((line = reader.ReadLine()) != null)
{
    APIOutputMessageModel output;
    try
    {
        output = Handle(JsonSerializer.Deserialize<APIInputMessageModel>(line)!);
    }
    catch (Exception e)
    {
        output = new APIOutputMessageModel { Success = false, Message = $"{StandIn}: {e.Message}" };
    }

    writer.WriteLine(JsonSerializer.Serialize(output));
    writer.Flush();
}

return 0;

APIOutputMessageModel Handle(APIInputMessageModel input)
{
    switch (input.Command)
    {
        case Command.OpenModel:
            model = input.ModelAsJson != null ? DataAccessService.ConvertStringToModel(input.ModelAsJson) : new CyveVikWallDataModel();
            return new APIOutputMessageModel { Success = true, Message = $"{StandIn}: model opened." };

        case Command.RetrieveModel:
            return new APIOutputMessageModel
            {
                Success = model != null,
                Message = model != null ? $"{StandIn}: model retrieved." : $"{StandIn}: no model is open.",
                ResultsAsJson = model != null ? DataAccessService.ConvertModelToString(model) : null,
            };

        case Command.SaveCyveVikFile:
            model = DataAccessService.ConvertStringToModel(input.ModelAsJson!);
            DataAccessService.SaveModelToFile(model, input.FilePathName!);
            return new APIOutputMessageModel { Success = true, Message = $"{StandIn}: saved {input.FilePathName}." };

        case Command.SavePdf:
            model = DataAccessService.ConvertStringToModel(input.ModelAsJson!);
            SavePdf(input.FilePathName!);
            return new APIOutputMessageModel { Success = true, Message = $"{StandIn}: saved {input.FilePathName}, a page without wall results." };

        case Command.Calculate:
            model = DataAccessService.ConvertStringToModel(input.ModelAsJson!);
            return new APIOutputMessageModel { Success = false, Message = $"{StandIn}: it has no wall calculation, so no results." };

        default:
            return new APIOutputMessageModel { Success = false, Message = $"{StandIn}: unknown command {input.Command}." };
    }
}

void SavePdf(string path)
{
    var document = new PdfDocument();
    var page = document.AddPage();
    using (var graphics = XGraphics.FromPdfPage(page))
    {
        var font = new XFont("DejaVu Sans", 12);
        graphics.DrawString($"This page comes from the {StandIn}.", font, XBrushes.Black, new XPoint(50, 60));
        graphics.DrawString($"Wall {model?.Width} x {model?.Height}: no wall calculation was made.", font, XBrushes.Black, new XPoint(50, 80));
    }
    document.Save(path);
}

// The connector's wire messages: enums travel as their numbers, in this order.
enum Command
{
    Calculate,
    SavePdf,
    OpenModel,
    RetrieveModel,
    SaveCyveVikFile,
}

class APIInputMessageModel
{
    public Command Command { get; set; }
    public string? ModelAsJson { get; set; }
    public string? FilePathName { get; set; }
    public int? ResultsModelType { get; set; }
    public int? OutputDataModelType { get; set; }
}

class APIOutputMessageModel
{
    public bool Success { get; set; }
    public string Message { get; set; } = "";
    public string? ResultsAsJson { get; set; }
}
