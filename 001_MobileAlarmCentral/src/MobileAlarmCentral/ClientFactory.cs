using Veltelio.UnityWebService.Client.Utils;
using Veltelio.UnityWebService.VeltelioPocketClient;

namespace MobileAlarmCentral
{
    /// <summary>
    /// Handles the initial creation of the Veltelio Pocket Web Service clients and returns a suitable client for the requried controller methods.
    /// </summary>
    public static class ClientFactory
    {
        /// <summary>
        /// Create(or update) is responsible for maintanance and creation of client invariants.
        /// </summary>
        /// <param name="client">The existing client, could be null.</param>
        /// <param name="baseUrl">The base Pocket Web Service address.</param>
        /// <param name="httpClient">The http client to use for web requests.</param>
        /// <returns>Either an updated client, or a newly created client if the original client was null.</returns>
        public static UsersClient Create(UsersClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // A client is rebuilt whenever its base address differs from the one given, so callers
            // must store the returned instance rather than keep the old one.
            if (client == null || client.BaseUrl != baseUrl)
            {
                // The new client takes the given http client; when the base address matches, the
                // existing client is kept even if a different http client is passed.
                client = new UsersClient(baseUrl, httpClient);
            }

            // Returns the same instance when nothing changed, so reference equality with the
            // argument tells whether a rebuild happened.
            return client;
        }

        /// <summary>
        /// Create(or update) is responsible for maintanance and creation of client invariants.
        /// </summary>
        /// <param name="client">The existing client, could be null.</param>
        /// <param name="baseUrl">The base Pocket Web Service address.</param>
        /// <param name="httpClient">The http client to use for web requests.</param>
        /// <returns>Either an updated client, or a newly created client if the original client was null.</returns>
        public static DevicesClient Create(DevicesClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Same rule as for users: rebuilt when missing or when the base address differs,
            // otherwise returned unchanged.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new DevicesClient(baseUrl, httpClient);
            }

            return client;
        }

        /// <summary>
        /// Create(or update) is responsible for maintanance and creation of client invariants.
        /// </summary>
        /// <param name="client">The existing client, could be null.</param>
        /// <param name="baseUrl">The base Pocket Web Service address.</param>
        /// <param name="httpClient">The http client to use for web requests.</param>
        /// <returns>Either an updated client, or a newly created client if the original client was null.</returns>
        public static ClientsClient Create(ClientsClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Same rule: rebuilt when missing or when the base address differs, comparing strings
            // exactly, so a trailing slash or case difference forces a rebuild.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ClientsClient(baseUrl, httpClient);
            }

            return client;
        }

        /// <summary>
        /// Create(or update) is responsible for maintanance and creation of client invariants.
        /// </summary>
        /// <param name="client">The existing client, could be null.</param>
        /// <param name="baseUrl">The base Pocket Web Service address.</param>
        /// <param name="httpClient">The http client to use for web requests.</param>
        /// <returns>Either an updated client, or a newly created client if the original client was null.</returns>
        public static ServerClient Create(ServerClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Same rule: rebuilt when missing or when the base address differs, otherwise returned
            // unchanged.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ServerClient(baseUrl, httpClient);
            }

            return client;
        }

        /// <summary>
        /// Create(or update) is responsible for maintanance and creation of client invariants.
        /// </summary>
        /// <param name="client">The existing client, could be null.</param>
        /// <param name="baseUrl">The base Pocket Web Service address.</param>
        /// <param name="httpClient">The http client to use for web requests.</param>
        /// <returns>Either an updated client, or a newly created client if the original client was null.</returns>
        public static ZonesClient Create(ZonesClient client, string baseUrl, IVeltelioHttpClient httpClient)
        {
            // Same rule: rebuilt when missing or when the base address differs, otherwise returned
            // unchanged.
            if (client == null || client.BaseUrl != baseUrl)
            {
                client = new ZonesClient(baseUrl, httpClient);
            }

            return client;
        }
    }
}
