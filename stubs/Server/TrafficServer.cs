// Stands in for the traffic server: the TLS socket that ControllerClient/TrafficServerClient connect to for live alarm nudges.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace StubServer;

/// <summary>
/// Frames as ControllerClient reads and writes them: [0x07 "oid " id] 0x01 payload 0x02. A client
/// first reads one plain frame, then starts TLS, then sends its handshake; the server then greets
/// with WELCOME, answers "unicode on" with UNICODE ON and "GIMME PONG id" with "PONG id".
/// </summary>
public class TrafficServer
{
    private readonly Store _store;
    private readonly X509Certificate2 _certificate;
    private readonly int _port;
    private readonly List<Connection> _connections = new();
    private TcpListener _listener;

    public TrafficServer(Store store, X509Certificate2 certificate, int port)
    {
        _store = store;
        _certificate = certificate;
        _port = port;
    }

    public void Start(CancellationToken stop)
    {
        _listener = new TcpListener(IPAddress.Loopback, _port);
        _listener.Start();
        stop.Register(() => _listener.Stop());
        _ = Task.Run(async () =>
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient tcp;
                try { tcp = await _listener.AcceptTcpClientAsync(stop); }
                catch { break; }
                _ = Task.Run(() => ServeAsync(tcp, stop));
            }
        });
    }

    /// <summary>Sends a message to every signed-in client whose token belongs to the site (all when siteId is null).</summary>
    public int Broadcast(Guid? siteId, string message)
    {
        Connection[] targets;
        lock (_connections)
            targets = _connections.Where(c => c.Session != null && (siteId == null || c.Session.SiteId == null || c.Session.SiteId == siteId)).ToArray();
        foreach (var c in targets)
            _ = c.SendAsync(message);
        return targets.Length;
    }

    public int ConnectedCount
    {
        get { lock (_connections) return _connections.Count(c => c.Session != null); }
    }

    private async Task ServeAsync(TcpClient tcp, CancellationToken stop)
    {
        using var _ = tcp;
        var connection = new Connection();
        try
        {
            var network = tcp.GetStream();
            // The client reads (and discards) one plain frame before it starts TLS.
            var greeting = Frame("<connect>");
            await network.WriteAsync(greeting, stop);
            var tls = new SslStream(network, false);
            await tls.AuthenticateAsServerAsync(_certificate, false, false);
            connection.Stream = tls;
            lock (_connections) _connections.Add(connection);
            var reader = new FrameReader(tls);
            while (!stop.IsCancellationRequested)
            {
                var text = await reader.ReadAsync(stop);
                if (text == null) break;
                if (!await HandleAsync(connection, text)) break;
            }
        }
        catch (Exception e) when (e is IOException or OperationCanceledException or System.Security.Authentication.AuthenticationException or ObjectDisposedException)
        {
        }
        finally
        {
            lock (_connections) _connections.Remove(connection);
        }
    }

    private static readonly Regex HandshakeTag = new("<(\\w+)>(.*?)</\\1>", RegexOptions.Singleline);

    /// <summary>Returns false when the connection should be closed.</summary>
    private async Task<bool> HandleAsync(Connection c, string text)
    {
        if (c.Session == null)
        {
            var tags = HandshakeTag.Matches(text).ToDictionary(m => m.Groups[1].Value.ToLowerInvariant(), m => m.Groups[2].Value);
            Session session = null;
            if (tags.TryGetValue("tokenid", out var id) && tags.TryGetValue("secret", out var secret) && Guid.TryParse(id, out var tokenId))
                session = _store.FindSession(tokenId, secret);
            if (session == null)
            {
                await c.SendAsync("login-to " + (tags.TryGetValue("dev", out var dev) ? dev.ToLowerInvariant() : "unknown") + " invalid-token");
                return false;
            }
            c.Session = session;
            _store.Record(session, "traffic", "connected " + (tags.TryGetValue("dev", out var device) ? device : ""));
            await c.SendAsync("WELCOME");
            return true;
        }

        var word = text.Split(' ', 2)[0].ToLowerInvariant();
        switch (word)
        {
            case "unicode":
                await c.SendAsync("UNICODE ON");
                break;
            case "gimme":
                // "GIMME PONG {guid}" → "PONG {guid}".
                var parts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                await c.SendAsync("PONG " + (parts.Length > 2 ? parts[2] : ""));
                break;
            case "echo":
                await c.SendAsync(text.Length > 5 ? text.Substring(5) : "");
                break;
            default:
                // telemetry, log_gui, device_state_changed and the like are kept with the client.
                _store.Record(c.Session, "traffic", text);
                break;
        }
        return true;
    }

    public static byte[] Frame(string payload, string operationId = null)
    {
        var bytes = new List<byte>();
        if (operationId != null)
        {
            bytes.Add(7);
            bytes.AddRange(Encoding.UTF8.GetBytes("oid " + operationId));
        }
        bytes.Add(1);
        bytes.AddRange(Encoding.UTF8.GetBytes(payload));
        bytes.Add(2);
        return bytes.ToArray();
    }

    private class Connection
    {
        private readonly SemaphoreSlim _write = new(1);
        public Stream Stream;
        public Session Session;

        public async Task SendAsync(string message)
        {
            await _write.WaitAsync();
            try
            {
                await Stream.WriteAsync(Frame(message, Guid.NewGuid().ToString()));
                await Stream.FlushAsync();
            }
            catch (Exception)
            {
                // A broken connection ends in its reader loop.
            }
            finally
            {
                _write.Release();
            }
        }
    }

    /// <summary>Reads frames the way ControllerClient writes them; the header, if any, is skipped.</summary>
    private class FrameReader
    {
        private readonly Stream _stream;
        private readonly byte[] _buffer = new byte[4096];
        private int _pos, _len;

        public FrameReader(Stream stream) => _stream = stream;

        private async Task<int> ReadByteAsync(CancellationToken ct)
        {
            if (_pos == _len)
            {
                _len = await _stream.ReadAsync(_buffer, ct);
                _pos = 0;
                if (_len <= 0) return -1;
            }
            return _buffer[_pos++];
        }

        public async Task<string> ReadAsync(CancellationToken ct)
        {
            var body = new List<byte>();
            var inBody = false;
            while (true)
            {
                var b = await ReadByteAsync(ct);
                if (b < 0) return null;
                if (!inBody)
                {
                    if (b == 1 || b == 5 || b == 6) { inBody = true; body.Clear(); }
                    continue;
                }
                if (b == 2) return Encoding.UTF8.GetString(body.ToArray()).TrimEnd();
                body.Add((byte)b);
            }
        }
    }
}
