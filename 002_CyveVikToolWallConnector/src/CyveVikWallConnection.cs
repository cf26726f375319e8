/*
 * Starts the ShearWall desktop application as a child process and talks to it over a named pipe,
 * with this class as the client. Each public call turns a data model, or a file's raw text, into
 * JSON and wraps it in an APIInputMessageModel with a Command. It writes that as one line and
 * blocks until one response line arrives, which it parses as an APIOutputMessageModel. The save
 * calls also poll the target file until its write time changes. The reader and writer are created
 * once in the constructor and reused by every request until Dispose or CloseApplication disposes
 * them.
 */
using CyveVik.Tool.Wall.Connector.Enums;
using CyveVik.Tool.Wall.Connector.Models;
using CyveVik.Tool.Wall.DataModels;
using CyveVik.Tool.Wall.DataModels.Results;
using CyveVik.Tool.Wall.DataModels.Services;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;

namespace CyveVik.Tool.Wall.Connector
{
    public class CyveVikWallConnection : IDisposable
    {
        /// <summary>
        /// Child process started by the constructor; killed by CloseApplication, or at once if the
        /// pipe connection fails.
        /// </summary>
        private readonly Process _process;
        /// <summary>
        /// Unique per instance and passed to the application on its command line, so both ends open
        /// the same pipe.
        /// </summary>
        private readonly string _pipeName;
        private readonly NamedPipeClientStream _inputPipe;
        /// <summary>
        /// Never assigned here, so it holds the enum default, V3. It is sent with the Calculate,
        /// Open and Save requests.
        /// </summary>
        private readonly ResultsModelType _resultsModelType;
        /// <summary>
        /// Also left at its default, V3; only RetrieveModel sends it.
        /// </summary>
        private readonly OutputDataModelType _outputDataModelType;

        /// <summary>
        /// Nullable because only Connect creates it. The constructor throws if it is still null, so
        /// the null-forgiving uses in later methods rely on a finished construction.
        /// </summary>
        private StreamReader? _reader;
        private StreamWriter? _writer;
        /// <summary>
        /// Lets Dispose run its cleanup once, so CloseApplication can call it after an explicit
        /// Dispose.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Lets result doubles be read from the JSON strings "NaN", "Infinity" and "-Infinity". It
        /// is used only for the nested results payload, not for the response envelope.
        /// </summary>
        private static readonly JsonSerializerOptions _resultDeserializeOptions = new JsonSerializerOptions
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        /// <summary>
        /// Shared by reader and writer so both directions of the pipe use UTF-8.
        /// </summary>
        readonly System.Text.Encoding _encoding = System.Text.Encoding.UTF8;

        /// <summary>
        /// Starts the CyveVik Wall application and connects to it through a named pipe.
        /// </summary>
        /// <param name="installationDirectory">Installation path where the Wall application is installed.</param>
        /// <exception cref="Exception"></exception>
        public CyveVikWallConnection(string installationDirectory = @"C:\Program Files (x86)\PolyStruc\CyveVik ShearWall\")
        {
            string exePath = Path.Combine(installationDirectory, "CyveVik.Tool.Wall.DesktopUI.exe");

            // A fresh GUID suffix keeps two connections open at once from colliding on the same
            // pipe name.
            _pipeName = "CyveVikWallPipe" + Guid.NewGuid().ToString();
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                FileName = exePath,
                Arguments = "/pipe " + _pipeName,
            };

            // Only builds the client stream; no connection is attempted until Connect, after the
            // server process exists.
            _inputPipe = CreatePipe(_pipeName);
            if (_inputPipe == null)
            {
                throw new Exception("Setup of connection to CyveVik ShearWall failed");
            }

            Process? proc = null;
            try
            {
                // Any exception from Process.Start is rethrown with the executable path added to
                // its message.
                proc = Process.Start(startInfo);
            }
            catch (Exception e)
            {
                throw new Exception("CyveVik ShearWall has not been found. " + exePath + " does not exist!\n" + e.Message);
            }
            if (proc != null) {
                this._process = proc;
            }
            else {
                throw new Exception("CyveVik ShearWall has not been found. Process.Start returned null.");
            }

            try
            {
                // Blocks for up to 30 seconds while the starting application opens its pipe
                // server.
                Connect();
            }
            catch
            {
                // The failure is not rethrown here; killing the process leaves _reader and _writer
                // null, so the check below throws instead.
                proc.Kill();
            }

            if (_reader == null || _writer == null)
            {
                throw new Exception("Connection to CyveVik ShearWall failed.");
            }
        }

