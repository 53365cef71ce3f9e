/*
 * Records crashes and other details to files and forwards crash reports to the server. An
 * unhandled exception is written to a fatal log file. A later call to LogCrashReportAsync reads
 * that file, sends it with CreateLogEntryAsync and then deletes it. Unobserved task exceptions
 * only append their message to a separate device log in MyDocuments.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public static class LoggingHelper
    {
        public static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            unobservedTaskExceptionEventArgs.SetObserved();
            // Only the exception's message is appended, not its stack trace or inner exceptions.
            LogDetails(unobservedTaskExceptionEventArgs.Exception.Message);
        }

        public static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // ExceptionObject is cast with as, so an object that is not an Exception becomes a
            // null inner exception.
            LogUnhandledException(new Exception("CurrentDomainOnUnhandledException", unhandledExceptionEventArgs.ExceptionObject as Exception));
        }

        internal static async Task LogCrashReportAsync()
        {
            try
            {
                var folder = Environment.GetFolderPath(Utils.SpecialFolder);
                var errorFilePath = Path.Combine(folder, Utils.FatalLogFileName);

                if (!File.Exists(errorFilePath))
                    return;

                var text = File.ReadAllText(errorFilePath);
                await App.Client.CreateLogEntryAsync("Global Handler", text).ConfigureAwait(false);

                // The file is deleted only after the send finishes without error, so a failed
                // upload leaves it in place for the next attempt.
                File.Delete(errorFilePath);
            }
            catch (Exception)
            {
                //ignore
            }
        }

        static void LogUnhandledException(Exception exception)
        {
            try
            {
                var folder = Environment.GetFolderPath(Utils.SpecialFolder);
                var errorFilePath = Path.Combine(folder, Utils.FatalLogFileName);
                var errorMessage = $"Time: {DateTime.Now}\r\nError: Unhandled Exception\r\n{exception.ToString()}";
                // WriteAllText overwrites the file, so it keeps only the most recent crash until
                // that crash is sent.
                File.WriteAllText(errorFilePath, errorMessage);
            }
            catch
            {
                // just suppress any error logging exceptions
            }
        }

        public static void LogDetails(string message)
        {
            try
            {
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                var logFilePath = Path.Combine(folder, Utils.DeviceLogFileName);

                var finalMessage = $"{DateTime.Now} - {message.ToString()} \r\n";

                File.AppendAllText(logFilePath, finalMessage);
            }
            catch
            {
                //ignored
            }
        }
    }
}
