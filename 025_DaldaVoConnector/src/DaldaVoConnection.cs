using DaldaVo.Connector.Enums;
using DaldaVo.Connector.Models;
using DaldaVo.DataModels;
using DaldaVo.DataModels.Results;
using DaldaVo.DataModels.Services;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace DaldaVo.Connector
{
    /// <summary>
    /// Establishes a connection with the DaldaVo application and provides methods for performing calculations, creating PDF files, and more
    /// </summary>
    public class DaldaVoConnection : IDisposable
    {

        /// <summary>
        /// The DaldaVo process.
        /// </summary>
        private readonly Process _process;

        /// <summary>
        /// The name of the pipe used for communication with the server pipe.
        /// </summary>
        private readonly string _pipeName;

        /// <summary>
        /// The input pipe used for communication with the server pipe.
        /// </summary>
        private readonly NamedPipeClientStream _inputPipe;

        /// <summary>
        /// The StreamReader used for reading data from the input pipe.
        /// </summary>
        private StreamReader? _reader;

        /// <summary>
        /// The StreamWriter used for writing data to the input pipe.
        /// </summary>
        private StreamWriter? _writer;

        /// <summary>
        /// The encoding used for reading and writing data from and to the input pipe.
        /// </summary>
        private readonly Encoding _encoding = Encoding.UTF8;

        /// <summary>
        /// The ResultModelType of the DaldaVoDataModelResult returned by the Calculate function.
        /// </summary>
        private readonly ResultsModelType _resultsModelType = ResultsModelType.V3;

        /// <summary>
        /// The OutputModelType of the DaldaVoDataModel returned by the RetrieveModel function.
        /// </summary>
        private readonly OutputDataModelType _outputDataModelType = OutputDataModelType.V12;

        /// <summary>
        /// Indicates whether the resources has been disposed.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Initializes a new instance of the DaldaVoConnection class and sets up a connection to the DaldaVo application.
        /// </summary>
        /// <param name="installationDirectory">Path to the DaldaVo installation directory. Default installationDirectory is: C:\Program Files (x86)\PolyStruc\DaldaVo</param>
        /// <exception cref="Exception"></exception>
        public DaldaVoConnection(string installationDirectory = @"C:\Program Files (x86)\PolyStruc\DaldaVo\")
        {
            string exePath = Path.Combine(installationDirectory, "DaldaVo.DesktopUI.exe");

            // A fresh GUID per connection keeps the pipe name unique, so several connections on
            // one machine never attach to each other's desktop process.
            _pipeName = "DaldaVoPipe" + Guid.NewGuid().ToString();

            var startInfo = new ProcessStartInfo
            {
                FileName = exePath,
                Arguments = "/pipe " + _pipeName
            };

            // The pipe client is built before the process starts, but it only connects later in
            // Connect, after the process has had time to create the server end.
            _inputPipe = CreatePipe(_pipeName);
            if (_inputPipe == null)
            {
                throw new Exception("Setup of connection to DaldaVo failed");
            }

            Process? process = null;
            try
            {
                process = Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                throw new Exception($"DaldaVo has not been found. {exePath} does not exist!\n" + ex.Message);
            }
            if (process != null)
                _process = process;
            else
                throw new Exception("DaldaVo has not been found. Process.Start returned null.");

            // A failed connect kills the started process, but the exception is swallowed, so the
            // check on reader and writer below is what reports the failure.
            try
            {
                Connect();
            }
            catch
            {
                process.Kill();
            }

            // Reader and writer are only set by a successful Connect, so a null here means the
            // connection was never made.
            if (_reader == null || _writer == null)
                throw new Exception("Connection to DaldaVo failed.");


        }

        /// <summary>
        /// Indicates whether the pipe is connected to a DaldaVo process.
        /// </summary>
        public bool IsConnected
        {
            get => _inputPipe.IsConnected;
        }

        #region Calculate
        /// <summary>
        /// Sends a DaldaVo model to the DaldaVo application, initiates the calculation and returns the result.
        /// </summary>
        /// <param name="model">DaldaVoDataModel that should be calculated.</param>
        /// <returns>Message returned from the DaldaVo process.</returns>
        /// <exception cref="Exception"></exception>
        public DaldaVoDataModelResult Calculate(DaldaVoDataModel model)
        {
            var modelAsJson = DataAccessService.ConvertModelToString(model);

            return CalculateFromModelJson(modelAsJson);
        }

        /// <summary>
        /// Sends a DaldaVo file to the DaldaVo application, initiates the calculation and returns the result.
        /// </summary>
        /// <param name="daldaVoFilePath">Path to the DaldaVo file on the system.</param>
        /// <returns>Message returned from the DaldaVo process.</returns>
        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="Exception"></exception>
        public DaldaVoDataModelResult Calculate(string daldaVoFilePath)
        {
            if (!File.Exists(daldaVoFilePath))
                throw new FileNotFoundException($"The DaldaVo file '{daldaVoFilePath}' was not found.", daldaVoFilePath);

            var modelAsJson = File.ReadAllText(daldaVoFilePath);

            return CalculateFromModelJson(modelAsJson);
        }

        /// <summary>
        /// Creates a JSON command, sends it to the DaldaVo process, initiates the calculation, and returns the result.
        /// </summary>
        /// <param name="modelAsJson">The DaldaVo file converted to a JSON string.</param>
        /// <returns>Message returned from the DaldaVo process.</returns>
        /// <exception cref="Exception"></exception>
        private DaldaVoDataModelResult? CalculateFromModelJson(string modelAsJson)
        {
            var command = new APIInputMessageModel()
            {
                Command = Command.Calculate,
                ModelAsJson = modelAsJson,
                ResultsModelType = _resultsModelType
            };

            // The protocol is one JSON line per request and one JSON line per reply, so the
            // serialized command must not contain raw newlines; System.Text.Json escapes them
            // inside strings.
            var response = SendAndWaitForResponse(JsonSerializer.Serialize(command));
            var responseModel = JsonSerializer.Deserialize<APIOutputMessageModel>(response);

            // A reply without ResultsAsJson raises an exception carrying the application's message,
            // since the public Calculate signature is declared non-nullable.
            if (responseModel?.ResultsAsJson != null)
            {
                return DataAccessService.ConvertStringToResult(responseModel.ResultsAsJson);
            }

            throw new Exception($"An Error occurred.\n" + responseModel?.Message);
        }
        #endregion

        /// <summary>
        /// Sends a command to open a DaldaVo model in the DaldaVo application.
        /// </summary>
        /// <param name="model">DaldaVoDataModel that should be opened, or null.</param>
        /// <exception cref="Exception"></exception>
        public void Open(DaldaVoDataModel? model = null)
        {
            string? modelAsJson = null;
            if (model != null)
                modelAsJson = DataAccessService.ConvertModelToString(model);

            OpenFromModelJson(modelAsJson);
        }

        /// <summary>
        /// Sends a command to open a DaldaVo file in the DaldaVo application
        /// </summary>
        /// <param name="daldaVoFilePath">Path to the DaldaVo file on the system</param>
        public void Open(string daldaVoFilePath)
        {
            if (!File.Exists(daldaVoFilePath))
                throw new FileNotFoundException($"The DaldaVo file '{daldaVoFilePath}' was not found.", daldaVoFilePath);

            var modelAsJson = File.ReadAllText(daldaVoFilePath);

            OpenFromModelJson(modelAsJson);
        }


        /// <summary>
        /// Creates a JSON command and sends it to the DaldaVo process, requesting the opening of a DaldaVo file
        /// </summary>
        /// <param name="modelAsJson">The DaldaVo file converted to a JSON string</param>
        /// <exception cref="Exception"></exception>
        private void OpenFromModelJson(string? modelAsJson)
        {
            var command = new APIInputMessageModel()
            {
                Command = Command.OpenModel,
                ModelAsJson = modelAsJson,
                ResultsModelType = _resultsModelType
            };

            var response = SendAndWaitForResponse(JsonSerializer.Serialize(command));
            var responseModel = JsonSerializer.Deserialize<APIOutputMessageModel>(response);

            // A reply that deserializes to null is treated as success without any error being
            // raised.
            if (responseModel != null)
            {
                if (responseModel.Success)
                    return;

                throw new Exception($"An Error occurred.\n" + responseModel.Message);
            }
        }

        /// <summary>
        /// Retrieves the current DaldaVo model from the DaldaVo application.
        /// </summary>
        /// <returns>DaldaVoDataModel</returns>
        /// <exception cref="Exception"></exception>
        public DaldaVoDataModel? RetrieveModel()
        {
            var command = new APIInputMessageModel()
            {
                Command = Command.RetrieveModel,
                OutputDataModelType = _outputDataModelType
            };

            var response = SendAndWaitForResponse(JsonSerializer.Serialize(command));
            var responseModel = JsonSerializer.Deserialize<APIOutputMessageModel>(response);

            // Null is returned when the application sends no model back, for example when no model
            // is open.
            if (responseModel?.ResultsAsJson != null)
            {
                return DataAccessService.ConvertStringToModel(responseModel.ResultsAsJson);
            }

            return null;

        }


        #region SavePDF
        /// <summary>
        /// Save a calculation report of the input in DaldaVoDataModel as a pdf file.
        /// </summary>
        /// <param name="model">DaldaVoDataModel that should be exported as pdf.</param>
        /// <param name="pdfFilePath">Path to the place where the PDF should be stored.</param>
        /// <returns></returns>
        public bool SavePDF(DaldaVoDataModel model, string pdfFilePath)
        {
            var modelAsJson = DataAccessService.ConvertModelToString(model);

            return SavePDFFromModelJson(modelAsJson, pdfFilePath);
        }

        /// <summary>
        /// Sends a daldaVo file to DaldaVo Application which generates a report and exports it as a pdf file.
        /// </summary>
        /// <param name="daldaVoFilePath">Path to the daldavo file on the system.</param>
        /// <param name="pdfFilePath">Path to the pdf file where it should be stored.</param>
        /// <returns></returns>
        /// <exception cref="FileNotFoundException"></exception>
        public bool SavePDF(string daldaVoFilePath, string pdfFilePath)
        {
            if (!File.Exists(daldaVoFilePath))
                throw new FileNotFoundException($"The DaldaVo file '{daldaVoFilePath}' was not found.", daldaVoFilePath);

            var modelAsJson = File.ReadAllText(daldaVoFilePath);

            return SavePDFFromModelJson(modelAsJson, pdfFilePath);

        }

        /// <summary>
        /// Creates a JSON command and sends it to DaldaVo Process. Which generates a report and exports it as a pdf file.
        /// </summary>
        /// <param name="modelAsJson">The DaldaVo file converted to a JSON string</param>
        /// <returns>boolean indicating success of failure</returns>
        /// <exception cref="Exception"></exception>
        private bool SavePDFFromModelJson(string modelAsJson, string pdfFilePath)
        {
            // The old write time is read before the command is sent, so the wait below can tell a
            // new PDF from an existing file; a missing file gives DateTime.MinValue.
            var startTime = GetLastWriteTime(pdfFilePath);

            var command = new APIInputMessageModel()
            {
                Command = Command.SavePdf,
                ModelAsJson = modelAsJson,
                FilePathName = pdfFilePath,
                ResultsModelType = _resultsModelType
            };

            var response = SendAndWaitForResponse(JsonSerializer.Serialize(command));
            var responseModel = JsonSerializer.Deserialize<APIOutputMessageModel?>(response);

            if (responseModel != null)
            {
                // Success from the application can arrive before the file is written, so the
                // method polls the file's write time before reporting true.
                if (responseModel.Success)
                {
                    var wasUpdated = WaitForFileUpdated(pdfFilePath, startTime);
                    if (!wasUpdated)
                        throw new Exception($"The file '{pdfFilePath}' was not updated.");

                    return true;
                }


                throw new Exception($"An Error occurred.\n" + responseModel.Message);
            }

            return false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Cleans up the resources used by the DaldaVoConnection.
        /// </summary>
        public void Dispose()
        {
            // The _disposed flag makes repeated calls harmless; the process itself is left
            // running, and CloseApplication is the call that ends it.
            if (!_disposed)
            {
                _writer.Dispose();
                _reader.Dispose();
                _inputPipe.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// Closes the application.
        /// </summary>
        public void CloseApplication()
        {
            Dispose();
            // The pipe is disposed before Kill, so the process no longer has a connected client
            // when it is stopped.
            _process.Kill();
        }

        /// <summary>
        /// Establishes a connection with the created input pipe.
        /// </summary>
        private void Connect()
        {
            // Waits up to 30000 ms (30 s) for the started process to open the server pipe, and
            // throws TimeoutException if it does not.
            _inputPipe.Connect(30000);
            if (!_inputPipe.IsConnected)
            {
                throw new Exception($"Unable to connect to the pipe server.");
            }

            // leaveOpen is true for both reader and writer, so disposing them does not close the
            // shared pipe; the pipe is disposed on its own.
            _reader = new StreamReader(_inputPipe, _encoding, false, 4096, true);
            _writer = new StreamWriter(_inputPipe, _encoding, 4096, true);
        }

        /// <summary>
        /// Creates an pipe client for communication with the server pipe.
        /// </summary>
        /// <param name="name">The name of the (server) pipe to connect to.</param>
        /// <returns>A NamedPipeClientStream instance representing the connected pipe.</returns>
        static NamedPipeClientStream CreatePipe(string name)
        {
            // The "." server name limits the connection to a pipe on the local machine.
            return new NamedPipeClientStream(".", name, PipeDirection.InOut, PipeOptions.Asynchronous);
        }

        /// <summary>
        /// Sends a command to the DaldaVo process and waits to receive a response.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>A response from the DaldaVo process.</returns>
        /// <exception cref="Exception"></exception>
        string SendAndWaitForResponse(string command)
        {
            if (!_inputPipe.CanWrite)
                throw new InvalidOperationException("The input pipe is not writable.");


            try
            {
                // Flush is required so the command line actually reaches the server before the
                // blocking ReadLine waits for its answer.
                _writer.WriteLine(command);
                _writer.Flush();

                // ReadLine blocks with no timeout, so a process that never replies stalls the
                // caller.
                var response = _reader.ReadLine();
                if (string.IsNullOrEmpty(response))
                    throw new Exception("No response received from the server.");

                return response;
            }
            catch (Exception ex)
            {
                // Rethrowing a new exception keeps only the message and drops the inner exception
                // and its stack trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Gets the last write time of a PDF file.
        /// </summary>
        /// <param name="pdfFilePath">Path to pdf." </param>
        /// <returns>DateTime</returns>
        private DateTime GetLastWriteTime(string pdfFilePath)
        {
            return File.Exists(pdfFilePath) ? File.GetLastWriteTime(pdfFilePath) : DateTime.MinValue;
        }

        /// <summary>
        /// Waits until a PDF file has been updated on the disk.
        /// </summary>
        /// <param name="pdfFilePath">Path to pdf." </param>
        /// <param name="initialWriteTime">Last written time for the given file.</param>
        /// <param name="maxWaitTimeSec">Maximum time to wait in seconds.</param>
        /// <returns></returns>
        private bool WaitForFileUpdated(string pdfFilePath, DateTime initialWriteTime, double maxWaitTimeSec = 20)
        {
            double waitTime = 0;

            var wasUpdated = false;

            int intervalMs = 200;

            // The 200 ms poll runs about 100 times within the 20 s default, and waitTime counts
            // only the sleep time, not the file checks.
            while (waitTime < maxWaitTimeSec)
            {
                if (File.Exists(pdfFilePath))
                {
                    var currentWriteTime = File.GetLastWriteTime(pdfFilePath);

                    // Any change in write time counts as an update, including one that moves the
                    // time backwards.
                    if (currentWriteTime != initialWriteTime)
                    {
                        wasUpdated = true;
                        break;
                    }
                }

                Thread.Sleep(intervalMs);
                waitTime += intervalMs / 1000.0;

            }

            return wasUpdated;
        }
        #endregion


    }

}
