// Stands in for Java.Lang.JavaSystem (java.lang.System, Mono.Android): the JVM system properties, here the proxy from the environment.
using System;

namespace Java.Lang
{
    public static class JavaSystem
    {
        /// <summary>http.proxyHost/http.proxyPort come from this machine's http_proxy setting; null when there is none, as in Java.</summary>
        public static string GetProperty(string key)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            if (string.IsNullOrEmpty(proxy) || !Uri.TryCreate(proxy, UriKind.Absolute, out var uri)) return null;
            switch (key)
            {
                case "http.proxyHost": return uri.Host;
                case "http.proxyPort": return uri.Port.ToString();
                default: return null;
            }
        }
    }
}
