/*
 * Byte and stream utilities for the network connection. BufferedNetworkStream makes writes
 * non-blocking: Write copies bytes into a ByteBuilder queue and pokes a DoubleAsyncTask whose loop
 * writes the queued chunks to the NetworkStream in order and flushes. A write failure raises
 * WriteError, whose first handler cancels reads and closes the socket. SingleByteReader serves
 * single bytes from a 4096-byte buffer refilled from either stream type. ByteBuilder is a locked
 * queue of byte arrays with a running total length.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Veltelio.Util
{
    /// <summary>
    /// The setter transform runs when a value is stored and the getter transform on every read.
    /// Example: with getter x=&gt;x*2 and setter x=&gt;x+1, setting 3 stores 4 and reading returns
    /// 8. A value passed to the constructor is stored without the setter.
    /// </summary>
    public class Boxer<T>
    {
        private T _value = default(T);
        private readonly Transform _getter;
        private readonly Transform _setter;

        public delegate T Transform( T input );

        public Boxer( Transform getter, Transform setter){
            _getter = getter;
            _setter = setter;
        }

        public Boxer( T value, Transform getter, Transform setter) : this( getter, setter ){
            _value = value;
        }

        public T Value
        {
            get { return _getter( _value ); }
            set { _value = _setter( value ); }
        }
    }

    public class BufferedNetworkStream
    {
        private readonly ByteBuilder _buffer = new ByteBuilder();
        /// <summary>
        /// Cancelled by DisposeChildren so that pending reads linked to it stop.
        /// </summary>
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        /// <summary>
        /// Volatile because DisposeAsync sets it while the flush loop may read it on another
        /// thread.
        /// </summary>
        private volatile bool _disposeChildrenWhenDone;
        private readonly DoubleAsyncTask _flushAsyncTask;

        public delegate void WriteErrorHandler();

        public event WriteErrorHandler WriteError;

        public BufferedNetworkStream(TcpClient client)
        {
            _client = client;
            _stream = _client.GetStream();
            // The loop sends queued chunks while the stream is writable, then flushes once. Chunks
            // left when writing stops stay queued.
            _flushAsyncTask = new DoubleAsyncTask(async () =>
                                                  {
                                                      try
                                                      {
                                                          while (CanWrite)
                                                          {
                                                              var next = _buffer.GetAndRemoveFirstChunk();
                                                              if (next == null)
                                                              {
                                                                  break;
                                                              }
                                                              await _stream.WriteAsync(next, 0, next.Length);
                                                          }
                                                          await _stream.FlushAsync();
                                                          if (_disposeChildrenWhenDone)
                                                          {
                                                              DisposeChildren();
                                                          }
                                                      }
                                                      catch
                                                      {
                                                          // Any exception in the pass raises WriteError,
                                                          // including one from DisposeChildren.
                                                          if (WriteError != null) WriteError();
                                                      }
                                                  });
            // Added in the constructor, so DisposeChildren runs first on every write failure,
            // ahead of any later subscriber.
            WriteError += DisposeChildren;
        }

        public bool CanWrite { get { return _stream.CanWrite && _client.Connected; } }
        public bool CanRead { get { return _stream.CanRead && _client.Connected; } }

        public async Task<int> ReadAsync(byte[] buffer, int offset, int count)
        {
            return await ReadAsync(buffer, offset, count, CancellationToken.None);
        }

        public async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancel)
        {
            // The read ends when either the caller's token or this stream's own token is
            // cancelled.
            using (var both = CancellationTokenSource.CreateLinkedTokenSource(_cancel.Token, cancel))
            {
                return await _stream.ReadAsync(buffer, offset, count, both.Token);
            }
        }

        /// <summary>
        /// Pending data is flushed and awaited before the flag is set. The second poke then runs a
        /// pass that flushes and closes the connection.
        /// </summary>
        public async Task DisposeAsync()
        {
            await _flushAsyncTask.PokeAndWait();
            _disposeChildrenWhenDone = true;
            _flushAsyncTask.Poke();
        }

        public void Write(byte[] data, int offset, int count)
        {
            // Writes made after the connection stops being writable are dropped silently.
            if (!CanWrite)
            {
                return;
            }
            // Add copies the bytes, so the caller may reuse its buffer straight away.
            _buffer.Add(data, offset, count);            
            _flushAsyncTask.Poke();
        }

        /// <summary>
        /// Reads are cancelled first, then the stream is flushed and the client and stream are
        /// closed, each step through NoExceptions.Run.
        /// </summary>
        private void DisposeChildren()
        {
            _cancel.Cancel();
            NoExceptions.Run(() => _stream.Flush());
            NoExceptions.Run(() => _client.Close());
            NoExceptions.Run(() => _stream.Close());
            NoExceptions.Run(() => _stream.Dispose());
        }

    }

    public class SingleByteReader
    {
        private const int BufferSize = 4096;
        private readonly byte[] _buffer = new byte[BufferSize];
        private int _bufferPosition;
        private int _bytesRead;
        private readonly Func<CancellationToken, Task<int>> _readFromStream;

        public SingleByteReader(BufferedNetworkStream stream)
        {
            _readFromStream = async cancel => await stream.ReadAsync(_buffer, 0, BufferSize, cancel);
        }

        public SingleByteReader(Stream stream)
        {
            _readFromStream = async cancel => await stream.ReadAsync(_buffer, 0, BufferSize, cancel);
        }

        public async Task<byte> Read()
        {
            return await Read(CancellationToken.None);
        }

        /// <summary>
        /// The buffer is refilled only after every byte from the last read has been returned.
        /// Example: a read of 3 bytes serves three calls, and the fourth triggers a new read. A
        /// failed read, including cancellation, and a read of 0 bytes both end in IOException. The
        /// position is reset first, so a later call tries a fresh read.
        /// </summary>
        public async Task<byte> Read(CancellationToken cancel)
        {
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

	            _bufferPosition = 0;
                if (_bytesRead <= 0)
                {
                    throw new IOException("Bytes read less or equal to 0");
                }
            }
    
            return _buffer[_bufferPosition++];
        }             
    }

    /// <summary>
    /// Thread-safe queue of chunks kept in insertion order. Empty input is never queued, so an
    /// empty queue is the only reason GetAndRemoveFirstChunk returns null.
    /// </summary>
    public class ByteBuilder
    {
        private readonly Queue<byte[]> _store = new Queue<byte[]>();
        /// <summary>
        /// Sum of the lengths of all queued chunks, changed only under the lock.
        /// </summary>
        private int _length;

        /// <summary>
        /// Stores the caller's array itself, so later changes to that array show in the queued
        /// data.
        /// </summary>
        public void AddReference(byte[] bytes)
        {
            if (bytes.Length == 0)
            {
                return;
            }
            lock (_store)
            {
                _length += bytes.Length;
                _store.Enqueue(bytes);
            }
        }
        public void Add(byte[] buffer, int offset, int count)
        {
            if (count == 0)
            {
                return;
            }
            var bytes = new byte[count];
            Array.Copy(buffer, offset, bytes, 0, count);
            AddReference(bytes);
        }

        public void AddByte(byte b)
        {
            AddReference(new[]
                         {
                             b
                         });
        }

        public void Clear()
        {
            lock (_store)
            {
                _store.Clear();
                _length = 0;
            }

        }

        public int Length
        {
            get
            {
                lock (_store)
                {
                    return _length;
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is queued, which the flush loop uses as its stop signal.
        /// </summary>
        public byte[] GetAndRemoveFirstChunk()
        {
            lock (_store)
            {
                if (_store.Count == 0)
                {
                    return null;
                }
                var next = _store.Dequeue();
                _length -= next.Length;
                return next;
            }
        }

        /// <summary>
        /// Builds the full content and then slices it. Count must be positive and offset plus count
        /// must not exceed Length. Example: with 10 bytes, (2, 5) returns bytes 2 to 6. Calling
        /// Length inside the lock is fine, because the lock is re-entrant on the same thread.
        /// </summary>
        public byte[] ToArray(int offset, int count)
        {
            lock (_store)
            {
                if (count <= 0 || count + offset > Length)
                {
                    throw new IndexOutOfRangeException();
                }
                var bytes = ToArray();
                var result = new byte[count];
                Array.Copy(bytes, offset, result, 0, count);
                return result;
            }
        }

        /// <summary>
        /// Concatenates the chunks in queue order. An empty builder gives an empty array.
        /// </summary>
        public byte[] ToArray()
        {
            lock (_store)
            {
                var result = new byte[_length];
                var targetIndex = 0;
                foreach (var bytes in _store)
                {
                    Array.Copy(bytes, 0, result, targetIndex, bytes.Length);
                    targetIndex += bytes.Length;
                }
                return result;
            }
        }
    }
}
