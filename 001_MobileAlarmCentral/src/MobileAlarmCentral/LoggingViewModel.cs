/*
 * Presents the in-memory system log newest-first, and lets the user copy a line, view or clear the
 * on-device log file, share both logs as files, or upload the system log as telemetry. Every
 * command reads BackLog.BackLogList or the log file in MyDocuments named by
 * Utils.DeviceLogFileName. IsLoading guards only the upload command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
	public class LoggingViewModel : BaseViewModel
	{
		public LoggingViewModel()
		{
		}

		/// <summary>
		/// Rebuilt and reversed on every read, so raising PropertyChanged is enough to refresh the
		/// view.
		/// </summary>
		public List<string> Items => BackLog.BackLogList.AsEnumerable().Reverse().ToList();

		public ICommand RefreshItemsCommand => new Command<string>(item =>
		{
			OnPropertyChanged(nameof(Items));
			// The clipboard write is started on the thread pool and is not awaited, so the command
			// returns at once.
			Task.Run(() => Clipboard.SetTextAsync(item));
		});

		public ICommand ViewDeviceLogCommand => new Command(async () =>
		{
			var myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			var logFilePath = System.IO.Path.Combine(myDocuments, Utils.DeviceLogFileName);

			if (!System.IO.File.Exists(logFilePath))
			{
				return;
			}

			var deviceLog = System.IO.File.ReadAllText(logFilePath);

			// Answering Clear deletes the file, and the next view then returns early because no
			// file exists.
			var result = await DisplayYesNoMessageAsync(AppResources.ViewDeviceLog, deviceLog, AppResources.Clear, AppResources.Cancel);
			if (result)
			{
				System.IO.File.Delete(logFilePath);
			}
		});

		public ICommand ShareLogsCommand => new Command(async () =>
		{
			var origLogFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Utils.DeviceLogFileName);

            var myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			if (string.IsNullOrEmpty(myDocuments))
			{
				return;
			}

			// Copies go to new .txt names so the original log file is left untouched. The list
			// file carries a timestamp at minute resolution.
			var copyLogFilePath = System.IO.Path.Combine(myDocuments, $"{Utils.DeviceLogFileName}.txt");
			var copyLogListFilePath = System.IO.Path.Combine(myDocuments, $"{DateTime.Now.ToString("yyyy-MM-dd HHmm - ")}System{Utils.DeviceLogFileName}.txt");

			try
			{
				var hasDeviceLog = System.IO.File.Exists(origLogFilePath);
				if (hasDeviceLog)
				{
					// Deleted first because File.Copy without overwrite throws if the target
					// exists. File.Delete does not throw for a missing file.
					System.IO.File.Delete(copyLogFilePath);
					System.IO.File.Copy(origLogFilePath, copyLogFilePath);
				}

				// Deleting first makes AppendAllText write a fresh file instead of adding to an
				// older export from the same minute.
				System.IO.File.Delete(copyLogListFilePath);
				var copyLog = string.Join(Environment.NewLine, Items.ToArray());
				System.IO.File.AppendAllText(copyLogListFilePath, copyLog);

				var shareFiles = new List<ShareFile>{ new ShareFile(copyLogListFilePath) };
				if (hasDeviceLog)
				{
					// The device log is attached only when it existed, so sharing still works with
					// just the list file.
					shareFiles.Add(new ShareFile(copyLogFilePath));
				}
				var shareFilesRequest = new ShareMultipleFilesRequest {Title = AppResources.Send, Files = shareFiles};
				await Share.RequestAsync(shareFilesRequest);
			}
			catch (Exception)
			{
				DisplayMessage(AppResources.Fail);
			}
		});

		public ICommand ReportLogCommand => new Command(async () =>
		{
			var logList = BackLog.BackLogList;
			if (IsLoading || logList?.Count <= 0)
			{
				return;
			}

			IsLoading = true;

			try
			{
				// GUID keys keep duplicate log lines from clashing as dictionary keys.
				await App.Client?.CreateDiagnosticReportEventTelemetryAsync("Diagnostic", "Diagnostic System Log", logList?.ToDictionary(x => Guid.NewGuid().ToString(), x => x));
				DisplayMessage(AppResources.ReportSentSuccess);
			}
			catch (Exception)
			{
				DisplayMessage(AppResources.ReportSentFail);
			}
			finally
			{
				IsLoading = false;
			}
		});
	}
}
