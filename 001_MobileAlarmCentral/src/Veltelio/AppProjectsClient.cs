/*
 * Loads a project's details from the web service and copies them onto a Project object.
 * GetProjectDetailsAsync makes three calls in sequence (details, functions, devices), initializes
 * zones, functions, devices and tiles on the project, and keeps each response's JSON on it. The
 * details response is returned to the caller. A missing zone list or function list is treated as
 * no access to the project.
 */
using System;
using System.Threading.Tasks;
using ProjectsClient = Veltelio.UnityWebService.Client.ProjectsClient;

namespace Veltelio
{
    public class AppProjectsClient : AppBaseClient
    {
        private ProjectsClient _client;
        /// <summary>
        /// Created on first use and reused after that, so every call shares the base class's HTTP
        /// client and API URL.
        /// </summary>
        private ProjectsClient Client => _client ?? (_client = new ProjectsClient(_apiBaseUrl, _httpClient));

        private IWebClientCallback _webClient;

        public AppProjectsClient(UnityWebService.Client.IVeltelioHttpClient httpClient, string apiBaseUrl, IWebClientCallback webClient)
            : base(httpClient, apiBaseUrl)
        {
            _webClient = webClient;
        }

        public async Task<UnityWebService.Client.GetProjectEventParametersResponse> GetProjectEventParametersAsync(Guid projectId, Guid zoneId, System.Threading.CancellationToken cancellationToken)
        {
            // Only active event parameters are requested. ConfigureAwait(false) lets the
            // continuation run off the caller's context.
            return await Client.GetProjectEventParametersAsync(projectId, zoneId, isActive: true, cancellationToken).ConfigureAwait(false);
        }
        public async Task<UnityWebService.Client.GetProjectDetailsResponse> GetProjectDetailsAsync(Token token, Project project)
        {
            // The comma-separated string names the sections requested along with the details,
            // including the zones, custom tiles, controllers and preferences read below.
            var projectResponse = await Client.GetProjectDetailsAsync(project.Id, "address,zones,CustomTiles,controllers-all,preferences");

            // A null zone list is taken to mean the user may not control this project, and the
            // method stops before changing the project.
            if (projectResponse.Zones == null)
            {
                throw new NoAccessToProjectException("Sorry, you don't have access to control this project");
            }

            // The reserved favorite zone is appended before InitializeZones and ToJson, so it is
            // initialized and serialized along with the real zones.
            UnityWebService.Client.ProjectZone reservedZone = WebClient.AddReservedZones("favorite", projectResponse.ZoneId);
            reservedZone.DisplayImage = "favorite.png";
            projectResponse.Zones.Add(reservedZone);

            project.YrWeatherUrl = projectResponse.YrWeatherUrl;
            project.ProjectControllers = projectResponse.Controllers;

            Project.InitializeZones(project, projectResponse.Zones);
            project.ZonesSerialization = projectResponse.ToJson();

            project.RebuildAdvice = projectResponse.RebuildAdvice;
            project.Preferences = projectResponse.Preferences;
            project.Position = projectResponse.Position;
            project.Address = projectResponse.Address;

            // Functions are fetched only after the details are applied. If this list is null the
            // same exception is thrown, but the project fields set above stay changed.
            UnityWebService.Client.GetProjectFunctionsResponse projectFunctionsReponse = await Client.GetProjectFunctionsAsync(project.Id);

            if (projectFunctionsReponse.Functions == null)
            {
                throw new NoAccessToProjectException("Sorry, you don't have access to control this project");
            }

            Project.InitializeFunctions(project, projectFunctionsReponse.Functions);
            project.FunctionsSerialization = projectFunctionsReponse.ToJson();

            var getDevicesResponse = await Client.GetDevicesAsync(project.Id, "camerastreams");
            Project.InitializeDevices(project, getDevicesResponse.Devices, token);
            project.DevicesSerialization = getDevicesResponse.ToJson();

            // Custom tiles come from the first response but are initialized last, after zones,
            // functions and devices.
            Project.InitializeTiles(project, projectResponse.CustomTiles);

            return projectResponse;
        }
    }
}
