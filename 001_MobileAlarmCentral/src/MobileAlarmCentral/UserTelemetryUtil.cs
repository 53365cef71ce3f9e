/*
 * Stores telemetry records in a local database and later uploads them in bulk. Run turns each
 * record into a trace request stamped with time and user, inserts it as a JSON log entry and
 * announces it on a reactive subject that Subscribe callers listen to. UpdateLogsToServer reads
 * the stored entries, trims them, rewrites the table and hands them to the app client. Dispose
 * ends the subject and every subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Veltelio.UnityWebService.Client;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace MobileAlarmCentral
{
    internal class UserTelemetryUtil
    {
        private readonly System.Reactive.Subjects.Subject<TraceUserTelemetryRecord> subject
            = new System.Reactive.Subjects.Subject<TraceUserTelemetryRecord>();

        public readonly List<IDisposable> disposables = new List<IDisposable>();

        /// <summary>
        /// Being async void, callers cannot await or catch it; failures inside the try are only
        /// printed. The subject is completed after the loop, so records from a later Run reach no
        /// subscriber.
        /// </summary>
        public async void Run(List<TraceUserTelemetryRecord> actions)
        {
            foreach (TraceUserTelemetryRecord record in actions)
            {
                CreateTraceTelemetryRequest requestDto = new CreateTraceTelemetryRequest
                {
                    Title = record.Title,
                    Details = record.Message,
                    Properties = record.Propertise,
                    Severity = record.Severity
                };
                

                // Properties refers to the record's own dictionary, so these entries are added to
                // the caller's dictionary too.
                requestDto.Properties.Add("Timestamp", getDateTime());
                if (App.Token != null)
                {
                    requestDto.Properties.Add("UserId", App.Token + "");
                }

                try
                {
                    await DbHelper.Connection.InsertAsync(new LogEntry() { Id = Guid.NewGuid(), Content = requestDto.ToJson() });

                    // Subscribers hear of a record only after it has been stored.
                    subject.OnNext(record);
                }
                catch (Exception e)
                {
                    Console.WriteLine("HealthcareClient: Error reporting telemetry");
                    // Ignore errors. The calling code shouldn't have to handle errors from
                    // logging telemetry
                }
            }

            subject.OnCompleted();
        }

        public async Task UpdateLogsToServer()
        {
            
            await Task.Run(async () =>
            {
                // If we dont have client authentication then we cant send the logs if exists.
                if (App.Client == null) return;

                List<LogEntry> logs = await DbHelper.Connection.Table<LogEntry>().ToListAsync().ConfigureAwait(false);

                if (logs.Any())
                {
                    if (logs.Count > 1)
                    {
                        // Keeps only the first and last entries: with 5 entries, RemoveRange(1, 3)
                        // drops indexes 1 to 3; with 2 entries it removes nothing.
                        logs.RemoveRange(1, logs.Count - 2);
                    }
                    // The table is cleared and refilled with the kept entries before upload, so
                    // the dropped entries are gone even if the upload fails.
                    await DbHelper.DeleteAllItemsAsync<LogEntry>(DbHelper.Connection).ConfigureAwait(false);

                    await DbHelper.Connection.InsertAllAsync(logs).ConfigureAwait(false);
                    await App.Client.CreateBulkTraceTelemetryAsync(logs, DbHelper.DeleteLogEntry).ConfigureAwait(false);
                }
            });
        }

        public void Dispose()
        {
            subject?.Dispose();
            foreach (var disposable in disposables)
            {
                disposable?.Dispose();
            }
        }

        public void Subscribe(Action<TraceUserTelemetryRecord> action)
        {
            disposables.Add(subject.Subscribe(action));
        }

        private string getDateTime()
        {
            return TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Now).ToString("dddd, dd MMMM yyyy HH:mm:ss");

        }


    }

    public class TraceUserTelemetryRecord
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string EventId { get; set; }
        public Dictionary<string, string> Propertise { get; set; }
        public TraceSeverity Severity { get; set; }
    }



}
