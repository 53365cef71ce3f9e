/*
 * Contract for reading a named asset file, either as a stream or as a whole string, and for
 * checking that the file exists.
 */
using System.IO;

namespace MobileAlarmCentral
{
    public interface IAssetStream
    {
        Stream GetAssetStream(string fileName);

        string ReadToEnd(string fileName);

        bool IsFileExists(string fileName);
    }
}