        public bool IsConnected => _inputPipe.IsConnected;


        public CyveVikWallDataModelResult? Calculate(CyveVikWallDataModel model)
        {
            string modelAsJson = DataAccessService.ConvertModelToString(model);
            return CalculateFromModelJson(modelAsJson);
        }

        /// <summary>
        /// The file's text is sent as-is, without being parsed or validated on this side.
        /// </summary>
        public CyveVikWallDataModelResult? Calculate(string cyveVikWallFilePath)
        { 
            if (!File.Exists(cyveVikWallFilePath))
            {
                throw new FileNotFoundException($"The CyveVik ShearWall file '{cyveVikWallFilePath}' was not found.", cyveVikWallFilePath);
            }

            string modelAsJson = File.ReadAllText(cyveVikWallFilePath);
            return CalculateFromModelJson(modelAsJson);
        }

        /// <summary>
        /// Returns null when the response carries no ResultsAsJson. The Success flag and Message
        /// are not checked on this path.
        /// </summary>
        private CyveVikWallDataModelResult? CalculateFromModelJson(string modelAsJson)
        {
            APIInputMessageModel input = new APIInputMessageModel()
            {
                Command = Command.Calculate,
                ModelAsJson = modelAsJson,
                ResultsModelType = _resultsModelType,
            };

            string message = JsonSerializer.Serialize(input);
            string response = SendAndWaitForResponse(message);

            var output = JsonSerializer.Deserialize<APIOutputMessageModel>(response);
            
            if(output?.ResultsAsJson != null)
            {
                return JsonSerializer.Deserialize<CyveVikWallDataModelResult>(output.ResultsAsJson, _resultDeserializeOptions);
            }
            else
            {
                return null;
            }
        }

        public void Open(CyveVikWallDataModel? model = null)
        {
            string? modelAsJson = null;
            // With no model, ModelAsJson is sent as null.
            if (model != null)
            {
                modelAsJson = DataAccessService.ConvertModelToString(model);
            }
            OpenFromModelJson(modelAsJson);
        }

        public void Open(string cyveVikWallFilePath)
        {
            if (!File.Exists(cyveVikWallFilePath))
            {
                throw new FileNotFoundException($"The CyveVik ShearWall file '{cyveVikWallFilePath}' was not found.", cyveVikWallFilePath);
            }

            string modelAsJson = File.ReadAllText(cyveVikWallFilePath);
            OpenFromModelJson(modelAsJson);
        }

        /// <summary>
        /// Throws with the application's message when Success is false. A response that
        /// deserializes to null returns silently, the same as success.
        /// </summary>
        private void OpenFromModelJson(string? modelAsJson)
        {
            APIInputMessageModel input = new APIInputMessageModel()
            {
                Command = Command.OpenModel,
                ModelAsJson = modelAsJson,
                ResultsModelType = _resultsModelType,
            };

            string message = JsonSerializer.Serialize(input);
            string response = SendAndWaitForResponse(message);

            var output = JsonSerializer.Deserialize<APIOutputMessageModel>(response);

            if (output != null)
            {
                if (output.Success)
                {
                    return; //success
                }
                else
                {
                    throw new Exception("An Error occurred.\n" + output.Message);
                }
            }
        }

