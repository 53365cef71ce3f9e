/*
 * Byte constants that mark the start and end of a message, and the start of error, debug and
 * header sections.
 */
namespace Veltelio
{
    public static class SmuxControlBytes
    {
        public const byte MessageBegin = 0x01;
        public const byte MessageEnd = 0x02;
        public const byte ErrorBegin = 0x05;
        public const byte DebugBegin = 0x06;
        public const byte HeaderBegin = 0x07;
    }
}
