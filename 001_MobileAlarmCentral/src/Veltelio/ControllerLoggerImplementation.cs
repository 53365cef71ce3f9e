/*
 * Writes log lines to the console, each prefixed with its level, and treats LogMessage as INFO.
 * ControllerClient falls back to this logger when it is given none.
 */
namespace Veltelio
{
	internal class ControllerLoggerImplementation : ControllerLogger.IControllerLogger
	{
		public void LogMessage(string message)
		{
			this.LogInfo(message);
		}

		public void LogInfo(string message)
		{
			this.WriteMessage("INFO: " + message);
		}

		public void LogError(string message)
		{
			this.WriteMessage("ERROR: " + message);
		}

		public void LogWarning(string message)
		{
			this.WriteMessage("WARNING: " + message);
		}

		public void LogDebug(string message)
		{
			this.WriteMessage("DEBUG: " + message);
		}

		private void WriteMessage(string message)
		{
			System.Console.WriteLine(message);
		}
	}
}
