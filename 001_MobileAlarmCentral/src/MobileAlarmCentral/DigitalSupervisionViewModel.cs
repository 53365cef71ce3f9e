using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Veltelio.UnityWebService.Client;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A digital supervision (a look-in through the camera of a residence) for one call option.
    /// The user picks an image mode; with HTTP transport the server sets up the call and its
    /// camera's MJPEG stream is shown frame by frame, otherwise this phone places a SIP video
    /// call and the platform view shows its remote video. It ends after SupervisionSeconds, on
    /// hang-up, or with HTTP transport when the page is left.
    /// </summary>
    public class DigitalSupervisionViewModel : BaseViewModel
    {
        private const int SupervisionSeconds = 60;

        private Guid? _callId;
        private long _sipSessionId;
        private DateTime _endTimeUtc;
        private bool _isRunning;

        public CallOption CallOption { get; }

        public string Name { get; }

        public string Room { get; }

        /// <summary>
        /// The size the video is sent in (the SIP video resolution).
        /// </summary>
        public double CameraViewWidth => 352;

        public double CameraViewHeight => 288;

        public List<VideoOutModeViewModel> ModeCollection { get; } = Enum.GetValues(typeof(ImageMode)).Cast<ImageMode>().Select(m => new VideoOutModeViewModel(m)).ToList();

        private bool _isSipVideoVisible;

        public bool IsSipVideoVisible
        {
            get => _isSipVideoVisible;
            private set => ChangeAndNotify(ref _isSipVideoVisible, value, nameof(IsSipVideoVisible));
        }

        private long _sessionId;

        /// <summary>
        /// The SIP session whose remote video is shown; 0 when there is none.
        /// </summary>
        public long SessionId
        {
            get => _sessionId;
            private set => ChangeAndNotify(ref _sessionId, value, nameof(SessionId));
        }

        private bool _isMjpegVideoVisible;

        public bool IsMjpegVideoVisible
        {
            get => _isMjpegVideoVisible;
            private set => ChangeAndNotify(ref _isMjpegVideoVisible, value, nameof(IsMjpegVideoVisible));
        }

        private ImageSource _mjpegDecoderImageSource;

        /// <summary>
        /// The latest frame of the MJPEG stream.
        /// </summary>
        public ImageSource MjpegDecoderImageSource
        {
            get => _mjpegDecoderImageSource;
            private set
            {
                _mjpegDecoderImageSource = value;
                OnPropertyChanged(nameof(MjpegDecoderImageSource));
            }
        }

        private bool _isPlayVisible = true;

        /// <summary>
        /// The image mode buttons, shown while no supervision runs.
        /// </summary>
        public bool IsPlayVisible
        {
            get => _isPlayVisible;
            private set => ChangeAndNotify(ref _isPlayVisible, value, nameof(IsPlayVisible));
        }

        private bool _isNoVideoVisible;

        /// <summary>
        /// A supervision ended or failed without video to show.
        /// </summary>
        public bool IsNoVideoVisible
        {
            get => _isNoVideoVisible;
            private set => ChangeAndNotify(ref _isNoVideoVisible, value, nameof(IsNoVideoVisible));
        }

        private bool _isProgress;

        public bool IsProgress
        {
            get => _isProgress;
            private set => ChangeAndNotify(ref _isProgress, value, nameof(IsProgress));
        }

        private bool _isMuteIncomingAudio;

        public bool IsMuteIncomingAudio
        {
            get => _isMuteIncomingAudio;
            private set => ChangeAndNotify(ref _isMuteIncomingAudio, value, nameof(IsMuteIncomingAudio));
        }

        private bool _isMuteOutgoingAudio = true;

        /// <summary>
        /// The microphone starts muted, so the residence hears nothing until the user unmutes.
        /// </summary>
        public bool IsMuteOutgoingAudio
        {
            get => _isMuteOutgoingAudio;
            private set => ChangeAndNotify(ref _isMuteOutgoingAudio, value, nameof(IsMuteOutgoingAudio));
        }

        /// <summary>
        /// Sound from the residence can be muted in a SIP supervision whose target sends audio.
        /// </summary>
        public bool IsMuteVisible => IsSipVideoVisible && CallOption.TargetCanSendAudio;

        public bool IsMicVisible => IsSipVideoVisible;

        private bool _isVideoVisible;

        /// <summary>
        /// A supervision runs; the time left is shown.
        /// </summary>
        public bool IsVideoVisible
        {
            get => _isVideoVisible;
            private set => ChangeAndNotify(ref _isVideoVisible, value, nameof(IsVideoVisible));
        }

        private string _timeLeft;

        public string TimeLeft
        {
            get => _timeLeft;
            private set => ChangeAndNotify(ref _timeLeft, value, nameof(TimeLeft));
        }

        /// <summary>
        /// viewModel is the page it was opened from; its alarm or residence gives the name and
        /// room shown.
        /// </summary>
        public DigitalSupervisionViewModel(BaseViewModel viewModel, CallOption callOption)
        {
            CallOption = callOption;
            var alarm = (viewModel as GalleryViewModel)?.ParentModel ?? viewModel as AlarmViewModel;
            if (alarm != null)
            {
                Name = alarm.Username;
                Room = alarm.Zone;
            }
            else if (viewModel is ResidentsZoneDetailsViewModel zone)
            {
                Name = zone.Residents;
                Room = zone.Model?.Name;
            }
        }

        /// <summary>
        /// Starts the supervision in the image mode chosen.
        /// </summary>
        public ICommand InitCommand => new Command<ImageMode>(async (imageMode) =>
        {
            if (_isRunning || IsLoading)
                return;

            IsLoading = true;
            IsPlayVisible = false;
            IsNoVideoVisible = false;
            IsProgress = true;
            try
            {
                var token = CancellationTokenSource.Token;
                using (var webClient = AppClient.GetWebClient())
                {
                    if (CallOption.Transport == AudioVideoTransport.Http)
                    {
                        var response = await webClient.AppCallsClient.CreatePhoneCallAsync(CallOption, imageMode, token, App.EventId).ConfigureAwait(false);
                        _callId = response.CallId;
                        _isRunning = true;
                        _ = ReadMjpegStreamAsync(response.CallStreamUrl, token);
                    }
                    else
                    {
                        var sipDevice = await SecureStorageHelper.GetSipDeviceAsync().ConfigureAwait(false);
                        var sipSession = await webClient.AppSipCallsClient.CreateSipSessionAsync(CallOption, CallCategory.TwoWaySpeech, sipDevice?.DeviceName, CallOption.TargetId?.ToString(),
                            token, !IsMuteOutgoingAudio, App.EventId).ConfigureAwait(false);
                        var sessionId = Utils.SipService.CallSip(sipSession.ToSipDeviceIdentifier, true);
                        if (sessionId <= 0)
                            throw new InvalidOperationException(AppResources.CallFailed);
                        _isRunning = true;
                        SubscribeToSipMessages(sessionId);
                    }
                }
                _endTimeUtc = DateTime.UtcNow.AddSeconds(SupervisionSeconds);
                UpdateTimeLeft();
                IsVideoVisible = true;
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (!_isRunning)
                        return false;
                    if (UpdateTimeLeft())
                        return true;
                    HangUpCommand.Execute(null);
                    return false;
                });
            }
            catch (Exception ex)
            {
                IsProgress = false;
                IsPlayVisible = true;
                DisplayMessage(AppResources.Fail, ex.Message);
            }
            IsLoading = false;
        });

        public ICommand MuteIncomingCommand => new Command(() =>
        {
            IsMuteIncomingAudio = !IsMuteIncomingAudio;
            Utils.SipService.Mute(SessionId, IsMuteIncomingAudio, IsMuteOutgoingAudio, false, false);
        });

        public ICommand MuteCommand => new Command(() =>
        {
            IsMuteOutgoingAudio = !IsMuteOutgoingAudio;
            Utils.SipService.Mute(SessionId, IsMuteIncomingAudio, IsMuteOutgoingAudio, false, false);
        });

        /// <summary>
        /// Ends the supervision and leaves the page.
        /// </summary>
        public ICommand HangUpCommand => new Command(async () =>
        {
            if (CallOption.Transport == AudioVideoTransport.Http)
                Stop();
            else
                EndSip(true);
            await Device.InvokeOnMainThreadAsync(() => UIUtils.NavigationPopAsync(Navigation));
        });

        /// <summary>
        /// Ends a running HTTP supervision: the stream stops and the server ends the call. The
        /// image modes show again.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            var callId = _callId;
            _callId = null;
            EndShown();
            if (callId != null)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        using (var webClient = AppClient.GetWebClient())
                            await webClient.AppCallsClient.DeleteCallAsync(callId.Value, CancellationToken.None).ConfigureAwait(false);
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }

        /// <summary>
        /// Counts down to the end; false once the time is up.
        /// </summary>
        private bool UpdateTimeLeft()
        {
            var left = _endTimeUtc - DateTime.UtcNow;
            if (left < TimeSpan.Zero)
                left = TimeSpan.Zero;
            TimeLeft = left.ToString(@"mm\:ss");
            return left > TimeSpan.Zero;
        }

        private void EndShown()
        {
            _isRunning = false;
            IsProgress = false;
            IsVideoVisible = false;
            IsMjpegVideoVisible = false;
            IsPlayVisible = true;
        }

        private void SubscribeToSipMessages(long sessionId)
        {
            MessagingCenter.Subscribe<object, long>(this, Utils.SipSessionProgress, (sender, id) =>
            {
                if (id != sessionId)
                    return;
                Utils.SipService.Mute(sessionId, IsMuteIncomingAudio, IsMuteOutgoingAudio, false, false);
                SessionId = sessionId;
                IsProgress = false;
                IsSipVideoVisible = true;
                OnPropertyChanged(nameof(IsMuteVisible));
                OnPropertyChanged(nameof(IsMicVisible));
            });
            MessagingCenter.Subscribe<object, long>(this, Utils.SipInviteAnswered, (sender, id) =>
            {
                if (id == sessionId)
                    Utils.SipService.AnswerCall(sessionId, IsMuteIncomingAudio, IsMuteOutgoingAudio);
            });
            MessagingCenter.Subscribe<object>(this, Utils.SipInviteClosed, sender =>
            {
                EndSip(false);
                IsNoVideoVisible = true;
            });
            _sipSessionId = sessionId;
        }

        /// <summary>
        /// Ends the SIP supervision; hangUp also ends the call, which the other side has not.
        /// </summary>
        private void EndSip(bool hangUp)
        {
            MessagingCenter.Unsubscribe<object, long>(this, Utils.SipSessionProgress);
            MessagingCenter.Unsubscribe<object, long>(this, Utils.SipInviteAnswered);
            MessagingCenter.Unsubscribe<object>(this, Utils.SipInviteClosed);
            if (hangUp && _isRunning)
                Utils.SipService.RejectCall(_sipSessionId);
            SessionId = 0;
            IsSipVideoVisible = false;
            OnPropertyChanged(nameof(IsMuteVisible));
            OnPropertyChanged(nameof(IsMicVisible));
            EndShown();
        }

        /// <summary>
        /// Reads the multipart MJPEG stream: each part's headers, then Content-Length bytes of
        /// JPEG, shown as the next frame. The first frame ends the progress; the end of the stream
        /// ends the supervision.
        /// </summary>
        private async Task ReadMjpegStreamAsync(string url, CancellationToken token)
        {
            try
            {
                using (var httpClient = new HttpClient())
                using (var response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    using (var stream = new BufferedStream(await response.Content.ReadAsStreamAsync().ConfigureAwait(false)))
                    {
                        int contentLength = -1;
                        string line;
                        while ((line = await ReadLineAsync(stream, token).ConfigureAwait(false)) != null)
                        {
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            {
                                int.TryParse(line.Substring("Content-Length:".Length).Trim(), out contentLength);
                            }
                            else if (line.Length == 0 && contentLength > 0)
                            {
                                var frame = new byte[contentLength];
                                int read = 0;
                                while (read < contentLength)
                                {
                                    int n = await stream.ReadAsync(frame, read, contentLength - read, token).ConfigureAwait(false);
                                    if (n == 0)
                                        return;
                                    read += n;
                                }
                                contentLength = -1;
                                MjpegDecoderImageSource = ImageSource.FromStream(() => new MemoryStream(frame));
                                IsProgress = false;
                                IsMjpegVideoVisible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (!token.IsCancellationRequested)
                {
                    EndShown();
                    IsNoVideoVisible = true;
                }
            }
        }

        /// <summary>
        /// One header line without its CRLF; null at the end of the stream.
        /// </summary>
        private static async Task<string> ReadLineAsync(Stream stream, CancellationToken token)
        {
            var bytes = new List<byte>();
            var buffer = new byte[1];
            while (true)
            {
                if (await stream.ReadAsync(buffer, 0, 1, token).ConfigureAwait(false) == 0)
                    return bytes.Count > 0 ? Encoding.ASCII.GetString(bytes.ToArray()) : null;
                if (buffer[0] == '\n')
                    return Encoding.ASCII.GetString(bytes.ToArray()).TrimEnd('\r');
                bytes.Add(buffer[0]);
            }
        }
    }
}
