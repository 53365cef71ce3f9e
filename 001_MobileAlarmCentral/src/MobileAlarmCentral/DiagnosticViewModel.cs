/*
 * Runs network and certificate diagnostics against the alarm-central host and shows the results,
 * along with the stored server-test log, on bound properties. LaunchDiagnosticCommand does the
 * work in order: it reads the media volume, probes ports 80 and 443, checks push-service
 * reachability with a timing, and tries a login with dummy credentials to exercise the TLS
 * handshake. After that it sets paired success and fail flags and builds the log list. IsLoading
 * is shared by every command as a busy guard, so a run blocks reports, resets and taps until it
 * finishes. SendReportCommand uploads the same backlog as telemetry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using MobileAlarmCentral.Resx;
using Veltelio;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
	public class DiagnosticViewModel : BaseViewModel
	{
		/// <summary>
		/// A null argument falls back to the host of the current App.Token, which may itself be
		/// null.
		/// </summary>
		public DiagnosticViewModel(string hostname = null)
		{
			Hostname = hostname ?? App.Token?.Hostname;
		}

		/// <summary>
		/// Each read of this property builds a new Command, so the IsLoading check below is what
		/// stops overlapping runs.
		/// </summary>
		public ICommand LaunchDiagnosticCommand => new Command(async () =>
		{
			if (IsLoading)
			{
				return;
			}

			IsLoading = true;

			// The volume is read again on every run, so the display matches the device at test
			// time.
			MediaVolumeMaximum = MediaUtils.GetMaxMediaVolume();
			MediaVolumeValue = MediaUtils.GetMediaVolume();

			// These start false, so any stage not reached because of an exception shows as failed.
			var isUnitySuccess = false;
			var isFcmSuccess = false;
			var isCertSuccess = false;

			List<string> result;
			try
			{
				var siteUnityOk = await Utils.PingHostAsync(Hostname, 80, 1000);
				var siteUnitySslOk = await Utils.PingHostAsync(Hostname, 443, 1000);

				// For example, with port 80 reachable and port 443 not, this gives "Port 80: OK,
				// Port 443: " plus the upper-cased fail text. Success needs both ports.
				UnityResultText = $"Port 80: {(siteUnityOk ? AppResources.OK : AppResources.Fail.ToUpperInvariant())}, Port 443: {(siteUnitySslOk ? AppResources.OK : AppResources.Fail.ToUpperInvariant())}";
				isUnitySuccess = siteUnityOk && siteUnitySslOk;

				var stopwatch = Stopwatch.StartNew();
				// Android checks push reachability through a request made by the client. Other
				// platforms ping PushUrl on port 2195 with a 1000 ms limit. The stopwatch times
				// only this check.
				var siteFcmOk = Device.RuntimePlatform == Device.Android ? await HealthcareClient.FcmDummyRequest() : await Utils.PingHostAsync(PushUrl, 2195, 1000);

				stopwatch.Stop();
				var ms = Math.Round(stopwatch.Elapsed.TotalMilliseconds);

				FcmResultText = $"{(siteFcmOk ? AppResources.OK : AppResources.Fail.ToUpperInvariant())} {ms}ms.";
				isFcmSuccess = siteFcmOk;

				// Certificate validity testing. Exercise that the server handshake works as far as making
				// an API call and checking the authentication response.

				var testClient = new HttpClient	{Timeout = TimeSpan.FromSeconds(15)};

				// Stays OK unless the catch below finds a failure that is not an expected
				// authentication reply.
				var certResult = AppResources.OK;

				try
				{
					// The dummy credentials are expected to be rejected. Getting a server reply
					// proves that the handshake and the API call went through.
					await Token.CreateAsync(Hostname, "dummy", "dummy", "HealthCare", Utils.AppVersion(), CancellationToken.None, "dummy", client: testClient);
				}
				catch (Exception e)
				{
					var exHttp = e as HttpResponseException;
					var exRequest = e as HttpRequestException;

					// A 401 or 500 reply means the server answered over TLS, so OK is kept. Any
					// other exception, including one that is not an HTTP response (exHttp null),
					// becomes "N/A" with the status and request message, either of which may be
					// blank.
					if (exHttp?.Response.StatusCode != System.Net.HttpStatusCode.Unauthorized && exHttp?.Response.StatusCode != System.Net.HttpStatusCode.InternalServerError)
					{
						certResult = $"N/A {exHttp?.Response.StatusCode} {exRequest?.Message}";
					}

					// A trust failure inside the request exception overrides the N/A text, because
					// it points specifically to the certificate.
					if (exRequest?.InnerException is System.Net.WebException exWeb && exWeb.Status == System.Net.WebExceptionStatus.TrustFailure)
					{
						certResult = "FEIL - TrustFailure";
					}
				}
				finally
				{
					CertificateResultText = certResult;
					isCertSuccess = certResult == AppResources.OK;
					// Disposed in finally, so the 15-second client is released whether or not the
					// call threw.
					testClient.Dispose();
				}
			}
			catch (Exception e)
			{
				DisplayMessage(AppResources.Fail, e.Message);
			}

			// These run after the outer try/catch, so every indicator pair is set, and an early
			// exception shows the remaining stages as failed.
			IsUnitySuccessVisible = isUnitySuccess;
			IsUnityFailVisible = !isUnitySuccess;
			IsFcmSuccessVisible = isFcmSuccess;
			IsFcmFailVisible = !isFcmSuccess;
			IsCertSuccessVisible = isCertSuccess;
			IsCertFailVisible = !isCertSuccess;

			// The backlog is reversed so its last stored entry is shown first.
			result = BackLog.ServerTestBackLog?.AsEnumerable().Reverse().ToList();
			// Index 0 is always this summary line of the last TCP test and failure, which is why
			// IsSomethingToReport needs more than one item.
			result.Insert(0, $"{BackLog.LastTcpTest} {BackLog.LastTcpFail}");
			LoggingItemsSource = result.ToArray();
			IsLoading = false;
		});

		public ICommand SendReportCommand => new Command(async () =>
		{
			if (IsLoading || BackLog.ServerTestBackLog?.Count <= 0)
			{
				return;
			}

			IsLoading = true;

			try
			{
				// Each entry gets a fresh GUID as its key, so identical log lines cannot collide
				// as duplicate dictionary keys.
				await App.Client?.CreateDiagnosticReportEventTelemetryAsync("Diagnostic", "Diagnostic Network Tcp Connection Log", BackLog.ServerTestBackLog?.ToDictionary(x => Guid.NewGuid().ToString(), x => x));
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

		private string _hostname;

		public string Hostname
		{
			get => _hostname;
			set
			{
				// Ordinal equality skips PropertyChanged when the value has not changed.
				if (string.Equals(_hostname, value, StringComparison.Ordinal))
				{
					return;
				}

				_hostname = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// On iOS this is a bare host. Elsewhere it is only shown by PushAddressTapCommand, because
		/// Android uses the dummy FCM request instead.
		/// </summary>
		public string PushUrl => Device.RuntimePlatform == Device.iOS ? "gateway.sandbox.push.apple.com" : "fcm.googleapis.com/fcm/send";

		public string PushUrlCaption => Device.RuntimePlatform == Device.iOS ? "Apple PNS:" : "Google FCM:";

		private string[] _loggingItemsSource = new string[0];

		public string[] LoggingItemsSource
		{
			get => _loggingItemsSource;
			set
			{
				// Arrays compare by reference, so any newly built array raises the notifications,
				// even if its contents are the same.
				if (Equals(LoggingItemsSource, value))
				{
					return;
				}

				_loggingItemsSource = value;
				// IsSomethingToReport is derived from this array, so its binding must be refreshed
				// too.
				OnPropertyChanged(nameof(IsSomethingToReport));
				OnPropertyChanged();
			}
		}

		public bool IsSomethingToReport => LoggingItemsSource.Length > 1;

		/// <summary>
		/// Shows yes only when both the proxy host and the proxy port are non-empty.
		/// </summary>
		public string ProxyResult => string.IsNullOrEmpty(App.ProxyHost) || string.IsNullOrEmpty(App.ProxyPort) ? AppResources.no : AppResources.yes;

		private string _fcmResultText;

		public string FcmResultText
		{
			get => _fcmResultText;
			set
			{
				if (string.Equals(_fcmResultText, value, StringComparison.Ordinal))
				{
					return;
				}

				_fcmResultText = value;
				OnPropertyChanged();
			}
		}

		private string _unityResultText;

		public string UnityResultText
		{
			get => _unityResultText;
			set
			{
				if (string.Equals(_unityResultText, value, StringComparison.Ordinal))
				{
					return;
				}

				_unityResultText = value;
				OnPropertyChanged();
			}
		}

		private string _certificateResultText;

		public string CertificateResultText
		{
			get => _certificateResultText;
			set
			{
				if (string.Equals(_certificateResultText, value, StringComparison.Ordinal))
				{
					return;
				}

				_certificateResultText = value;
				OnPropertyChanged();
			}
		}

		private int _mediaVolumeMaximum = 100;

		public int MediaVolumeMaximum
		{
			get => _mediaVolumeMaximum;
			set
			{
				if (_mediaVolumeMaximum == value)
				{
					return;
				}

				_mediaVolumeMaximum = value;
				OnPropertyChanged();
			}
		}

		private float _mediaVolumeValue;

		public float MediaVolumeValue
		{
			get => _mediaVolumeValue;
			set
			{
				if (_mediaVolumeValue == value)
				{
					return;
				}

				_mediaVolumeValue = value;
				OnPropertyChanged();
			}
		}

		private bool _isUnitySuccessVisible;

		public bool IsUnitySuccessVisible
		{
			get => _isUnitySuccessVisible;
			set
			{
				if (_isUnitySuccessVisible == value)
				{
					return;
				}

				_isUnitySuccessVisible = value;
				OnPropertyChanged();
			}
		}

		private bool _isUnityFailVisible;

		public bool IsUnityFailVisible
		{
			get => _isUnityFailVisible;
			set
			{
				if (_isUnityFailVisible == value)
				{
					return;
				}

				_isUnityFailVisible = value;
				OnPropertyChanged();
			}
		}

		private bool _isFcmSuccessVisible;

		public bool IsFcmSuccessVisible
		{
			get => _isFcmSuccessVisible;
			set
			{
				if (_isFcmSuccessVisible == value)
				{
					return;
				}

				_isFcmSuccessVisible = value;
				OnPropertyChanged();
			}
		}

		private bool _isFcmFailVisible;

		public bool IsFcmFailVisible
		{
			get => _isFcmFailVisible;
			set
			{
				if (_isFcmFailVisible == value)
				{
					return;
				}

				_isFcmFailVisible = value;
				OnPropertyChanged();
			}
		}

		private bool _isCertSuccessVisible;

		public bool IsCertSuccessVisible
		{
			get => _isCertSuccessVisible;
			set
			{
				if (_isCertSuccessVisible == value)
				{
					return;
				}

				_isCertSuccessVisible = value;
				OnPropertyChanged();
			}
		}

		private bool _isCertFailVisible;

		public bool IsCertFailVisible
		{
			get => _isCertFailVisible;
			set
			{
				if (_isCertFailVisible == value)
				{
					return;
				}

				_isCertFailVisible = value;
				OnPropertyChanged();
			}
		}

		public ICommand PushAddressTapCommand => new Command(() =>
		{
			if (IsLoading)
			{
				return;
			}

			DisplayMessage(PushUrlCaption, PushUrl);
		});


		/// <summary>
		/// Clears the texts and hides both indicators of each pair. The log list and the volume
		/// values are left as they are.
		/// </summary>
		public ICommand ResetResultsCommand => new Command(() =>
		{
			if (IsLoading)
			{
				return;
			}

			FcmResultText = string.Empty;
			UnityResultText = string.Empty;
			CertificateResultText = string.Empty;
			IsUnitySuccessVisible = false;
			IsUnityFailVisible = false;
			IsFcmSuccessVisible = false;
			IsFcmFailVisible = false;
			IsCertSuccessVisible = false;
			IsCertFailVisible = false;
		});
	}
}
