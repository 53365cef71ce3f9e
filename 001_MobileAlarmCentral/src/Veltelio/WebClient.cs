/*
 * Wraps the backend REST API for the mobile app. Most instance methods follow one pattern:
 * AddAuthInfo puts token credentials and a fresh operation id into the shared HTTP client's
 * default headers, ClientFactory.Create supplies the matching sub-client, one call is awaited and
 * its result is mapped. Successes go to UpdateLoggerNoErrors. Failures go to ExceptionCheck, which
 * can report telemetry and raise InvalidToken on 401 or NoAccess on 403, and the caller then
 * rethrows. Several list methods return an empty collection on 404. OpenDoorAsync and the static
 * helpdesk helpers build their own HttpClient and do not touch the shared one.
 */
using MobileAlarmCentral;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using Veltelio.UnityWebService.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Veltelio
{
	/// <summary>
	/// Facade over the backend web service. Every instance method shares one IVeltelioHttpClient,
	/// so the auth, verification-code and operation-id headers are per client, not per request.
	/// Overlapping calls with different tokens can send each other's headers.
	/// </summary>
	public class WebClient : IDisposable, IWebClientCallback
	{
		/// <summary>
		/// Each method passes these sub-clients to ClientFactory.Create together with the current
		/// apiBaseUrl and the shared HTTP client, then stores what comes back. Clear sets them back
		/// to null.
		/// </summary>
		private UsersClient _usersClient;
		private ProjectsClient _projectsClient;
		private ZonesClient _zonesClient;
		private DevicesClient _devicesClient;
		private ClientsClient _clientsClient;
		private ControllersClient _controllersClient;
		private ServerClient _serverClient;

		/// <summary>
		/// Optional sink for API trace lines. When it is null, or when IsLogAllowed returns false,
		/// both logging helpers skip all of their work.
		/// </summary>
		private IConnectionStateRepository _logger;

		/// <summary>
		/// Every sub-client and App client receives this instance. Its default headers therefore
		/// hold whatever Authorization, X-OperationId and X-VerificationCode values the most recent
		/// call set.
		/// </summary>
		private IVeltelioHttpClient _httpClient;
		private string _hostname;
		/// <summary>
		/// AddAuthInfo rebuilds this from the token's host. The App clients were given the string
		/// from construction time, so they keep that value.
		/// </summary>
		private string apiBaseUrl;
		/// <summary>
		/// Static and shared by all instances. AddApplicationAuthInfo base64-encodes it into the
		/// "application" Authorization scheme.
		/// </summary>
		private static string _applicationKey = "YOUR_APPLICATION_KEY";

		/// <summary>
		/// Clients for the app-facing endpoints. The constructor builds them once over the same
		/// HTTP client and passes this instance as their IWebClientCallback.
		/// </summary>
		public AppTokensClient AppTokensClient;
		public AppTrafficServersClient AppTrafficServersClient;
		public AppClientsClient AppClientsClient;
		public AppZonesClient AppZonesClient;
		public AppUsersClient AppUsersClient;
		public AppEventsClient AppEventsClient;
		public AppSitesClient AppSitesClient;
		public AppSipCallsClient AppSipCallsClient;
		public AppCallsClient AppCallsClient;
		public AppDevicesClient AppDevicesClient;
		public AppServersClient AppServersClient;

		/// <summary>
		/// ExceptionCheck raises InvalidToken when an ApiException carries status 401.
		/// </summary>
		public delegate void InvalidTokenHandler();
		public event InvalidTokenHandler InvalidToken;
		private void OnInvalidToken()
		{
			InvalidToken?.Invoke();
		}

		/// <summary>
		/// ExceptionCheck raises NoAccess when an ApiException carries status 403.
		/// </summary>
		public delegate void NoAccessHandler();
		public event NoAccessHandler NoAccess;
		private void OnNoAccess()
		{
			NoAccess?.Invoke();
		}

		/// <summary>
		/// CancelRequests cancels this source and then swaps in a new one, so a source that has
		/// been cancelled is never handed out again.
		/// </summary>
		private CancellationTokenSource _cts = new CancellationTokenSource();

		/// <summary>
		/// Starts as a random GUID. AddAuthInfo and AddApplicationAuthInfo replace it before each
		/// call and copy it into the X-OperationId header, and ExceptionCheck reports telemetry
		/// under the same id.
		/// </summary>
		public string OperationId { get; set; } = Guid.NewGuid().ToString();

		public WebClient(string hostname, IVeltelioHttpClient httpClient = null, bool isCheckSslCert = false, List<X509Certificate2> VeltelioCertificateAuthorities = null, IConnectionStateRepository logger = null)
		{
			_httpClient = httpClient;
			_hostname = hostname;
			apiBaseUrl = "https://" + _hostname + "/api";
			_logger = logger;

			// An injected client is used as it is. isCheckSslCert and the certificate list only
			// matter when this constructor creates the client itself, and
			// ServicePointConfiguration.SetUp runs only when checking is on.
			if (_httpClient == null)
			{
				if (isCheckSslCert)
					ServicePointConfiguration.SetUp(_hostname, VeltelioCertificateAuthorities?.ToArray());
				_httpClient = new VeltelioHttpClient(isCheckSslCert);
			}

			// create new app controllers
			AppTokensClient = new AppTokensClient(_httpClient, apiBaseUrl, this);
			AppTrafficServersClient = new AppTrafficServersClient(_httpClient, apiBaseUrl, this);
			AppClientsClient = new AppClientsClient(_httpClient, apiBaseUrl, this);
			AppZonesClient = new AppZonesClient(_httpClient, apiBaseUrl, this);
			AppUsersClient = new AppUsersClient(_httpClient, apiBaseUrl, this);
			AppEventsClient = new AppEventsClient(_httpClient, apiBaseUrl, this);
			AppSitesClient = new AppSitesClient(_httpClient, apiBaseUrl, this);
			AppSipCallsClient = new AppSipCallsClient(_httpClient, apiBaseUrl, this);
			AppCallsClient = new AppCallsClient(_httpClient, apiBaseUrl, this);
			AppDevicesClient = new AppDevicesClient(_httpClient, apiBaseUrl, this);
			AppServersClient = new AppServersClient(_httpClient, apiBaseUrl, this);

		}
		/// <summary>
		/// Builds an instance whose HTTP client authenticates with the given application key. It
		/// wraps the supplied HttpClient, or a new one when that is null, with certificate checking
		/// off.
		/// </summary>
		public static WebClient GetWebClient(string hostname, string appKey, HttpClient httpClient)
		{
			return new WebClient(hostname, new VeltelioHttpClient(false, new ApplicationAuthentication(appKey), null, httpClient ?? new HttpClient()));
		}
		/// <summary>
		/// Returns true when no host is stored yet, or when the stored host differs from the given
		/// one ignoring case. For example, stored "Api.Host" and argument "api.host" return false.
		/// </summary>
		public bool IsHostChanged(string host)
		{
			if (String.IsNullOrEmpty(_hostname))
				return true;
			return !_hostname.Equals(host, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Null or empty input becomes a new GUID. Either way the value is stored in OperationId
		/// and returned, and no header is changed here.
		/// </summary>
		public string NewOperationId(string operationId = null)
		{
			if (String.IsNullOrEmpty(operationId))
				operationId = Guid.NewGuid().ToString();
			OperationId = operationId;
			return OperationId;
		}
		/// <summary>
		/// Forwards to the telemetry singleton. When Instance() returns null, the event is dropped
		/// without error.
		/// </summary>
		public void CompletionHandling(string operationId, string eventName, Dictionary<string, string> properties = null)
		{
			AITelemetry.Instance()?.TrackEvent(eventName, properties, null, operationId);
		}
		/// <summary>
		/// Forwards the exception to the telemetry singleton under the given operation id. When
		/// Instance() returns null, it is dropped.
		/// </summary>
		public void CompletionErrorHandling(string operationId, Exception exception, Dictionary<string, string> properties = null)
		{
			AITelemetry.Instance()?.TrackException(exception, properties, null, operationId);
		}
		public void CancelRequests()
		{
			_cts.Cancel();
			_cts = new CancellationTokenSource();
		}
		/// <summary>
		/// After this runs, _httpClient is null, so no method that sets headers on it may be called
		/// again. Exceptions from disposal are written to the console and swallowed.
		/// </summary>
		public void Dispose()
		{
			try
			{
				_httpClient?.Dispose();
				_httpClient = null;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
		/// <summary>
		/// Drops the first five App clients and every lazily created sub-client. The remaining App
		/// clients, the HTTP client and the logger are kept.
		/// </summary>
		public void Clear()
		{
			AppTokensClient = null;
			AppTrafficServersClient = null;
			AppClientsClient = null;
			AppZonesClient = null;
			AppUsersClient = null;
			_usersClient = null;
			_projectsClient = null;
			_zonesClient = null;
			_devicesClient = null;
			_clientsClient = null;
			_controllersClient = null;
			_serverClient = null;
		}
		/// <summary>
		/// Query shape for metric values: an optional UTC start and end, an optional resolution,
		/// and the ids of the wanted metrics.
		/// </summary>
		public class GetMetricsValuesRequest
		{
			public DateTime? StartTimeUtc { get; set; }
			public DateTime? EndTimeUtc { get; set; }
			public ProjectMetricTimeResolution? TimeResolution { get; set; }
			public List<Guid> Metrics { get; set; }
		}
		public async Task<HttpStatusCode> OpenDoorAsync(string sipServer, string sipUser, string sipPassword)
		{
			var client = new HttpClient();
			try
			{
				using (var request_ = new HttpRequestMessage())
				{
					var authToken = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(sipUser + ":" + sipPassword)));
					client.DefaultRequestHeaders.Authorization = authToken;
					request_.Method = new HttpMethod("PUT");
					request_.RequestUri = new Uri("https://" + sipServer + "/api/v1/devices/" + sipUser + "/opendoor", System.UriKind.RelativeOrAbsolute);
					// ResponseHeadersRead returns as soon as the headers arrive. The body is then
					// read only so it can be logged.
					var response_ = await client.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
					try
					{
						var contentString = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
						UpdateLoggerNoErrors("", true, new { contentString });
						return response_.StatusCode;
					}
					finally
					{
						if (response_ != null)
							response_.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				// A fresh operation id is generated so telemetry for this failure carries the SIP
				// user, and the exception is then rethrown.
				ExceptionCheck(ex, NewOperationId(), new Dictionary<string, string> { { "SipUserId", sipUser } });
				throw;
			}
		}

		/// <summary>
		/// Reads the current user with the "address" include and flattens it into fixed string
		/// keys. A missing field or a missing billing address becomes a null value, and a null
		/// response gives an empty dictionary.
		/// </summary>
		public async Task<Dictionary<string, string>> GetUserDetailsAsync(Token token)
		{
			AddAuthInfo(token);
			// AddAuthInfo has just recomputed apiBaseUrl from the token, so the factory receives
			// the token's host.
			_usersClient = ClientFactory.Create(_usersClient, apiBaseUrl, _httpClient);
			var dict = new Dictionary<string, string>();
			try
			{
				var userDetails = await _usersClient.GetUserDetailsAsync("self", "address", CancellationToken.None);
				if (userDetails != null)
				{
					dict.Add("UserIdKey", userDetails.UserId.ToString());
					dict.Add("NameKey", userDetails.Name?.ToString());
					dict.Add("UserNameKey", userDetails.Username?.ToString());
					dict.Add("EmailAddressKey", userDetails.EmailAddress?.ToString());
					dict.Add("LanguageCodeKey", userDetails.LanguageCode?.ToString());
					dict.Add("PhoneNumberKey", userDetails.PhoneNumber?.ToString());
					dict.Add("AddressLine1Key", userDetails.BillingAddress?.AddressLine1?.ToString());
					dict.Add("AddressLine2Key", userDetails.BillingAddress?.AddressLine2?.ToString());
					dict.Add("PostalCodeKey", userDetails.BillingAddress?.PostalCode?.ToString());
					dict.Add("PostalAreaKey", userDetails.BillingAddress?.PostalArea?.ToString());
					dict.Add("CountryKey", userDetails.BillingAddress?.Country?.ToString());
				}
				UpdateLoggerNoErrors("", true, new { response = dict });
				return dict;

			}
			catch (Exception ex)
			{
				// No operation id is passed, so no telemetry is sent. A 401 or 403 still raises
				// its event.
				ExceptionCheck(ex);
				throw;
			}
		}

		/// <summary>
		/// Maps each residence as ZoneId -&gt; (SiteId, Name). Two residences with the same ZoneId
		/// make Dictionary.Add throw, and that exception goes through ExceptionCheck and is
		/// rethrown.
		/// </summary>
		public async Task<Dictionary<Guid, Tuple<Guid, string>>> GetResidenciesAsync(Token token)
		{
			AddAuthInfo(token);
			_usersClient = ClientFactory.Create(_usersClient, apiBaseUrl, _httpClient);
			Dictionary<Guid, Tuple<Guid, string>> dict = new Dictionary<Guid, Tuple<Guid, string>>();
			try
			{
				var userDetails = await _usersClient.GetUserDetailsAsync("self", "residences", CancellationToken.None);
				if (userDetails != null)
					userDetails.Residences.ForEach(r => dict.Add(r.ZoneId, new Tuple<Guid, string>(r.SiteId, r.Name)));
				UpdateLoggerNoErrors("", true, new { response = dict });
				return dict;

			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}

		/// <summary>
		/// An ApiException with status 404 counts as "no roles" and returns an empty collection.
		/// Any other API status, and any non-API exception, propagates.
		/// </summary>
		public async Task<ObservableCollection<ProjectUserAccessItem>> GetUsersProjectRolesAsync(Token token, Guid projectId)
		{
			AddAuthInfo(token);
			_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _projectsClient.GetUsersProjectRolesAsync(projectId);

				UpdateLoggerNoErrors("", true, new { result });
				return new ObservableCollection<ProjectUserAccessItem>(result);
			}
			catch (ApiException ex)
			{
				// This runs before the status check, so a 404 is still reported to telemetry and
				// logged even though the method then returns normally.
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				if (ex.StatusCode == 404)
					return new ObservableCollection<ProjectUserAccessItem>();
				throw;
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Follows the same 404-to-empty rule as GetUsersProjectRolesAsync, applied to a zone's
		/// residents.
		/// </summary>
		public async Task<ObservableCollection<GetZoneResidentItem>> GetUsersZoneRolesAsync(Token token, Guid zoneId)
		{
			AddAuthInfo(token);
			_zonesClient = ClientFactory.Create(_zonesClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _zonesClient.GetResidentsAsync(zoneId);

				UpdateLoggerNoErrors("", true, new { result });
				return new ObservableCollection<GetZoneResidentItem>(result);
			}
			catch (ApiException ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				if (ex.StatusCode == 404)
					return new ObservableCollection<GetZoneResidentItem>();
				throw;
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		/// <summary>
		/// Returns nothing. On success only the caller name and "200 OK" are logged.
		/// </summary>
		public async Task UpdateUserProjectRolesAsync(Token token, Guid projectId, Guid userId, UpdateUserProjectRolesRequest request)
		{
			AddAuthInfo(token);
			_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				await _projectsClient.UpdateUserProjectRolesAsync(projectId, userId, request);

				UpdateLoggerNoErrors("", false, null);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}

		/// <summary>
		/// Removes a user from the zone's residents. Failures are reported with the token id and
		/// rethrown.
		/// </summary>
		public async Task DeleteResidentUserAsync(Token token, Guid zoneId, Guid userId)
		{
			AddAuthInfo(token);
			_zonesClient = ClientFactory.Create(_zonesClient, apiBaseUrl, _httpClient);
			try
			{
				await _zonesClient.DeleteResidentAsync(zoneId, userId);

				UpdateLoggerNoErrors("", false, null);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The whole invitation request is serialized into the log once the server accepts it.
		/// </summary>
		public async Task CreateUserInvitationAsync(Token token, Guid projectId, CreateProjectInvitationRequest request)
		{
			AddAuthInfo(token);
			_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				await _projectsClient.CreateUserInvitationAsync(projectId, request);

				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// Deletes a project invitation by its numeric id. Nothing beyond "200 OK" is logged.
		/// </summary>
		public async Task DeleteUserInvitationAsync(Token token, Guid projectId, long invitationId)
		{
			AddAuthInfo(token);
			_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				await _projectsClient.DeleteUserInvitationAsync(projectId, invitationId);

				UpdateLoggerNoErrors("", false, null);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// Zone counterpart of CreateUserInvitationAsync, with the request logged on success.
		/// </summary>
		public async Task CreateUserInvitationZonesAsync(Token token, Guid zoneId, CreateResidenceInvitationRequest request)
		{
			AddAuthInfo(token);
			_zonesClient = ClientFactory.Create(_zonesClient, apiBaseUrl, _httpClient);
			try
			{
				await _zonesClient.CreateUserInvitationAsync(zoneId, request);

				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// A 404 returns an empty list of zone invitations, and other failures propagate.
		/// </summary>
		public async Task<ObservableCollection<GetResidenceInvitationItem>> GetUserInvitationsZonesAsync(Token token, Guid zoneId)
		{
			AddAuthInfo(token);
			_zonesClient = ClientFactory.Create(_zonesClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _zonesClient.GetUserInvitationsAsync(zoneId);

				UpdateLoggerNoErrors("", true, new { result });
				return new ObservableCollection<GetResidenceInvitationItem>(result);
			}
			catch (ApiException ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				if (ex.StatusCode == 404)
					return new ObservableCollection<GetResidenceInvitationItem>();
				throw;
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Zone counterpart of DeleteUserInvitationAsync.
		/// </summary>
		public async Task DeleteUserInvitationZonesAsync(Token token, Guid zoneId, long invitationId)
		{
			AddAuthInfo(token);
			_zonesClient = ClientFactory.Create(_zonesClient, apiBaseUrl, _httpClient);
			try
			{
				await _zonesClient.DeleteUserInvitationAsync(zoneId, invitationId);

				UpdateLoggerNoErrors("", false, null);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}

		/// <summary>
		/// A 404 returns an empty notification list, and other failures propagate.
		/// </summary>
		public async Task<ObservableCollection<ZoneResidentEventNotificationItem>> GetResidentsEventNotificationsAsync(Token token, Guid zoneId)
		{
			AddAuthInfo(token);
			_zonesClient = ClientFactory.Create(_zonesClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _zonesClient.GetResidentsEventNotificationsAsync(zoneId);

				UpdateLoggerNoErrors("", true, new { result });
				return new ObservableCollection<ZoneResidentEventNotificationItem>(result);
			}
			catch (ApiException ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				if (ex.StatusCode == 404)
					return new ObservableCollection<ZoneResidentEventNotificationItem>();
				throw;
			}
			catch (Exception ex)
			{
				throw;
			}
		}
		/// <summary>
		/// Always sends UserResidenceRole.Owner as the role argument, whatever the caller passes in
		/// the request.
		/// </summary>
		public async Task UpdateResidentsEventNotificationAsync(Token token, Guid zoneId, UpdateZoneResidentEventNotificationRequest request)
		{
			AddAuthInfo(token);
			_zonesClient = ClientFactory.Create(_zonesClient, apiBaseUrl, _httpClient);
			try
			{
				await _zonesClient.UpdateResidentsEventNotificationAsync(zoneId, UserResidenceRole.Owner, request);

				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}

		/// <summary>
		/// Returns the FileResponse unchanged. Only the device identifier is logged, not the file
		/// content, and failures send no telemetry.
		/// </summary>
		public async Task<FileResponse> GetPicturesAsync(Token token, string deviceIdentifier)
		{
			AddAuthInfo(token);
			_devicesClient = ClientFactory.Create(_devicesClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _devicesClient.GetPicturesAsync(deviceIdentifier);
				UpdateLoggerNoErrors("", true, new { deviceIdentifier });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}
		/// <summary>
		/// Same flow as GetPicturesAsync, for one named file.
		/// </summary>
		public async Task<FileResponse> GetPictureAsync(Token token, string deviceIdentifier, string fileName)
		{
			AddAuthInfo(token);
			_devicesClient = ClientFactory.Create(_devicesClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _devicesClient.GetPictureAsync(deviceIdentifier, fileName);
				UpdateLoggerNoErrors("", true, new { deviceIdentifier });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}
		/// <summary>
		/// Same flow as GetPictureAsync, but requests the thumbnail.
		/// </summary>
		public async Task<FileResponse> GetPictureThumbnailAsync(Token token, string deviceIdentifier, string fileName)
		{
			AddAuthInfo(token);
			_devicesClient = ClientFactory.Create(_devicesClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _devicesClient.GetPictureThumbnailAsync(deviceIdentifier, fileName);
				UpdateLoggerNoErrors("", true, new { deviceIdentifier });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}


		/// <summary>
		/// Passes the UTC window straight through, and only the device identifier is logged.
		/// </summary>
		public async Task<GetFileListResponse> GetPictureListAsync(Token token, string deviceIdentifier, DateTime fromUtc, DateTime toUtc)
		{
			AddAuthInfo(token);
			_devicesClient = ClientFactory.Create(_devicesClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _devicesClient.GetPictureListAsync(deviceIdentifier, fromUtc, toUtc);
				UpdateLoggerNoErrors("", true, new { deviceIdentifier });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}


		/// <summary>
		/// buildProject is forwarded unchanged, and the submitted project model is logged on
		/// success.
		/// </summary>
		public async Task<UpdateProjectResultDto> UpdateProjectSetupAsync(Token token, Guid projectId, ProjectModelDto project, bool? buildProject)
		{
			AddAuthInfo(token);
			_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _projectsClient.UpdateProjectSetupAsync(projectId, project, buildProject);

				UpdateLoggerNoErrors("", true, new { project });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		public async Task<GetControllerDetailsResponse> GetControllerDetailsAsync(Token token, string controllerIdentifier)
		{
			AddAuthInfo(token);
			_controllersClient = ClientFactory.Create(_controllersClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _controllersClient.GetControllerDetailsAsync(controllerIdentifier);
				UpdateLoggerNoErrors("", true, new { result });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// Defaults ask for the "spux" component with the "updatestatus" include.
		/// </summary>
		public async Task<GetControllerFirmwareResponse> GetFirmwareAsync(Token token, string controllerIdentifier, string component = "spux", string include = "updatestatus")
		{
			AddAuthInfo(token);
			_controllersClient = ClientFactory.Create(_controllersClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _controllersClient.GetFirmwareAsync(controllerIdentifier, component, include);
				UpdateLoggerNoErrors("", true, new { result });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The argument order differs: this method takes version before component, while the
		/// sub-client receives component before version.
		/// </summary>
		public async Task UpdateFirmwareAsync(Token token, string controllerIdentifier, string version, string component = "spux")
		{
			AddAuthInfo(token);
			_controllersClient = ClientFactory.Create(_controllersClient, apiBaseUrl, _httpClient);
			try
			{
				await _controllersClient.UpdateFirmwareAsync(controllerIdentifier, component, version);
				UpdateLoggerNoErrors("", false, null);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// rebuild defaults to true and is forwarded as it is.
		/// </summary>
		public async Task BuildProjectAsync(Token token, Guid projectId, bool rebuild = true)
		{
			AddAuthInfo(token);
			_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				await _projectsClient.BuildProjectAsync(projectId, rebuild);
				UpdateLoggerNoErrors("", false, null);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		public async Task StartTrialSubscriptionAsync(Token token, Guid projectId)
		{
			AddAuthInfo(token);
			_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				await _projectsClient.StartTrialSubscriptionAsync(projectId);

				UpdateLoggerNoErrors("", false, null);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// Creates the sub-client only when none exists yet, unlike most methods. Of the response
		/// it returns only the Options list.
		/// </summary>
		public async Task<List<SubscriptionProduct>> GetSubscriptionOptionsAsync(Token token, Guid projectId)
		{
			AddAuthInfo(token);
			if (_projectsClient == null)
				_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _projectsClient.GetSubscriptionOptionsAsync(projectId);

				UpdateLoggerNoErrors("", true, new { result });
				return result.Options;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// Uses the same create-only-if-absent rule. The product id is the text written to the log.
		/// </summary>
		public async Task AddSubscriptionAsync(Token token, Guid projectId, string productId)
		{
			AddAuthInfo(token);
			if (_projectsClient == null)
				_projectsClient = ClientFactory.Create(_projectsClient, apiBaseUrl, _httpClient);
			try
			{
				await _projectsClient.AddSubscriptionAsync(projectId, productId);

				UpdateLoggerNoErrors(productId, false);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}

		/// <summary>
		/// Packs the five address parts into one request for the current user and logs the full
		/// request after success.
		/// </summary>
		public async Task UpdateBillingAddressAsync(string addressLine1, string addressLine2, string postalCode, string postalArea, string country, Token token)
		{
			AddAuthInfo(token);
			_usersClient = ClientFactory.Create(_usersClient, apiBaseUrl, _httpClient);
			var request = new UpdateAddressRequest()
			{
				AddressLine1 = addressLine1,
				AddressLine2 = addressLine2,
				PostalCode = postalCode,
				PostalArea = postalArea,
				Country = country
			};
			try
			{
				await _usersClient.UpdateAddressAsync("self", request);
				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// Sets X-VerificationCode before the call. Only this method sets that header, so it stays
		/// on the shared client for later calls until the next call here replaces it.
		/// </summary>
		public async Task UpdatePhoneNumberAsync(string phoneNumber, Token token, string code = null)
		{
			AddAuthInfo(token);
			AddVerificationCodeInfo(code);
			_usersClient = ClientFactory.Create(_usersClient, apiBaseUrl, _httpClient);
			try
			{
				await _usersClient.UpdatePhoneNumberAsync("self", phoneNumber);
				UpdateLoggerNoErrors(phoneNumber, false);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The new name is the text logged on success.
		/// </summary>
		public async Task UpdateNameAsync(string name, Token token)
		{
			AddAuthInfo(token);
			_usersClient = ClientFactory.Create(_usersClient, apiBaseUrl, _httpClient);

			try
			{
				await _usersClient.UpdateNameAsync("self", name);
				UpdateLoggerNoErrors(name, false);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The new email is the text logged on success.
		/// </summary>
		public async Task UpdateEmailAsync(string email, Token token)
		{
			AddAuthInfo(token);
			_usersClient = ClientFactory.Create(_usersClient, apiBaseUrl, _httpClient);
			try
			{
				await _usersClient.UpdateEmailAsync("self", email);
				UpdateLoggerNoErrors(email, false);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The request holding both passwords is never passed to the logger. Only "200 OK" is
		/// recorded.
		/// </summary>
		public async Task UpdatePasswordAsync(string oldPassword, string newPassword, Token token)
		{
			AddAuthInfo(token);
			_usersClient = ClientFactory.Create(_usersClient, apiBaseUrl, _httpClient);
			UpdateUserPasswordRequest request = new Veltelio.UnityWebService.Client.UpdateUserPasswordRequest()
			{
				OldPassword = oldPassword,
				NewPassword = newPassword
			};
			try
			{
				await _usersClient.UpdatePasswordAsync("self", request);
				UpdateLoggerNoErrors("", false);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The endpoint takes an array of registrations, so the single handle and channel are
		/// wrapped into a one-element array.
		/// </summary>
		public async Task RegisterPushNotificationAsync(string pushToken, Token token, PushChannelType channel = PushChannelType.Normal)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			var request = new ClientPushRegistration
			{
				PushChannelType = channel,
				Handle = pushToken
			};
			try
			{
				await _clientsClient.RegisterPushNotificationAsync("self", new ClientPushRegistration[] { request });
				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}
		/// <summary>
		/// Fetches the configuration for the token's own client. On success only "200 OK" is
		/// logged.
		/// </summary>
		public async Task<GetClientConfigurationResponse> GetClientConfigurationAsync(Token token, HttpClient httpClient = null)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _clientsClient.GetClientConfigurationAsync("self");

				UpdateLoggerNoErrors("", false);
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The whole update response is serialized into the log.
		/// </summary>
		public async Task<GetClientSoftwareUpdateResponse> GetSoftwareUpdateAsync(Token token, HttpClient httpClient = null)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _clientsClient.GetSoftwareUpdateAsync("self");

				UpdateLoggerNoErrors("", true, new { result });
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// On success it logs a SipDevice with the password replaced by "****" and records a
		/// telemetry event with the device id and transport. It then returns a SipDevice that
		/// carries the real password. A null response logs, records "N/A" as the device id and
		/// returns null.
		/// </summary>
		public async Task<SipDevice> RegisterForSipAsync(Token token, HttpClient httpClient = null)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			RegisterClientForSipResponse response = null;
			try
			{
				response = await _clientsClient.RegisterForSipAsync("self");
				if (response != null)
				{
					UpdateLoggerNoErrors("", true, new SipDevice(response.SipDeviceId, "****", response.SipServerHost, response.SipServerPort.ToString(), response.Transport));

					CompletionHandling(OperationId, "RegisterForSipAsync", new Dictionary<string, string>() { { "SipDeviceId", response.SipDeviceId.ToString() }, { "SipTransport", response.Transport.ToString() } });
					return new SipDevice(response.SipDeviceId, response.SipDevicePassword, response.SipServerHost, response.SipServerPort.ToString(), response.Transport);
				}
				else
				{
					UpdateLoggerNoErrors("", false);
					CompletionHandling(OperationId, "RegisterForSipAsync", new Dictionary<string, string>() { { "SipDeviceId", "N/A" } });
					return null;
				}
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// Records a telemetry event with the token id before writing the success log line.
		/// </summary>
		public async Task UnregisterFromSipAsync(Token token, HttpClient httpClient = null)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			try
			{
				await _clientsClient.UnregisterFromSipAsync("self");
				CompletionHandling(OperationId, "UnregisterFromSipAsync", new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				UpdateLoggerNoErrors("", false);
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex, OperationId, new Dictionary<string, string>() { { "TokenId", token.Id.ToString() } });
				throw;
			}
		}
		/// <summary>
		/// The log entry is sent for the token's own client. Failures skip telemetry but still
		/// raise the 401 and 403 events.
		/// </summary>
		public async Task CreateLogEntryAsync(CreateLogEntryRequest request, Token token, HttpClient httpClient = null)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			try
			{
				await _clientsClient.CreateLogEntryAsync("self", request);
				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}
		/// <summary>
		/// Same flow as CreateLogEntryAsync, for event telemetry.
		/// </summary>
		public async Task CreateEventTelemetryAsync(CreateEventTelemetryRequest request, Token token, HttpClient httpClient = null)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			try
			{
				await _clientsClient.CreateEventTelemetryAsync("self", request);
				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}
		/// <summary>
		/// Uses the sub-client's POST variant. The request is logged after the server accepts it.
		/// </summary>
		public async Task ReportStatusAsync(ReportStatusRequest request, Token token, HttpClient httpClient = null)
		{
			AddAuthInfo(token);
			_clientsClient = ClientFactory.Create(_clientsClient, apiBaseUrl, _httpClient);
			try
			{
				await _clientsClient.ReportStatusPOSTAsync("self", request);
				UpdateLoggerNoErrors("", true, new { request });
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}
		/// <summary>
		/// Authenticates with the application key instead of a user token, so no Token is needed.
		/// The base URL stays as the last AddAuthInfo or the constructor left it.
		/// </summary>
		public async Task<string> DocumentationAsync(string what, string language)
		{
			AddApplicationAuthInfo();
			_serverClient = ClientFactory.Create(_serverClient, apiBaseUrl, _httpClient);
			try
			{
				var result = await _serverClient.DocumentationAsync(what, language);
				UpdateLoggerNoErrors("", false);
				return result;
			}
			catch (Exception ex)
			{
				ExceptionCheck(ex);
				throw;
			}
		}


		// Manage errors
		void ExceptionCheck(Exception e, string operationId = null, Dictionary<string, string> properties = null)
		{
			// Telemetry goes out only when an operation id is supplied. Callers that pass only the
			// exception skip it.
			if (!String.IsNullOrEmpty(operationId))
				CompletionErrorHandling(operationId, e, properties);
			// Only an ApiException is inspected for its status. Other exception types raise no
			// event and write no log line.
			if (e is ApiException)
			{
				var ex = e as ApiException;
				switch (ex.StatusCode)
				{
					case 401:
						OnInvalidToken();
						break;
					case 403:
						OnNoAccess();
						break;
				}
				// Frame 1 is the caller of this helper. For async callers that frame's method is
				// MoveNext, so the declaring type's full name is used instead. The line has the
				// form "<caller> -> <status> HTTP Response: <body>".
				if (_logger != null && _logger.IsLogAllowed())
				{
					var st = new StackTrace();
					var sf = st?.GetFrame(1);
					var method = sf?.GetMethod()?.Name;
					if (method.Equals("MoveNext", StringComparison.OrdinalIgnoreCase))
						method = st?.GetFrame(1).GetMethod()?.DeclaringType.FullName ?? "n/a";
					_logger?.AddMessage(method + " -> " + ex.StatusCode + " HTTP Response: " + ex.Response, DebugOptions.Api);
				}
			}
		}

		/// <summary>
		/// Success counterpart of ExceptionCheck. It writes "&lt;caller&gt; -&gt; 200 OK " followed
		/// by either obj serialized to JSON, with reference loops ignored, or somethingToShow. The
		/// status text is fixed here and is not read from any response.
		/// </summary>
		private void UpdateLoggerNoErrors(string somethingToShow = "", bool hasToSerialize = false, Object obj = null)
		{
			if (_logger != null && _logger.IsLogAllowed())
			{
				var st = new StackTrace();
				var sf = st?.GetFrame(1);
				var method = sf?.GetMethod()?.Name;
				if (method.Equals("MoveNext", StringComparison.OrdinalIgnoreCase))
					method = st?.GetFrame(1).GetMethod()?.DeclaringType.FullName ?? "n/a";
				_logger?.AddMessage(method + " -> " + "200 OK " + (hasToSerialize ? JsonConvert.SerializeObject(obj, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }) : somethingToShow), DebugOptions.Api);
			}
		}

		/// <summary>
		/// Every token-based call starts here. It takes a new operation id, moves the host and base
		/// URL to the token's host, and sets Authorization to scheme "Token" with base64 of Id, a
		/// colon and Secret. It then refreshes X-OperationId. It must run before
		/// ClientFactory.Create so the factory gets the new base URL.
		/// </summary>
		private string AddAuthInfo(Token token)
		{
			NewOperationId();
			_hostname = token.Hostname;
			apiBaseUrl = "https://" + token.Hostname + "/api";
			var authToken = new AuthenticationHeaderValue("Token", Convert.ToBase64String(Encoding.UTF8.GetBytes(token.Id + ":" + token.Secret)));
			_httpClient.DefaultRequestHeaders.Authorization = authToken;
			AddOperationId(OperationId);
			return OperationId;
		}
		/// <summary>
		/// Removing before adding keeps a single value. Add alone would append a second value to an
		/// existing header.
		/// </summary>
		private void AddVerificationCodeInfo(string code = null)
		{
			_httpClient.DefaultRequestHeaders.Remove("X-VerificationCode");
			_httpClient.DefaultRequestHeaders.Add("X-VerificationCode", code);
		}
		/// <summary>
		/// Uses the same remove-then-add order as the verification code, so exactly one operation
		/// id is sent.
		/// </summary>
		private void AddOperationId(string operationId = null)
		{
			_httpClient.DefaultRequestHeaders.Remove("X-OperationId");
			_httpClient.DefaultRequestHeaders.Add("X-OperationId", operationId);
		}

		/// <summary>
		/// Works like AddAuthInfo but authenticates the app itself, using scheme "application" with
		/// the base64 of the static key. The hostname and base URL are left unchanged.
		/// </summary>
		private string AddApplicationAuthInfo()
		{
			NewOperationId();
			var authToken = new AuthenticationHeaderValue("application", Convert.ToBase64String(Encoding.UTF8.GetBytes(_applicationKey)));
			_httpClient.DefaultRequestHeaders.Authorization = authToken;
			AddOperationId(OperationId);
			return OperationId;
		}

		/// <summary>
		/// Finds the field named "group", ignoring case, and uses the value of the first entry in
		/// its choices as group_id. When no such field exists, group_id stays empty. product_id is
		/// a fixed value.
		/// </summary>
		public static Dictionary<string, string> GetValuesFromFreshdeskFields(List<FreshdeskField> allFields)
		{
			string _group_id = string.Empty;
			string _product_id = "79000000095";

			FreshdeskField field = allFields.Where(f => f.Name.Equals("group", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
			if (field != null)
			{
				// Choices is a JSON token read as a string-to-string map. "First" follows the
				// dictionary's enumeration order.
				Dictionary<string, string> groups = field.Choices.ToObject<Dictionary<string, string>>();
				if (groups != null)
					_group_id = groups.FirstOrDefault().Value.ToString();
			}

			return new Dictionary<string, string>()
			{
				{ "group_id", _group_id },
				{ "product_id" , _product_id}
			};
		}
		/// <summary>
		/// Posts a multipart ticket to the helpdesk and returns the raw response body with its
		/// status code. dict must contain "group_id", or the indexer throws KeyNotFoundException.
		/// customFields only shapes the attachment's file name and is never sent as form data.
		/// </summary>
		public static async Task<Tuple<string, HttpStatusCode>> CreateVeltelioFreshdeskTicketWithAttachmentAndCustomFields(string message, string subject, string email, string[] log, Dictionary<string, string> dict, Dictionary<string, string> customFields = null)
		{
			var content = new MultipartFormDataContent();
			if (log != null)
			{
				// Lines are joined with ";\n" and encoded as ASCII, so any non-ASCII character
				// becomes "?".
				var text = String.Join(";\n", log);
				var bytes = Encoding.ASCII.GetBytes(text);
				var inputStream = new MemoryStream(bytes);
				string fileName = "Log.txt";
				// All three keys must be present before the file is renamed, though cf_UserId is
				// not part of the name. Spaces are replaced after joining, so username "a b" and
				// creation time "t 1" give "a_b_t_1.txt".
				if (customFields != null && customFields.ContainsKey("cf_UserId") && customFields.ContainsKey("cf_Username") && customFields.ContainsKey("cf_CreationTime"))
				{
					fileName = customFields["cf_Username"] + "_" + customFields["cf_CreationTime"] + ".txt";
					fileName = fileName.Replace(" ", "_");
				}
				content.Add(new StreamContent(inputStream), "ticket[attachments][]", fileName);
			}

			var us = dict["group_id"];
			content.Add(new StringContent(us), "ticket[group_id]");
			content.Add(new StringContent("1"), "ticket[priority]"); // low priority
			content.Add(new StringContent("2"), "ticket[status]");
			// A null or empty subject, message or email is left out of the form instead of being
			// sent empty.
			if (!String.IsNullOrEmpty(subject))
				content.Add(new StringContent(subject), "ticket[subject]");
			if (!String.IsNullOrEmpty(message))
				content.Add(new StringContent(message), "ticket[description]");
			if (!String.IsNullOrEmpty(email))
				content.Add(new StringContent(email), "ticket[email]");

			var client = new HttpClient();
			using (var request_ = new HttpRequestMessage())
			{
				var authToken = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("YOUR_FRESHDESK_API_KEY:X")));
				client.DefaultRequestHeaders.Authorization = authToken;
				request_.Content = content;
				request_.Method = new HttpMethod("POST");
				request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));
				request_.RequestUri = new Uri("https://helpdesk.example/api/v2/tickets", System.UriKind.RelativeOrAbsolute);
				// Error status codes do not throw here, so callers must check the returned status.
				var response_ = await client.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
				try
				{
					var freshDeskResponse = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
					return new Tuple<string, HttpStatusCode>(freshDeskResponse, response_.StatusCode);
				}
				finally
				{
					if (response_ != null)
						response_.Dispose();
				}
			}

		}
		/// <summary>
		/// Fetches the ticket field definitions as raw text together with the status code. As in
		/// the ticket helper, it uses its own client and does not throw on error statuses.
		/// </summary>
		public static async Task<Tuple<string, HttpStatusCode>> FetchVeltelioFreshdeskTicketFields()
		{
			var client = new HttpClient();
			using (var request_ = new HttpRequestMessage())
			{
				var authToken = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("YOUR_FRESHDESK_API_KEY:X")));
				client.DefaultRequestHeaders.Authorization = authToken;
				request_.Method = new HttpMethod("GET");
				request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));
				request_.RequestUri = new Uri("https://helpdesk.example/api/v2/ticket_fields", System.UriKind.RelativeOrAbsolute);
				var response_ = await client.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
				try
				{
					var freshDeskResponse = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
					return new Tuple<string, HttpStatusCode>(freshDeskResponse, response_.StatusCode);
				}
				finally
				{
					if (response_ != null)
						response_.Dispose();
				}
			}
		}
	}
}
