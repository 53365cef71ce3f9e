/*
 * Contract for a controller logger with one method for each level: plain message, info, error,
 * warning and debug.
 */
namespace Veltelio.ControllerLogger
{
    public interface IControllerLogger
    {
        void LogMessage(string message);

        void LogInfo(string message);

        void LogError(string message);

        void LogWarning(string message);

        void LogDebug(string message);
    }
}
