/*
 * Fetches the signed-in user's profile from the remote users API and maps it into the app's
 * SAUserDetailsDto. Each call first authenticates the shared HTTP client with the given token and
 * points the users client at the token's host, then requests "self" with residences, address,
 * profile image and relatives expanded. Failures are reported through the base class's
 * ExceptionCheck and then rethrown.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using Veltelio.UnityWebService.Client.Utils;
using Veltelio.UnityWebService.VeltelioPocketClient;
using System.Transactions;
using MobileAlarmCentral.Services;
using Xamarin.Forms.Internals;

namespace MobileAlarmCentral
{
    public class UserClientService: BaseClientService, IUserClientService
    {
        private UsersClient _usersClient;

        public UserClientService(IVeltelioHttpClient veltelioHttpClient) :
            base(veltelioHttpClient)
        {
            // The server name is left empty because GetUserDetailsAsync sets BaseUrl from the
            // token host before each request.
            _usersClient = new UsersClient(serverName: "",client: VeltelioHttpClient);
        }

        public async Task<SAUserDetailsDto> GetUserDetailsAsync(
                            SAToken token,   CancellationToken cancellationToken)
        {
            // Authentication is applied to the shared client on every call, so the token must be
            // non-null; a null token throws before any request is made.
            VeltelioHttpClient.AddAuthentication(authentication: new TokenAuthentication(
                                                tokenId: token.Id,
                                                tokenSecret: token.Secret));
            _usersClient.BaseUrl = FormBaseUrl(address: token.HostName);
            try
            {
                var detailsResponse = await _usersClient.GetUserDetailsAsync(userId: "self", expand:"residences,address,profileimage,relatives", cancellationToken: cancellationToken);
                UpdateLoggerNoErrors();
                return this.MapToUserDetailsDto(requestDto: detailsResponse);
            }
            catch (Exception e)
            {
                // The token id is attached as a property for diagnostics; the bare throw keeps the
                // original exception and stack trace for the caller.
                ExceptionCheck(e: e, operationId: this.OperationId, 
                        propertise: new Dictionary<string, string>
                        {
                            {"TokenId", token.Id.ToString()},
                        });
                throw;
            }
        }

        /// <summary>
        /// Copies the scalar fields directly and always creates the Residences and Relatives lists,
        /// so they are empty rather than null when the response has none.
        /// </summary>
        private SAUserDetailsDto MapToUserDetailsDto(GetUserDetailsResponse requestDto)
        {
            SAUserDetailsDto dto = new SAUserDetailsDto

            {
                UserId = requestDto.UserId,
                Name = requestDto.Name,
                EmailAddress = requestDto.EmailAddress,
                PhoneNumber = requestDto.PhoneNumber,
                Residences = new List<SAUserResidencyDto>(),
                Relatives = new List<SAUserRelativeDto>(),
                ProfileImageSmall = requestDto.ProfileImageSmall
            };

            // Each residence keeps only its name, site and zone.
            if (requestDto.Residences != null && requestDto.Residences.Count > 0)
            {
                requestDto.Residences.ForEach(r =>
                {
                    dto.Residences.Add(new SAUserResidencyDto()
                    {
                        Name = r.Name,
                        SiteId = r.SiteId,
                        ZoneId = r.ZoneId,
                    });
                });

            }
            if (requestDto.Relatives != null && requestDto.Relatives.Count > 0)
            {
                requestDto.Relatives.ForEach(r =>
                {
                    dto.Relatives.Add(new SAUserRelativeDto(){
                        Name = r.Name,
                        Email = r.Email,
                        Phone = r.Phone,
                        Relation = r.Relation,
                        UserId = r.UserId,
                        SiteId = r.SiteId,
                    });
                });

            }

            return dto;
        }

    }
}
