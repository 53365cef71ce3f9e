/*
 * Returns a stream's data one byte at a time from a 4096-byte buffer. Both constructors set the
 * same kind of read delegate, so Read needs no branching, and it reads without cancellation unless
 * a token is given.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral.Util
{
    public class SingleByteReader
    {
        private readonly byte[] _buffer = new byte[BufferSize];
        private readonly Func<CancellationToken, Task<int>> _readFromStream;
        private int _bufferPosition;
        private int _bytesRead;

        public SingleByteReader(BufferedNetworkStream stream)
        {
            _readFromStream = async cancel => await stream.ReadAsync(_buffer, 0, BufferSize, cancel);
        }

        public SingleByteReader(Stream stream)
        {
            _readFromStream = async cancel => await stream.ReadAsync(_buffer, 0, BufferSize, cancel);
        }

        private const int BufferSize = 4096;

        public async Task<byte> Read()
        {
            return await Read(CancellationToken.None);
        }

        public async Task<byte> Read(CancellationToken cancel)
        {
            // A refill happens only once every buffered byte has been returned; any exception, and
            // a read of 0 bytes at end of stream, becomes IOException.
            if (_bufferPosition == _bytesRead)
            {
                try
                {
                    _bytesRead = await _readFromStream(cancel);
                }
                catch (Exception)
                {
                    _bytesRead = 0;
                }

                if (_bytesRead <= 0)
                    throw new IOException("Bytes read less or equal to 0");

                // Reset only after a successful refill.
                _bufferPosition = 0;
            }

            return _buffer[_bufferPosition++];
        }
    }
}
