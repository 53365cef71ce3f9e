/*
 * Lets a user report that a detected position was wrong and type the room they are actually in.
 * The report object comes in through the constructor, and RoomNumber is filled from the view.
 * Running the command sends both as an info-level trace telemetry event, shows a toast, then pops
 * the page. IsLoading blocks a second run while one is in progress.
 */
using MobileAlarmCentral.ViewModels;
using Veltelio.UnityWebService.Client;
using MobileAlarmCentral.Resx;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;


namespace MobileAlarmCentral.ViewModels.Positioning
{
    public class ReportWrongPositionViewModel : BaseViewModel
    {
        

        string roomNumber;
        public string RoomNumber
        {
            get { return roomNumber; }
            set
            {
                // A change from non-null to null counts, because Equals(null) is false; null to
                // null raises nothing.
                if ((roomNumber != null && !roomNumber.Equals(value, StringComparison.Ordinal))
                 || (roomNumber == null && value != null))
                {
                    roomNumber = value;
                    OnPropertyChanged(nameof(RoomNumber));
                }
            }
        }

        ReportWrongPositionObject _reportWrongPosition;
        public ReportWrongPositionObject ReportWrongPosition
        {
            get { return _reportWrongPosition; }
            set
            {
                // Object.Equals handles a null on either side, so a null report can be assigned
                // without throwing.
                if (!Equals(_reportWrongPosition, value))
                {
                    _reportWrongPosition = value;
                    OnPropertyChanged(nameof(ReportWrongPosition));
                }
            }
        }

        public ReportWrongPositionViewModel(ReportWrongPositionObject ReportWrongPosition)
        {
            this.ReportWrongPosition = ReportWrongPosition;
        }
        

        /// <summary>
        /// Each read of this getter builds a new Command.
        /// </summary>
        public ICommand ReportWrongPositionCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Ignores taps while an earlier report is still being sent.
                    if (IsLoading)
                        return;

                    IsLoading = true;

                    // A null report or a missing field gives a null value under its key, not a
                    // missing key.
                    var Propertise = new Dictionary<string, string>
                    {
                        { "Id", ReportWrongPosition?.Id?.ToString() },
                        { "Trigger Zone Id", ReportWrongPosition?.TriggerZoneId?.ToString() },
                        { "Trigger Zone Name", ReportWrongPosition?.TriggerZoneName?.ToString() },
                        { "User Input Zone", RoomNumber }
                    };

                    try
                    {

                        TriggerComponent? triggerComponent = ReportWrongPosition?.TriggerComponent;
                        // Task.Run moves the call off the UI thread, and a fault in it is rethrown
                        // here into the catch.
                        await Task.Run(() => App.Client.CreateTraceTelemetryAsync("wrong position reported", triggerComponent?.ToString(), "", TraceSeverity.Info, Propertise));
                        Device.BeginInvokeOnMainThread(() => Dialogs.Toast(AppResources.WrongPositionReported));

                    }
                    catch (Exception e)
                    {
                        // Joining the dictionary writes each entry as [key, value].
                        BackLog.AddBackLogDebug($"{string.Join(",", Propertise)}{e}: Error reporting wrong position");
                        Device.BeginInvokeOnMainThread(() => Dialogs.Toast(AppResources.SomethingWentWrongSubmittning));
                    }
                    finally
                    {
                        // Runs on success and failure alike, so the screen always closes.
                        IsLoading = false;
                        await Navigation.PopAsync();
                    }
                });
            }
        }
        
    }
}
