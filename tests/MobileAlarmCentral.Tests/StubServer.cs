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
    /// Starts stubs/Server as its own process on free local ports with a fresh copy of its data, and stops it on Dispose.
    /// Its certificate goes to the folder that test.runsettings names in SSL_CERT_DIR.
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        public const string CertFolder = "/tmp/mac-stub-server";
        public const int TrafficPort = 3428;

        private readonly Process _process;

        public int HttpsPort { get; }

        public string Host => "localhost:" + HttpsPort;

        public StubServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            HttpsPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(AppContext.BaseDirectory, "Server.dll"), "--HttpsPort", HttpsPort.ToString(), "--TrafficPort", TrafficPort.ToString(), "--Cert", Path.Combine(CertFolder, "cert.pem") },
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            _process = Process.Start(start);
            var line = _process.StandardOutput.ReadLineAsync();
            if (!line.Wait(TimeSpan.FromSeconds(30)) || line.Result == null || !line.Result.StartsWith("listening"))
                throw new InvalidOperationException("The server stand-in did not start: " + line.Result);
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
