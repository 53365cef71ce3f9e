/*
 * Buffers outgoing bytes for a TcpClient connection: Write only queues into a ByteBuilder and
 * pokes a DoubleAsyncTask, whose body writes queued chunks one by one and then flushes the stream.
 * ReadAsync reads the stream directly under a token linked to an internal cancel source. When
 * writing throws, WriteError fires and DisposeChildren, registered first, cancels reads and closes
 * everything.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Veltelio.Util;

namespace MobileAlarmCentral.Util
{
    public class BufferedNetworkStream
    {
        private readonly ByteBuilder _buffer = new ByteBuilder();
        private readonly TcpClient _client;
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly NetworkStream _stream;
        private volatile bool _disposeChildrenWhenDone;

        private readonly Veltelio.Util.DoubleAsyncTask _flushAsyncTask;

        public BufferedNetworkStream(TcpClient client)
        {
            _client = client;
            _stream = _client.GetStream();

            _flushAsyncTask = new DoubleAsyncTask(async () =>
            {
                try
                {
                    while (CanWrite)
                    {
                        // A null chunk means the queue is empty and ends this pass.
                        var data = _buffer.GetAndRemoveFirstChunk();
                        if (data == null) break;
                        await _stream.WriteAsync(data, 0, data.Length);
                    }
                    await _stream.FlushAsync();
                    // Set only by DisposeAsync, so teardown happens right after the final flush.
                    if (_disposeChildrenWhenDone)
                        DisposeChildren();
                }
                catch
                {
                    WriteError?.Invoke();
                }
            });

            WriteError += DisposeChildren;
        }

        public event WriteErrorHandler WriteError;
        public bool CanWrite => _stream.CanWrite && _client.Connected;
        public bool CanRead => _stream.CanRead && _client.Connected;

        public async Task<int> ReadAsync(byte[] buffer, int offset, int count)
        {
            return await ReadAsync(buffer, offset, count, CancellationToken.None);
        }

        public async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancel)
        {
            // The linked source is disposed after each read; cancelling either the caller's token
            // or the internal one ends the read.
            using (var readCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(_cancel.Token, cancel))
            {
                return await _stream.ReadAsync(buffer, offset, count, readCancellationToken.Token);
            }
        }

        public async Task DisposeAsync()
        {
            // The first awaited pass empties the queue; only then is the teardown flag raised and
            // one more pass started, which DisposeAsync does not wait for.
            await _flushAsyncTask.PokeAndWait();
            _disposeChildrenWhenDone = true;
            _flushAsyncTask.Poke();
        }

        public void Write(byte[] data, int offset, int count)
        {
            if (!CanWrite) return;

            _buffer.Add(data, offset, count);

            _flushAsyncTask.Poke();
        }

        private void DisposeChildren()
        {
            // Reads are cancelled first, then the stream is flushed and client and stream are
            // closed, each step through NoExceptions.Run.
            _cancel.Cancel();
            NoExceptions.Run(() => _stream.Flush());
            NoExceptions.Run(() => _client.Close());
            NoExceptions.Run(() => _stream.Close());
            NoExceptions.Run(() => _stream.Dispose());
        }

        public delegate void WriteErrorHandler();
    }
}
