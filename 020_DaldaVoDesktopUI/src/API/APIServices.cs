/*
 * Runs a named-pipe server on a background task that serves one client at a time, reading one
 * UTF-8 JSON request per line and writing one reply line per request. Each request is
 * deserialized, its optional embedded model is converted, and its command is dispatched to
 * calculate, save a PDF, open the model or retrieve it. Handlers reach the shared state service
 * through the WPF dispatcher, so pipe requests and the UI work on the same model and result.
 * Replies are output messages serialized to JSON, except an empty request, which gets plain text.
 * StartListeningForMessages needs a non-blank pipe name, such as the one GetPipeNameFromArgs
 * finds.
 */
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using DaldaVo.Connector.Enums;
using DaldaVo.Connector.Models;
using DaldaVo.DataModels;
using DaldaVo.DataModels.Services;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Results;
using System;
using System.Threading;
using System.Text;
using System.Windows;
using System.Text.Json;

namespace DaldaVo.DesktopUI.API;

internal class APIServices
{
    /// <summary>
    /// Created when listening starts; its token ends the accept loop and cancels a pending wait for
    /// a client.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    private Task _listeningTask;

    private readonly StateService _stateService = StateService.GetInstance();
    private readonly PDFDocumentationService _documentationService = new();

    /// <summary>
    /// Returns the argument after the first "/pipe" flag, matched case-insensitively; for example
    /// {"/PIPE", "calc1"} gives "calc1". A flag in last position has no value, so scanning goes on
    /// and ends with null.
    /// </summary>
    internal string GetPipeNameFromArgs(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (string.Equals(args[i], "/pipe", StringComparison.OrdinalIgnoreCase))
            {
                // Ensure there is another argument after the flag for the pipe name
                if (i + 1 < args.Length)
                {
                    return args[i + 1];
                }
            }
        }
        return null; // No pipe name found
    }

    internal void StartListeningForMessages(string pipeName)
    {
        // A blank name starts no server, and _listeningTask stays null.
        if (!string.IsNullOrWhiteSpace(pipeName))
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            _listeningTask = Task.Run(async () =>
            {
                while (!token.IsCancellationRequested)
                {
                    try
                    {
                        // Allows one server instance in message mode. The asynchronous option lets
                        // WaitForConnectionAsync observe the token. A fresh instance is created
                        // for each client after the previous one disconnects.
                        using (var pipeServer = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous))
                        {
                            await pipeServer.WaitForConnectionAsync(token);

                            using (var sr = new StreamReader(pipeServer, Encoding.UTF8))
                            using (var sw = new StreamWriter(pipeServer, Encoding.UTF8))
                            {
                                while (pipeServer.IsConnected && !token.IsCancellationRequested)
                                {
                                    // Each line is one request, so a client must end every JSON
                                    // message with a newline.
                                    var message = await sr.ReadLineAsync();
                                    if (message == null)
                                        break; // Client disconnected
                                    message = message?.Trim();

                                    string resultMessage = await ProcessMessage(message);

                                    sw.WriteLine(resultMessage);
                                    // Flushing after every reply lets the client read it before it
                                    // sends its next request.
                                    sw.Flush();
                                }
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Only cancellation ends the outer loop. Any other failure, including an
                        // exception from ProcessMessage, drops the client without a reply and
                        // waits for a new connection.
                        break; // Exit the loop when the operation is cancelled
                    }
                    catch
                    {
                        // Drop this connection and keep listening for new ones
                    }
                }
            }, token);
        }
    }

    /// <summary>
    /// Malformed JSON and unknown commands throw here rather than returning an error reply. The
    /// model is converted before dispatch, even for RetrieveModel, which ignores it.
    /// </summary>
    private async Task<string> ProcessMessage(string message)
    {
        if (string.IsNullOrEmpty(message))
            return "No message received";

        var inputMessageModel = JsonSerializer.Deserialize<APIInputMessageModel>(message);
        if (inputMessageModel == null)
            return "Unknown message";

        DaldaVoDataModel model = null;
        if (!string.IsNullOrEmpty(inputMessageModel.ModelAsJson))
        {
            model = DataAccessService.ConvertStringToModel(inputMessageModel.ModelAsJson);
        }

        switch (inputMessageModel.Command)
        {
            case Command.Calculate:
                return await Calculate(model, inputMessageModel.ResultsModelType);
            case Command.SavePdf:
                return await SavePDF(model, inputMessageModel.FilePathName);
            case Command.OpenModel:
                return OpenModel(model);
            case Command.RetrieveModel:
                return await RetrieveModel(inputMessageModel.OutputDataModelType);
            default:
                throw new System.Exception("Unknown command");
        }
    }

    /// <summary>
    /// The model is placed in the state service and calculated there, then the service's Result is
    /// serialized in the requested version. ResultsAsJson is null when no results version is given.
    /// A null result reply carries the state service's error message.
    /// </summary>
    private async Task<string> Calculate(DaldaVoDataModel? model, ResultsModelType? resultsModelType)
    {
        if (model == null)
            return new APIOutputMessageModel() { Message = "Model was Null - No calculation completed." }.ToJson();

        DaldaVoResult result;
        try
        {
            SetModelToStateService(model);
            result = await CalculateModelInStateService();
        }
        catch (Exception e)
        {
            return new APIOutputMessageModel() { Message = "Could not calculate model - " + e.Message }.ToJson();
        }

        if (result != null)
        {
            var resultsAsJson = result.ConvertToResults(resultsModelType);
            return new APIOutputMessageModel() { Message = "Calculation completed.", ResultsAsJson = resultsAsJson, Success = true }.ToJson();
        }
        else
        {
            return new APIOutputMessageModel() { Message = "Result was Null - No calculation completed. " + _stateService.ErrorMessage }.ToJson();
        }

    }

    /// <summary>
    /// Replaces the state service model. Without a model the state is left unchanged.
    /// </summary>
    private string OpenModel(DaldaVoDataModel model)
    {
        if (model != null)
        {
            try
            {
                SetModelToStateService(model);
            }
            catch (Exception e)
            {
                return new APIOutputMessageModel() { Message = "Could not set model - " + e.Message }.ToJson();
            }

            return new APIOutputMessageModel() { Message = "Model opened.", Success = true }.ToJson();
        }
        else return new APIOutputMessageModel() { Message = "Model was Null", Success = true }.ToJson();

    }

    /// <summary>
    /// Reads whatever model the state service currently holds, whether it was set by the UI or by
    /// an earlier command. The model is read on the dispatcher thread. A null output type leaves
    /// ResultsAsJson null.
    /// </summary>
    private async Task<string> RetrieveModel(OutputDataModelType? outputDataModelType)
    {
        DaldaVoModel? model;
        try
        {
            model = await Application.Current.Dispatcher.InvokeAsync(() => _stateService.Model);
        }
        catch (Exception e)
        {
            return new APIOutputMessageModel() { Message = "Could not retrieve model - " + e.Message }.ToJson();
        }

        if (model != null)
        {
            var modelAsJson = model.ConvertToDataModel(outputDataModelType);
            return new APIOutputMessageModel() { Message = "Model was retrieved", ResultsAsJson = modelAsJson, Success = true }.ToJson();
        }

        else
            return new APIOutputMessageModel() { Message = "Model was Null." }.ToJson();
    }

    /// <summary>
    /// The model is stored before printing, so the state keeps the new model even when the PDF
    /// cannot be written.
    /// </summary>
    private async Task<string> SavePDF(DaldaVoDataModel? model, string fileNamePath)
    {
        if (model != null)
        {
            try
            {
                SetModelToStateService(model);
                var (succeeded, message) = await SavePDFModelInStateService(fileNamePath);

                if (!succeeded)
                    return new APIOutputMessageModel() { Message = "Could not Save model - " + message }.ToJson();
            }
            catch (Exception e)
            {
                return new APIOutputMessageModel() { Message = "Could not Save model - " + e.Message }.ToJson();
            }
            return new APIOutputMessageModel() { Message = "Calculation completed.", Success = true }.ToJson();
        }
        else
            return new APIOutputMessageModel() { Message = "Model was Null - No pdf created." }.ToJson();
    }



    /// <summary>
    /// The adapter conversion runs on the pipe thread. Only the assignment is marshalled onto the
    /// UI thread.
    /// </summary>
    private void SetModelToStateService(DaldaVoDataModel dataModel)
    {
        var output = DataModelToModelAdapter.GetModel(dataModel);

        Application.Current.Dispatcher.Invoke(() =>
        {
            _stateService.Model = output;
        });
    }

    private async Task<DaldaVoResult> CalculateModelInStateService()
    {
        // InvokeAsync yields a DispatcherOperation wrapping the calculation Task. The first await
        // obtains that Task and the second waits for it to finish, so Result is read only after
        // the calculation ends.
        await await Application.Current.Dispatcher.InvokeAsync(() => _stateService.CalculateAsync());

        return _stateService.Result;
    }

    private async Task<(bool succeeded, string message)> SavePDFModelInStateService(string fileName)
    {
        (bool succeeded, string message) output = (false, null);
        // An empty file name skips printing and returns (false, null), which SavePDF reports as a
        // failure with no detail.
        if(!string.IsNullOrEmpty(fileName))
        {
            // The tuple is assigned inside the awaited lambda, so it holds the print outcome and
            // error message by the time it is returned.
            await await Application.Current.Dispatcher.InvokeAsync(async () =>
            {
                var succeeded = await _stateService.PrintPDF_API(fileName, _documentationService);
                output = (succeeded, _stateService.ErrorMessage);
            });
        }
        return output;
    }
}
