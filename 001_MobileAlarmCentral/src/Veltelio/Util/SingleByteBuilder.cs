using System;

namespace Veltelio.Util
{
    /// <summary>
    /// Collects bytes added one at a time in a growing array; ToArray copies what was added.
    /// </summary>
    public class SingleByteBuilder
    {
        private byte[] _buffer = new byte[256];
        private int _length;

        public void AddByte(byte b)
        {
            if (_length == _buffer.Length)
                Array.Resize(ref _buffer, _buffer.Length * 2);
            _buffer[_length++] = b;
        }

        public byte[] ToArray()
        {
            var result = new byte[_length];
            Array.Copy(_buffer, result, _length);
            return result;
        }
    }
}
