#pragma warning disable // Disable all warnings

namespace Veltelio.UnityWebService.Client
{
    using System = global::System;

    /// <summary>
    /// What every generated client shares: the base URL ("https://host/api"), the JSON settings,
    /// query values, and sending one request through the shared IVeltelioHttpClient, so its
    /// default headers go with it. A status outside 2xx throws ApiException with the status code
    /// and the body; 204 gives the default value.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    public abstract partial class VeltelioClientBase
    {
        private string _baseUrl = "";
        private IVeltelioHttpClient _httpClient;
        private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

        protected VeltelioClientBase(string serverName, IVeltelioHttpClient client)
        {
            BaseUrl = serverName;
            _httpClient = client;
            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(() => new Newtonsoft.Json.JsonSerializerSettings());
        }

        public string BaseUrl
        {
            get { return _baseUrl; }
            set { _baseUrl = value; }
        }

        protected Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }

        /// <summary>
        /// The base URL without a trailing slash, then the path, then "?" for the query.
        /// </summary>
        protected System.Text.StringBuilder CreateUrlBuilder(string path)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append(BaseUrl != null ? BaseUrl.TrimEnd('/') : "").Append(path).Append("?");
            return urlBuilder_;
        }

        protected void ReplacePathParameter(System.Text.StringBuilder urlBuilder_, string name, object value)
        {
            if (value == null)
                throw new System.ArgumentNullException(name);
            urlBuilder_.Replace("{" + name + "}", System.Uri.EscapeDataString(ConvertToString(value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// A null value is left out of the query.
        /// </summary>
        protected void AppendQueryParameter(System.Text.StringBuilder urlBuilder_, string name, object value)
        {
            if (value != null)
                urlBuilder_.Append(System.Uri.EscapeDataString(name) + "=").Append(System.Uri.EscapeDataString(ConvertToString(value, System.Globalization.CultureInfo.InvariantCulture))).Append("&");
        }

        /// <summary>
        /// One name=value pair per item, as in "zoneTypes=Residence&amp;zoneTypes=Building".
        /// </summary>
        protected void AppendQueryParameters<T>(System.Text.StringBuilder urlBuilder_, string name, System.Collections.Generic.IEnumerable<T> values)
        {
            if (values != null)
            {
                foreach (var item_ in values)
                    AppendQueryParameter(urlBuilder_, name, item_);
            }
        }

        /// <summary>
        /// Drops the trailing "?" or "&amp;".
        /// </summary>
        protected string FinishUrl(System.Text.StringBuilder urlBuilder_)
        {
            urlBuilder_.Length--;
            return urlBuilder_.ToString();
        }

        protected async System.Threading.Tasks.Task SendAsync(string method, string url, bool hasBody, object body, System.Threading.CancellationToken cancellationToken)
        {
            using (var response_ = await SendRequestAsync(method, url, hasBody, body, cancellationToken).ConfigureAwait(false))
            {
                await ThrowIfNotSuccessAsync(response_).ConfigureAwait(false);
            }
        }

        protected async System.Threading.Tasks.Task<T> SendAsync<T>(string method, string url, bool hasBody, object body, System.Threading.CancellationToken cancellationToken)
        {
            using (var response_ = await SendRequestAsync(method, url, hasBody, body, cancellationToken).ConfigureAwait(false))
            {
                await ThrowIfNotSuccessAsync(response_).ConfigureAwait(false);
                var status_ = (int)response_.StatusCode;
                if (status_ == 204 || response_.Content == null)
                    return default(T);

                var responseText_ = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                var mediaType_ = response_.Content.Headers.ContentType?.MediaType;
                // Text answers (documentation, display information) come as they are; JSON is read
                // with the client's settings.
                if (typeof(T) == typeof(string) && (mediaType_ == null || mediaType_.IndexOf("json", System.StringComparison.OrdinalIgnoreCase) < 0))
                    return (T)(object)responseText_;
                if (string.IsNullOrWhiteSpace(responseText_))
                    return default(T);
                try
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText_, JsonSerializerSettings);
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                    throw new ApiException(message, status_, responseText_, exception);
                }
            }
        }

        protected async System.Threading.Tasks.Task<FileResponse> SendForFileAsync(string method, string url, System.Threading.CancellationToken cancellationToken)
        {
            using (var response_ = await SendRequestAsync(method, url, false, null, cancellationToken).ConfigureAwait(false))
            {
                await ThrowIfNotSuccessAsync(response_).ConfigureAwait(false);
                if ((int)response_.StatusCode == 204 || response_.Content == null)
                    return null;
                var bytes_ = await response_.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return new FileResponse(new System.IO.MemoryStream(bytes_));
            }
        }

        private async System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendRequestAsync(string method, string url, bool hasBody, object body, System.Threading.CancellationToken cancellationToken)
        {
            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                if (hasBody)
                {
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, JsonSerializerSettings);
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                }
                request_.Method = new System.Net.Http.HttpMethod(method);
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                request_.RequestUri = new System.Uri(url, System.UriKind.RelativeOrAbsolute);

                return await _httpClient.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
            }
        }

        private static async System.Threading.Tasks.Task ThrowIfNotSuccessAsync(System.Net.Http.HttpResponseMessage response_)
        {
            var status_ = (int)response_.StatusCode;
            if (status_ >= 200 && status_ < 300)
                return;
            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, null);
        }

        /// <summary>
        /// Enums go by name (or their EnumMember value), booleans in lower case, dates as
        /// "yyyy-MM-ddTHH:mm:ss".
        /// </summary>
        protected string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return "";
            }

            if (value is System.Enum)
            {
                var name = System.Enum.GetName(value.GetType(), value);
                if (name != null)
                {
                    var field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
                    if (field != null)
                    {
                        var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute))
                            as System.Runtime.Serialization.EnumMemberAttribute;
                        if (attribute != null)
                        {
                            return attribute.Value != null ? attribute.Value : name;
                        }
                    }

                    return name;
                }
            }
            else if (value is bool)
            {
                return System.Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
            }
            else if (value is System.DateTime)
            {
                return ((System.DateTime)value).ToString("s", cultureInfo);
            }
            else if (value is byte[])
            {
                return System.Convert.ToBase64String((byte[])value);
            }

            var result = System.Convert.ToString(value, cultureInfo);
            return result == null ? "" : result;
        }
    }

}

#pragma warning restore
