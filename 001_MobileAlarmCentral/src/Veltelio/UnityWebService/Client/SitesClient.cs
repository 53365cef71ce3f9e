#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for a site: details, devices and zones, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class SitesClient : VeltelioClientBase
    {
        public SitesClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// GET v1/sites/{siteId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetSiteDetailsResponse> GetDetailsAsync(string siteId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            return await SendAsync<GetSiteDetailsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/sites/{siteId}/devices?equipmentFilter=&amp;filterIsEquipped=&amp;include=&amp;pageNumber=&amp;pageSize=&amp;search=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetDevicesResponse> GetDevicesAsync(string siteId, string equipmentFilter, bool? filterIsEquipped, string include, int? pageNumber, int? pageSize, string search, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}/devices");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            AppendQueryParameter(urlBuilder_, "equipmentFilter", equipmentFilter);
            AppendQueryParameter(urlBuilder_, "filterIsEquipped", filterIsEquipped);
            AppendQueryParameter(urlBuilder_, "include", include);
            AppendQueryParameter(urlBuilder_, "pageNumber", pageNumber);
            AppendQueryParameter(urlBuilder_, "pageSize", pageSize);
            AppendQueryParameter(urlBuilder_, "search", search);
            return await SendAsync<GetDevicesResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/sites/{siteId}/zones?zoneFilter=&amp;zoneTypes=&amp;include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetSiteZonesResponse> GetZonesAsync(string siteId, string zoneFilter, System.Collections.Generic.IEnumerable<Veltelio.ZoneType> zoneTypes, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/sites/{siteId}/zones");
            ReplacePathParameter(urlBuilder_, "siteId", siteId);
            AppendQueryParameter(urlBuilder_, "zoneFilter", zoneFilter);
            AppendQueryParameters(urlBuilder_, "zoneTypes", zoneTypes);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetSiteZonesResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
