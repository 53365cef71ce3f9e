/*
 * Hands out one byte per call from a 4096-byte buffer, refilling it from the source only when
 * every buffered byte has been returned. The BufferedNetworkStream constructor stores a read
 * delegate while the Stream constructor keeps the stream itself, and Read checks which one was
 * set. Any failed, cancelled or empty refill ends in IOException.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral.util
{
    public class SingleByteReader
    {
        private const int BufferSize = 4096;
        
        private readonly byte[] _buffer = new byte[BufferSize];
        private readonly Func<CancellationToken, Task<int>> _readFromStream;
        private int _bufferPosition;
        private int _bytesRead;
        private Stream _stream;

        public SingleByteReader(BufferedNetworkStream stream)
        {
            _readFromStream = async cancel => await stream.ReadAsync(_buffer, 0, BufferSize, cancel);
        }

        public SingleByteReader(Stream stream)
        {
            _stream = stream;
            
        }

        public CancellationTokenSource ReadCancellationToken { get; set; }

        public async Task<byte> Read()
        {
            // Each call creates a new source and exposes it, so other code can cancel the read in
            // progress through ReadCancellationToken.
            ReadCancellationToken = new CancellationTokenSource();
            return await Read(ReadCancellationToken.Token);
        }

        public async Task<byte> Read(CancellationToken cancel)
        {
            // Both counters start at 0, so the first call always refills; after a refill of 3
            // bytes, the next three calls return indexes 0 to 2 and the fourth refills.
            if (_bufferPosition == _bytesRead)
            {
                try
                {
                    
                    if (_stream == null)
                    {
                        _bytesRead = await _readFromStream(cancel);
                    }
                    else if (_stream.CanRead)
                    {
                        Task<int> readTask = _stream.ReadAsync(_buffer,0 ,BufferSize, cancel);
                        // Wait blocks the calling thread until the read finishes or cancel fires.
                        readTask.Wait(cancel);
                        _bytesRead = await readTask;
                    }
                    else
                    {
                        _bytesRead = 0;
                    }
                    
                    
                }
                catch (OperationCanceledException o )
                {
                    Console.WriteLine(o.ToString());
                    _bytesRead = 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    _bytesRead = 0;
                }

                _bufferPosition = 0;

                if (_bytesRead <= 0)
                    throw new IOException("Bytes read less or equal to 0");
            }

            return _buffer[_bufferPosition++];
        }
    }
}
