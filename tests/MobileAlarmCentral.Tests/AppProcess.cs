using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// The app on its own phone: stubs/AndroidHost as a process with its own data folder, driven through its standard
    /// input (tap, type, answer ...) and read through the pages it prints. A second AppProcess on the same folder is a
    /// restart of the app on the same phone.
    /// </summary>
    public sealed class AppProcess : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();
        private int _mark;

        public string DataFolder { get; }

        public AppProcess(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("mac-phone-").FullName;
            Directory.CreateDirectory(Path.Combine(DataFolder, "Documents"));
            var start = new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll") },
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment["MAC_APP_DATA"] = DataFolder;
            start.Environment["HOME"] = DataFolder;
            _process = Process.Start(start);
            _process.OutputDataReceived += (sender, e) => Append(e.Data);
            _process.ErrorDataReceived += (sender, e) => Append(e.Data);
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        /// <summary>
        /// All that the app printed so far.
        /// </summary>
        public string Output
        {
            get
            {
                lock (_output)
                    return _output.ToString();
            }
        }

        /// <summary>
        /// Sends one command line (tap, type, answer ...); later waits look only at what is printed after it.
        /// </summary>
        public void Send(string command)
        {
            lock (_output)
                _mark = _output.Length;
            _process.StandardInput.WriteLine(command);
        }

        /// <summary>
        /// Waits until the app prints the text after the last command and returns what it printed since then.
        /// </summary>
        public string WaitFor(string text, int seconds = 60)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < deadline)
            {
                lock (_output)
                {
                    var since = _output.ToString(_mark, _output.Length - _mark);
                    if (since.Contains(text))
                        return since;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException($"The app did not show \"{text}\". It printed:\n{Output}");
        }

        private void Append(string line)
        {
            if (line == null)
                return;
            lock (_output)
                _output.AppendLine(line);
        }

        public void Dispose()
        {
            try
            {
                _process.StandardInput.Close();
                if (!_process.WaitForExit(10000))
                    _process.Kill(true);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
