using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace MobileAlarmCentral.Tests
{
    /// <summary>
    /// Starts stubs/Server as its own process on free local ports with a fresh copy of its data and no sessions, and stops
    /// it on Dispose. Its certificate and sessions file go to the folder that test.runsettings names in SSL_CERT_DIR.
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        public const string CertFolder = "/tmp/mac-stub-server";
        /// <summary>
        /// The app looks for its traffic server on ports 3428 to 3432; the first free one is taken.
        /// </summary>
        public int TrafficPort { get; }

        private readonly ProcessStartInfo _start;
        private Process _process;

        public int HttpsPort { get; }

        public string Host => "localhost:" + HttpsPort;

        /// <summary>
        /// options are more of the server's options, for example "--SipEnabled", "true".
        /// </summary>
        public StubServer(params string[] options)
        {
            HttpsPort = FreePort(0);
            for (TrafficPort = 3428; FreePort(TrafficPort) == 0; TrafficPort++)
            {
                if (TrafficPort == 3432)
                    throw new InvalidOperationException("The traffic-server ports 3428 to 3432 are all taken.");
            }
            Directory.CreateDirectory(CertFolder);
            File.Delete(Path.Combine(CertFolder, "sessions.json"));
            _start = new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(AppContext.BaseDirectory, "Server.dll"), "--HttpsPort", HttpsPort.ToString(), "--TrafficPort", TrafficPort.ToString(), "--Cert", Path.Combine(CertFolder, "cert.pem") },
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            foreach (var option in options)
                _start.ArgumentList.Add(option);
            Start();
        }

        /// <summary>
        /// Stops the server and starts it again on the same ports: the data is fresh again, the sessions are kept.
        /// </summary>
        public void Restart()
        {
            Dispose();
            Start();
        }

        private void Start()
        {
            _process = Process.Start(_start);
            var line = _process.StandardOutput.ReadLineAsync();
            if (!line.Wait(TimeSpan.FromSeconds(30)) || line.Result == null || !line.Result.StartsWith("listening"))
                throw new InvalidOperationException("The server stand-in did not start: " + line.Result);
        }

        private static int FreePort(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
                return ((IPEndPoint)listener.LocalEndpoint).Port;
            }
            catch (SocketException)
            {
                return 0;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Sends a request to the stand-in's own endpoints (raise or close an alarm, read the state).
        /// </summary>
        public async Task<string> SendAsync(HttpMethod method, string path, string json = null)
        {
            using var http = new HttpClient();
            var request = new HttpRequestMessage(method, $"https://localhost:{HttpsPort}{path}");
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = await http.SendAsync(request);
            var body = await response.Content.ReadAsStringAsync();
            response.EnsureSuccessStatusCode();
            return body;
        }

        public void Dispose()
        {
            _process.Kill(true);
            _process.WaitForExit();
        }
    }
}
