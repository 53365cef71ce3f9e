using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MobileAlarmCentral.Services;
using Veltelio.UnityWebService.Client.Utils;
using Veltelio.UnityWebService.VeltelioPocketClient;
using Xamarin.Forms.Internals;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Wraps the events endpoints; only GetActiveEventsAsync sets authentication and base URL
    /// itself, the other calls reuse whatever the last authenticated call left on the shared
    /// client.
    /// </summary>
    public class EventClientService : BaseClientService, IEventClientService
    {
        private EventsClient _eventsClient;

        /// <param name="veltelioHttpClient">The http connection we should pass to the client.</param>
        public EventClientService(IVeltelioHttpClient veltelioHttpClient) : base(veltelioHttpClient)
        {
            // Base URL starts empty and is set per call from the token's host name.
            _eventsClient = new EventsClient("", VeltelioHttpClient);
        }

        /// <summary>
        /// Retrieves List of Events from TrafficServer.
        /// </summary>
        /// <param name="token">Current access token.</param>
        /// <param name="cancellationToken">The cancellation token to cancel operation.</param>
        /// <returns>Task with List of SAAlarmDetailsDto objects.</returns>
        public async Task<List<SAAlarmDetailsDto>> GetActiveEventsAsync(SAToken token, CancellationToken cancellationToken)
        {
            // Authentication is set on the shared HTTP client before each call, so the token's
            // secret must be present.
            VeltelioHttpClient.AddAuthentication(new AccessTokenAuthentication(OpenIdAuthenticationManager.MapToAccessToken(token.Id.ToString(), token.Secret!)));
            _eventsClient.BaseUrl = FormBaseUrl(token.HostName);

            try
            {
                // Both alarms and alerts are requested in one call and merged below.
                var response = await _eventsClient.GetActiveEventsAsync("alarms,alerts", cancellationToken);
                UpdateLoggerNoErrors();
                return MapToAlarmDetailsDto(response);
            }
            catch (Exception e)
            {
                // Errors are logged against the current operation and then rethrown to the caller.
                ExceptionCheck(e, OperationId);
                throw;
            }
        }

        /// <summary>
        /// Maps from GetActiveAlarmsResponse to list of SAAlarmDetailsDto.
        /// </summary>
        /// <param name="requestDto">Response with active alarms and alerts.</param>
        /// <returns>List of SAAlarmDetailsDto objects.</returns>
        private List<SAAlarmDetailsDto> MapToAlarmDetailsDto(GetActiveAlarmsResponse requestDto)
        {
            // Capacity uses the alarm count, or the alert count only when alarms is null; it is a
            // size hint, not a limit.
            var listDto = new List<SAAlarmDetailsDto>(requestDto.Alarms?.Count ?? requestDto.Alerts?.Count ?? 0);

            // Alarms are added before alerts, so callers see them first; a null list adds nothing.
            requestDto.Alarms?.ForEach(a => listDto.Add(new SAAlarmDetailsDto { Id = a.Id, DisplayName = a.DisplayName }));

            requestDto.Alerts?.ForEach(a => listDto.Add(new SAAlarmDetailsDto { Id = a.Id, DisplayName = a.DisplayName }));

            return listDto;
        }

        /// <summary>
        /// Endpoint for client made modifications to alarms.
        /// </summary>
        /// <param name="eventId">What alarm to update.</param>
        /// <param name="request">Alarm update message that contains details of what should be updated.</param>
        /// <returns>Task.</returns>
        public virtual async Task UpdateAlarmAcceptedAsync(Guid eventId, UpdateAlarmAcceptedRequest request)
        {
            await _eventsClient.UpdateAlarmAcceptedAsync(eventId, request);
        }

        /// <summary>
        /// Downloads an attachment of an event.
        /// </summary>
        /// <param name="eventId">What event the attachment belongs to.</param>
        /// <param name="attachmentId">What attachment to download.</param>
        /// <returns>Async task with picture data.</returns>
        public async Task<FileResponse> GetEventAttachmentsAsync(Guid eventId, long attachmentId)
        {
            return await _eventsClient.GetEventAttachmentsAsync(eventId, attachmentId);
        }

        /// <summary>
        /// Request from client to make a call back to residence when no active communication rig/unit exists.
        /// </summary>
        /// <param name="eventId">What event to initiate call back on.</param>
        /// <param name="phoneNumber">Phone number to callback.</param>
        /// <returns>Task.</returns>
        public virtual async Task CreateEventPhoneCallbackAsync(Guid eventId, string phoneNumber)
        {
            // Not cancellable: the call always runs with CancellationToken.None.
            await _eventsClient.CreateEventPhoneCallbackAsync(eventId, phoneNumber, CancellationToken.None);
        }

        /// <summary>
        /// Get event details and residents affected. Including pictures from client.
        /// </summary>
        /// <param name="eventId">The unique id value for alarm or alert.</param>
        /// <param name="include">Accepted values: alarm or alert, pictures or payload.</param>
        /// <param name="cancellationToken">The cancellation token to cancel operation.</param>
        /// <returns>Return types according to parameters.</returns>
        public virtual async Task<GetEventDetailsResponse> GetEventDetailsAsync(Guid eventId, string include, CancellationToken cancellationToken)
        {
            return await _eventsClient.GetEventDetailsAsync(eventId, include, cancellationToken);
        }

        /// <summary>
        /// Event modification.
        /// </summary>
        /// <param name="eventId">The GUID for the event to update.</param>
        /// <param name="request">What should be updated.</param>
        /// <returns>Task.</returns>
        public virtual async Task UpdateEventAsync(Guid eventId, UpdateEventRequest request)
        {
            await _eventsClient.UpdateEventAsync(eventId, request);
        }
    }
}
