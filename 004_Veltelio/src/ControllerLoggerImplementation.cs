/*
 * Console logger: each level writes one line prefixed with its name, e.g. LogError("timeout")
 * prints "ERROR: timeout", and LogMessage is written as INFO.
 */
using System;

namespace Veltelio
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly.
    /// </summary>
    class ControllerLoggerImplementation : IControllerLogger
    {
        public void LogMessage(string message)
        {
            LogInfo(message);
        }

        public void LogInfo(string message)
        {
            WriteMessage($"INFO: {message}");
        }

        public void LogError(string message)
        {
            WriteMessage($"ERROR: {message}");
        }

        public void LogWarning(string message)
        {
            WriteMessage($"WARNING: {message}");
        }

        public void LogDebug(string message)
        {
            WriteMessage($"DEBUG: {message}");
        }

        private void WriteMessage(string message)
        {
            Console.WriteLine(message);
        }
    }
}