        /// <summary>
        /// Sends no model and uses OutputDataModelType rather than ResultsModelType. The returned
        /// JSON is parsed by DataAccessService, not by JsonSerializer.
        /// </summary>
        public CyveVikWallDataModel? RetrieveModel()
        {
            APIInputMessageModel input = new APIInputMessageModel()
            {
                Command = Command.RetrieveModel,
                OutputDataModelType = _outputDataModelType
            };

            string message = JsonSerializer.Serialize(input);
            string response = SendAndWaitForResponse(message);

            APIOutputMessageModel? model = JsonSerializer.Deserialize<APIOutputMessageModel>(response);
            if (model?.ResultsAsJson != null)
            {
                return DataAccessService.ConvertStringToModel(model.ResultsAsJson);
            }
            else
            {
                return null;
            }
        }

        public bool SavePDF(CyveVikWallDataModel model, string pdfFilePath)
        {
            string modelAsJson = DataAccessService.ConvertModelToString(model);
            return SavePDFFromModelJson(modelAsJson, pdfFilePath);
        }

        public bool SavePDF(string cyveVikWallFilePath, string pdfFilePath)
        {
            if (!File.Exists(cyveVikWallFilePath))
            {
                throw new FileNotFoundException($"The CyveVik ShearWall file '{cyveVikWallFilePath}' was not found.", cyveVikWallFilePath);
            }

            string modelAsJson = File.ReadAllText(cyveVikWallFilePath);
            return SavePDFFromModelJson(modelAsJson, pdfFilePath);
        }

        public bool SaveCyveVikFile(CyveVikWallDataModel model, string cyveVikFilePath)
        {
            string modelAsJson = DataAccessService.ConvertModelToString(model);
            return SaveCyveVikFileFromModelJson(modelAsJson, cyveVikFilePath);
        }

        public bool SaveCyveVikFile(string cyveVikWallFilePath, string cyveVikFilePath)
        {
            if (!File.Exists(cyveVikWallFilePath))
            {
                throw new FileNotFoundException($"The CyveVik ShearWall file '{cyveVikWallFilePath}' was not found.", cyveVikWallFilePath);
            }

            string modelAsJson = File.ReadAllText(cyveVikWallFilePath);
            return SaveCyveVikFileFromModelJson(modelAsJson, cyveVikFilePath);
        }

        private bool SaveCyveVikFileFromModelJson(string modelAsJson, string cyveVikFilePath)
        {
            // Taken before the request so that a write by the application afterwards can be
            // detected.
            DateTime initialWriteTime = GetLastWriteTime(cyveVikFilePath);

            APIInputMessageModel input = new APIInputMessageModel()
            {
                Command = Command.SaveCyveVikFile,
                ModelAsJson = modelAsJson,
                FilePathName = cyveVikFilePath,
                ResultsModelType = _resultsModelType,
            };

            string message = JsonSerializer.Serialize(input);
            string response = SendAndWaitForResponse(message);

            var output = JsonSerializer.Deserialize<APIOutputMessageModel>(response);

            if (output != null)
            {
                if (output.Success)
                {
                    // A success reply alone is not trusted; the file must show a new write time
                    // within the wait limit, or this throws.
                    if (!WaitForFileUpdated(cyveVikFilePath, initialWriteTime))
                    {
                        throw new Exception($"The file '{cyveVikFilePath}' was not updated.");
                    }
                    return true; //success
                }
                else
                {
                    throw new Exception("An Error occurred.\n" + output.Message);
                }
            }
            // Reached only when the response line deserializes to null.
            return false;
        }

