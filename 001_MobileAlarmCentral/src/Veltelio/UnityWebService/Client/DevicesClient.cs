#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// REST calls for devices: who wears them, details, indoor position and pictures, under BaseUrl ("https://host/api").
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class DevicesClient : VeltelioClientBase
    {
        public DevicesClient(string serverName, IVeltelioHttpClient client)
            : base(serverName, client)
        {
        }

        /// <summary>
        /// PUT v1/devices/{deviceId}/users/{userId}?allowReassign=
        /// </summary>
        public virtual async System.Threading.Tasks.Task AddDeviceToUserAsync(string deviceId, string userId, bool? allowReassign, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}/users/{userId}");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            ReplacePathParameter(urlBuilder_, "userId", userId);
            AppendQueryParameter(urlBuilder_, "allowReassign", allowReassign);
            await SendAsync("PUT", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE v1/devices/{deviceId}/users/{userId}
        /// </summary>
        public virtual async System.Threading.Tasks.Task RemoveDeviceFromUserAsync(string deviceId, string userId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}/users/{userId}");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            ReplacePathParameter(urlBuilder_, "userId", userId);
            await SendAsync("DELETE", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}?include=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetDeviceDetailsResponse> GetDeviceDetailsAsync(string deviceId, string include, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            AppendQueryParameter(urlBuilder_, "include", include);
            return await SendAsync<GetDeviceDetailsResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/indoorposition
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetDeviceIndoorPositionResponse> GetDeviceIndoorPositionAsync(string deviceId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}/indoorposition");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            return await SendAsync<GetDeviceIndoorPositionResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures
        /// </summary>
        public virtual System.Threading.Tasks.Task<FileResponse> GetPicturesAsync(string deviceId)
        {
            return GetPicturesAsync(deviceId, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures
        /// </summary>
        public virtual async System.Threading.Tasks.Task<FileResponse> GetPicturesAsync(string deviceId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}/pictures");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            return await SendForFileAsync("GET", FinishUrl(urlBuilder_), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures/list?from=&amp;to=
        /// </summary>
        public virtual System.Threading.Tasks.Task<GetFileListResponse> GetPictureListAsync(string deviceId, System.DateTime? from, System.DateTime? to)
        {
            return GetPictureListAsync(deviceId, from, to, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures/list?from=&amp;to=
        /// </summary>
        public virtual async System.Threading.Tasks.Task<GetFileListResponse> GetPictureListAsync(string deviceId, System.DateTime? from, System.DateTime? to, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}/pictures/list");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            AppendQueryParameter(urlBuilder_, "from", from);
            AppendQueryParameter(urlBuilder_, "to", to);
            return await SendAsync<GetFileListResponse>("GET", FinishUrl(urlBuilder_), false, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures/{fileName}
        /// </summary>
        public virtual System.Threading.Tasks.Task<FileResponse> GetPictureAsync(string deviceId, string fileName)
        {
            return GetPictureAsync(deviceId, fileName, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures/{fileName}
        /// </summary>
        public virtual async System.Threading.Tasks.Task<FileResponse> GetPictureAsync(string deviceId, string fileName, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}/pictures/{fileName}");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            ReplacePathParameter(urlBuilder_, "fileName", fileName);
            return await SendForFileAsync("GET", FinishUrl(urlBuilder_), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures/{fileName}/thumbnail
        /// </summary>
        public virtual System.Threading.Tasks.Task<FileResponse> GetPictureThumbnailAsync(string deviceId, string fileName)
        {
            return GetPictureThumbnailAsync(deviceId, fileName, System.Threading.CancellationToken.None);
        }

        /// <summary>
        /// GET v1/devices/{deviceId}/pictures/{fileName}/thumbnail
        /// </summary>
        public virtual async System.Threading.Tasks.Task<FileResponse> GetPictureThumbnailAsync(string deviceId, string fileName, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = CreateUrlBuilder("/v1/devices/{deviceId}/pictures/{fileName}/thumbnail");
            ReplacePathParameter(urlBuilder_, "deviceId", deviceId);
            ReplacePathParameter(urlBuilder_, "fileName", fileName);
            return await SendForFileAsync("GET", FinishUrl(urlBuilder_), cancellationToken).ConfigureAwait(false);
        }
    }

}

#pragma warning restore
