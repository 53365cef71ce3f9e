using Veltelio.UnityWebService.Client;

namespace Veltelio
{
    /// <summary>
    /// Cache to avoid extra initializations of client.
    /// Initialization of client is done in order to have a dynamic API URL.
    /// </summary>
    public static class ClientFactory
    {
        /// <summary>
        /// Gets a previous instance of users client if it's the same URL, otherwise re-creates it.
        /// </summary>
        /// <param name="client">The old instance client.</param>
        /// <param name="baseUrl">The dynamic base URL</param>
        /// <param name="httpClient">The http client configured with all the default values</param>
        public static UsersClient Create(UsersClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // The client is rebuilt only when the URL differs by ordinal string compare, so the
            // same URL with different case or a trailing slash still forces a new instance. A
            // changed httpClient alone does not cause a rebuild.
            if (client == null || client.BaseUrl != baseUrl)
            {
                // The old instance is not disposed; callers must keep the returned value, since
                // the parameter is passed by value.
                client = new UsersClient(baseUrl, httpClient);
            }
            return client;
        }

        /// <summary>
        /// Gets a previous instance of project client if it's the same URL, otherwise re-creates it.
        /// </summary>
        /// <param name="client">The old instance client.</param>
        /// <param name="baseUrl">The dynamic base URL</param>
        /// <param name="httpClient">The http client configured with all the default values</param>
        public static ProjectsClient Create(ProjectsClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Same rule as for users: reuse on an identical URL, otherwise build anew with the
            // given HTTP client.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ProjectsClient(baseUrl, httpClient);
            }
            return client;
        }

        /// <summary>
        /// Gets a previous instance of devices client if it's the same URL, otherwise re-creates it.
        /// </summary>
        /// <param name="client">The old instance client.</param>
        /// <param name="baseUrl">The dynamic base URL</param>
        /// <param name="httpClient">The http client configured with all the default values</param>
        public static DevicesClient Create(DevicesClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Reuse requires an exact BaseUrl match; a null client always yields a fresh one.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new DevicesClient(baseUrl, httpClient);
            }
            return client;
        }

        /// <summary>
        /// Gets a previous instance of clients client if it's the same URL, otherwise re-creates it.
        /// </summary>
        /// <param name="client">The old instance client.</param>
        /// <param name="baseUrl">The dynamic base URL</param>
        /// <param name="httpClient">The http client configured with all the default values</param>
        public static ClientsClient Create(ClientsClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Reuse depends only on BaseUrl, never on which HTTP client the cached instance was
            // built with.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ClientsClient(baseUrl, httpClient);
            }
            return client;
        }

        /// <summary>
        /// Gets a previous instance of controllers client if it's the same URL, otherwise re-creates it.
        /// </summary>
        /// <param name="client">The old instance client.</param>
        /// <param name="baseUrl">The dynamic base URL</param>
        /// <param name="httpClient">The http client configured with all the default values</param>
        public static ControllersClient Create(ControllersClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // A mismatched URL replaces the instance, and the caller must store the return value.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ControllersClient(baseUrl, httpClient);
            }
            return client;
        }

        /// <summary>
        /// Gets a previous instance of server client if it's the same URL, otherwise re-creates it.
        /// </summary>
        /// <param name="client">The old instance client.</param>
        /// <param name="baseUrl">The dynamic base URL</param>
        /// <param name="httpClient">The http client configured with all the default values</param>
        public static ServerClient Create(ServerClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // An identical URL keeps the previous server client; anything else creates a new one.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ServerClient(baseUrl, httpClient);
            }
            return client;
        }

        /// <summary>
        /// Gets a previous instance of zones client if it's the same URL, otherwise re-creates it.
        /// </summary>
        /// <param name="client">The old instance client.</param>
        /// <param name="baseUrl">The dynamic base URL</param>
        /// <param name="httpClient">The http client configured with all the default values</param>
        public static ZonesClient Create(ZonesClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Same caching rule: exact URL match reuses, otherwise a new ZonesClient is built.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ZonesClient(baseUrl, httpClient);
            }
            return client;
        }
    }
}
