/*
 * Reports one file's download progress as received and total byte counts, with a completion
 * fraction and a finished flag.
 */
using System.Runtime.CompilerServices;

namespace MobileAlarmCentral
{
    public class DownloadBytesProgress
    {
        public DownloadBytesProgress(string fileName, int bytesReceived, int totalBytes)
        {
            Filename = fileName;
            BytesReceived = bytesReceived;
            TotalBytes = totalBytes;
        }

        public int TotalBytes { get; private set; }
        public int BytesReceived { get; private set; }

        /// <summary>
        /// Gives a fraction from 0 to 1, not a percentage: 50 of 200 bytes gives 0.25.
        /// </summary>
        public float PercentComplete => (float)BytesReceived / (float)TotalBytes;

        public string Filename { get; private set; }

        public bool IsFinished => (BytesReceived == TotalBytes);
    }
}