        private bool SavePDFFromModelJson(string modelAsJson, string pdfFilePath)
        {
            // Same steps as SaveCyveVikFileFromModelJson: capture the write time, send the
            // request, then wait for the file to change.
            DateTime initialWriteTime = GetLastWriteTime(pdfFilePath);

            APIInputMessageModel input = new APIInputMessageModel()
            {
                Command = Command.SavePdf,
                ModelAsJson = modelAsJson,
                FilePathName = pdfFilePath,
                ResultsModelType = _resultsModelType,
            };

            string message = JsonSerializer.Serialize(input);
            string response = SendAndWaitForResponse(message);

            var output = JsonSerializer.Deserialize<APIOutputMessageModel>(response);

            if (output != null)
            {
                if (output.Success)
                {
                    if(!WaitForFileUpdated(pdfFilePath, initialWriteTime))
                    {
                        throw new Exception($"The file '{pdfFilePath}' was not updated.");
                    }
                    return true; //success
                }
                else
                {
                    throw new Exception("An Error occurred.\n" + output.Message);
                }
            }
            return false;
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                // The writer is disposed first so any buffered text is flushed while the pipe is
                // still open. Both streams were created with leaveOpen, so the pipe is disposed
                // separately below.
                _writer!.Dispose();
                _reader!.Dispose();
                _inputPipe.Dispose();
            }
            _disposed = true;
        }

        public void CloseApplication()
        {
            Dispose();
            // Dispose runs first so the pipe is released before the server process ends. A second
            // Dispose is a no-op.
            _process.Kill();
        }

        private void Connect()
        {
            // Throws TimeoutException if no server accepts within 30000 ms.
            _inputPipe.Connect(30000);

            if (!_inputPipe.IsConnected)
            {
                throw new Exception("Unable to connect to the pipe server.");
            }
            // leaveOpen is true for both streams, so disposing one does not close the pipe under
            // the other.
            _reader = new StreamReader(_inputPipe, _encoding, false, 4096, true);
            _writer = new StreamWriter(_inputPipe, _encoding, 4096, true);
        }

        private NamedPipeClientStream CreatePipe(string name)
        {
            return new NamedPipeClientStream(".", name, PipeDirection.InOut, PipeOptions.Asynchronous);
        }

        /// <summary>
        /// Protocol is one request line, then one response line. Default JsonSerializer output is
        /// single-line, so each message fits this framing.
        /// </summary>
        private string SendAndWaitForResponse(string command)
        {
            if (!_inputPipe.CanWrite)
            {
                throw new InvalidOperationException("The input pipe is not writable.");
            }

            try
            {
                _writer!.WriteLine(command);
                // Without Flush the line could stay in the writer's 4096-byte buffer, and the
                // ReadLine below would wait forever.
                _writer.Flush();
                // Blocks until a full line arrives. Returns null if the server closes the pipe,
                // which the empty check below turns into an error.
                var response = _reader!.ReadLine();
                if (string.IsNullOrEmpty(response))
                {
                    throw new Exception("No response received from the server.");
                }
                return response;
            }
            catch (Exception e)
            {
                // Every failure, including the empty-response case, reaches the caller as a plain
                // Exception that keeps only the original message.
                throw new Exception(e.Message);
            }
        }

        private DateTime GetLastWriteTime(string pdfFilePath)
        {
            if (!File.Exists(pdfFilePath))
            {
                // A missing file yields DateTime.MinValue. Any file that appears later will then
                // have a different write time and count as updated.
                return DateTime.MinValue;
            }
            return File.GetLastWriteTime(pdfFilePath);
        }

        /// <summary>
        /// Polls every 200 ms, adding 0.2 s each time, until about 20 s have passed. That is
        /// roughly 100 checks before it returns false. Returns true as soon as the file exists with
        /// a write time different from initialWriteTime.
        /// </summary>
        private bool WaitForFileUpdated(string pdfFilePath, DateTime initialWriteTime, double maxWaitTimeSec = 20)
        {
            double currentWaitTimeSec = 0;
            bool fileUpdated = false;
            int sleepMs = 200;
            while (currentWaitTimeSec < maxWaitTimeSec)
            {
                if (File.Exists(pdfFilePath) && (File.GetLastWriteTime(pdfFilePath) != initialWriteTime))
                {
                    fileUpdated = true;
                    break;
                }
                else
                {
                    Thread.Sleep(sleepMs);
                    currentWaitTimeSec += sleepMs / 1000.0;
                }
            }
            return fileUpdated;
        }
    }
}
