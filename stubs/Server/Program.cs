// Stands in for the app's servers on this machine: starts the HTTPS API (/api, /clientapi, sign-in page, /stub) and the traffic server.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Serialization;
using StubServer;

// Options (command line "--Name value" or environment "STUBSERVER_NAME"):
//   Data        the JSON data file (default: data.json beside the program)
//   HttpsPort   port of the HTTPS API (default 5443)
//   TrafficPort port of the traffic server (default 3428; the app tries 3428-3432)
//   Cert        PEM file the certificate is written to (default: <temp>/mac-stub-server/cert.pem; the key goes to cert.key.pem beside it,
//               the sessions (tokens) to sessions.json)
//   Host        host name written into the traffic server list (default localhost)
//   SipEnabled  true or false: whether the server gives phones SIP (default: Server.SipEnabled of the data file)
var builder = WebApplication.CreateBuilder(args);
builder.Configuration.AddEnvironmentVariables("STUBSERVER_");
builder.Logging.SetMinimumLevel(LogLevel.Warning);

var config = builder.Configuration;
var dataPath = config["Data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
var httpsPort = int.Parse(config["HttpsPort"] ?? "5443");
var trafficPort = int.Parse(config["TrafficPort"] ?? "3428");
var certPath = Path.GetFullPath(config["Cert"] ?? Path.Combine(Path.GetTempPath(), "mac-stub-server", "cert.pem"));
var host = config["Host"] ?? "localhost";

var certificate = Certificates.LoadOrCreate(certPath);
var store = Store.Load(dataPath, host, trafficPort, httpsPort);
store.LoadSessions(Path.Combine(Path.GetDirectoryName(certPath), "sessions.json"));
if (config["SipEnabled"] is { } sipEnabled)
    store.Data.Server.SipEnabled = bool.Parse(sipEnabled);
var traffic = new TrafficServer(store, certificate, trafficPort);
store.Traffic = traffic;

builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, httpsPort, o => o.UseHttps(certificate)));
builder.Services.ConfigureHttpJsonOptions(o =>
{
    o.SerializerOptions.PropertyNamingPolicy = null;
    o.SerializerOptions.PropertyNameCaseInsensitive = true;
    o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.Never;
    o.SerializerOptions.Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
});

var app = builder.Build();
Api.Map(app, store);
Dorvovo.Map(app, store);
StubEndpoints.Map(app, store);

var stop = app.Lifetime.ApplicationStopping;
traffic.Start(stop);
await app.StartAsync();
Console.WriteLine($"listening https://localhost:{httpsPort} traffic {trafficPort} cert {certPath} data {Path.GetFullPath(dataPath)}");
await app.WaitForShutdownAsync();

static class Certificates
{
    /// <summary>
    /// Uses the certificate and key already at the path while they are valid for localhost and
    /// 127.0.0.1 for another day; otherwise makes a new self-signed one and writes both as PEM.
    /// </summary>
    public static X509Certificate2 LoadOrCreate(string certPath)
    {
        var keyPath = Path.ChangeExtension(certPath, null) + ".key.pem";
        if (File.Exists(certPath) && File.Exists(keyPath))
        {
            try
            {
                using var existing = X509Certificate2.CreateFromPemFile(certPath, keyPath);
                if (existing.NotAfter > DateTime.Now.AddDays(1) && existing.MatchesHostname("localhost") && existing.MatchesHostname("127.0.0.1"))
                    return X509CertificateLoader.LoadPkcs12(existing.Export(X509ContentType.Pkcs12), null);
            }
            catch (CryptographicException)
            {
            }
        }

        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        san.AddDnsName("localhost");
        san.AddIpAddress(IPAddress.Loopback);
        san.AddIpAddress(IPAddress.IPv6Loopback);
        request.CertificateExtensions.Add(san.Build());
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.KeyCertSign, true));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
        using var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));

        Directory.CreateDirectory(Path.GetDirectoryName(certPath));
        File.WriteAllText(certPath, created.ExportCertificatePem() + "\n");
        File.WriteAllText(keyPath, rsa.ExportPkcs8PrivateKeyPem() + "\n");
        // Kestrel and SslStream on Linux want a certificate whose key is not ephemeral.
        return X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pkcs12), null);
    }
}
