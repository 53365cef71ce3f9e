namespace MobileAlarmCentral
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Veltelio.ControllerLogger;
    using Xamarin.Forms;

    /// <summary>
    /// The back log keeps track of app events and keeps them in a vault
    ///  so that, in case of a crash, the back log can be uploaded
    ///  so that developers can have more to go on than just a stack trace.
    /// </summary>
    public class BackLog : IControllerLogger
    {
        /// <summary>
        /// Backlog-lista.
        /// </summary>
        public static List<string> BackLogList;

        /// <summary>
        /// Server test backlog.
        /// </summary>
        public static List<string> ServerTestBackLog;

        /// <summary>
        /// Last tcp fail.
        /// </summary>
        public static string LastTcpFail;

        /// <summary>
        /// Last tcp test.
        /// </summary>
        public static string LastTcpTest;

        /// <summary>
        /// Both lists exist from first use of BackLog, so the adders only skip when a list was
        /// later set to null.
        /// </summary>
        static BackLog()
        {
            BackLogList = new List<string>();
            ServerTestBackLog = new List<string>();
        }

        /// <summary>
        /// Additional method to determine the size of backlog.
        /// </summary>
        /// <param name="message">Message string.</param>
        public static void AddBackLog(string message)
        {
            if (BackLogList != null)
            {
                // The list is cleared whole, not trimmed, once it holds more than 1000 entries. It
                // reaches 1001 entries at most, and the next add leaves 1.
                if (BackLogList.Count > 1000)
                {
                    BackLogList.Clear();
                }

                // Local time with milliseconds. Logger's debug log uses UTC instead.
                BackLogList.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message);
            }
        }

        /// <summary>
        /// Add server test backlog.
        /// </summary>
        /// <param name="message">Message string.</param>
        public static void AddServerTestBackLog(string message)
        {
            if (ServerTestBackLog != null)
            {
                // Same clear-all rule at 300, so at most 301 entries. These entries get no
                // timestamp.
                if (ServerTestBackLog.Count > 300)
                {
                    ServerTestBackLog.Clear();
                }

                ServerTestBackLog.Add(message);
            }
        }

        /// <summary>
        /// Add info backlog.
        /// </summary>
        /// <param name="message">Message string.</param>
        public static void AddBackLogInfo(string message)
        {
            // Level tags are padded to six characters with the space, so messages line up after
            // the timestamp.
            AddBackLog("INFO  " + message);
        }

        /// <summary>
        /// Add error backlog.
        /// </summary>
        /// <param name="message">Message string.</param>
        public static void AddBackLogError(string message)
        {
            AddBackLog("ERROR " + message);
        }

        /// <summary>
        /// Add warning backlog.
        /// </summary>
        /// <param name="message">Message string.</param>
        public static void AddBackLogWarning(string message)
        {
            AddBackLog("WARN  " + message);
        }

        /// <summary>
        /// Add debug backlog.
        /// </summary>
        /// <param name="message">Message string.</param>
        public static void AddBackLogDebug(string message)
        {
            AddBackLog("DEBUG " + message);
        }

        /// <summary>
        /// Interface for logg info message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void LogInfo(string message)
        {
            AddBackLogInfo(message);
        }

        /// <summary>
        /// Interface for logg error message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void LogError(string message)
        {
            AddBackLogError(message);
        }

        /// <summary>
        /// Interface for logg warning message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void LogWarning(string message)
        {
            AddBackLogWarning(message);
        }

        /// <summary>
        /// Interface for logg debug message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void LogDebug(string message)
        {
            AddBackLogDebug(message);
        }

        /// <summary>
        /// Interface for logg message.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        public void LogMessage(string message)
        {
            // Plain messages are stored at INFO level.
            AddBackLogInfo(message);
        }

        /// <summary>
        /// Uploading log to diagnostic system log.
        /// </summary>
        public static async void UploadLog()
        {
            // The live list is used, not a copy.
            var messages = BackLogList;

            if (messages?.Count <= 0)
            {
                return;
            }

            try
            {
                // Each line gets a fresh Guid key, so identical messages do not collide in the
                // dictionary. A null App.Client gives a null task, and awaiting it throws inside
                // the try, where it is suppressed.
                await App.Client?.CreateDiagnosticReportEventTelemetryAsync(
                    "Diagnostic",
                    "Diagnostic System Log",
                    messages?.ToDictionary(x => Guid.NewGuid().ToString(), x => x));
            }
            catch (Exception)
            {
                // Suppress
            }
        }
    }
}
