/*
 * Installs a process-wide TLS certificate check that accepts certificates from a given set of
 * certificate authorities for the vendor's hosts. SetUp stores the authorities, forces TLS 1.2 for
 * ServicePointManager and registers ValidateServerCertficate. That callback takes the host from
 * the sender and hands certificates that failed standard validation to ValidateCertificate.
 * ValidateCertificate rebuilds the chain against the stored authorities and checks the host name
 * and the root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Veltelio.Util;

namespace Veltelio
{
    public static class ServicePointConfiguration
    {
        private static string _hostname;
        private static TrustFailureCallbackDelegate _sslNotTrustedCompletionHandler;
        private static X509Certificate2[] _certCache;

        /// <summary>
        /// Must run before any certificate check, because ValidateCertificate passes the stored
        /// authority array to AddRange and All, which fail on null.
        /// </summary>
        public static void SetUp(string hostname, X509Certificate2[] VeltelioCertificateAuthorities, TrustFailureCallbackDelegate sslNotTrustedCompletionHandler = null)
        {
            _certCache = VeltelioCertificateAuthorities;
            _hostname = hostname;
            _sslNotTrustedCompletionHandler = sslNotTrustedCompletionHandler;

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertficate;
        }

        public static bool ValidateCertificate(string host, X509Certificate cert, X509Chain inputChain, SslPolicyErrors sslPolicyErrors)
        {
            // A fresh chain with revocation checks off and the stored authorities as an extra
            // store, so a private root can complete the chain.
            var chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;

            try
            {
                chain.ChainPolicy.ExtraStore.AddRange(_certCache);
                chain.Build(new X509Certificate2(cert));

                X509Certificate2 leafCert = chain.ChainElements[0].Certificate;
                List<string> subjectsToValidate = new List<string>() { leafCert.GetNameInfo(X509NameType.SimpleName, false) };
                X509ExtensionEnumerator subjectAlternativeNameEnumerator = leafCert.Extensions.GetEnumerator();

                while (subjectAlternativeNameEnumerator.MoveNext())
                {
                    X509Extension extension = subjectAlternativeNameEnumerator.Current;

                    if (extension.Oid.Value != "2.5.29.17")
                        continue;

                    AsnEncodedData subjectAlternativeName = new AsnEncodedData(extension.Oid, extension.RawData);
                    var names = subjectAlternativeName.Format(true).SplitNoEmpty(new []{'\r', '\n'});
                    subjectsToValidate.AddRange(names.Select((name) => name.OrdFromFirstIndexEndOf("=")));
                }


                // The host must equal one of the names exactly, using ordinal case-sensitive
                // comparison with no wildcard matching.
                if (subjectsToValidate.All((name) => name != host))
                    return false;

                if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
                    return true;

                // The root must be one of the trusted authorities
                var rootCert = chain.ChainElements[chain.ChainElements.Count - 1].Certificate;
                // Compared by thumbprint, so the root must be the same certificate as one passed
                // to SetUp, not just share its name.
                if (_certCache.All(v => v.Thumbprint != rootCert.Thumbprint))
                    return false;

                // Check Chain validation
                return !chain.ChainStatus.Any(v => v.Status != X509ChainStatusFlags.UntrustedRoot);
            }

            finally
            {
                // Reset in finally clears the chain's state on every path, including the early
                // returns.
                chain.Reset();
            }

        }

        internal static bool ValidateServerCertficate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // If the certificate is trusted, we have no problem...
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            // Find the host that is being accessed
            string host = string.Empty;
            // The sender may be an HttpRequestMessage, a WebRequest or a host string. A bare
            // string such as "host.local" gets an http scheme prefixed so Uri can parse it, and
            // Host then yields "host.local".
            var hostString = sender as string;
            var httpRequestMessage = sender as HttpRequestMessage;
            var webRequest = sender as WebRequest;

            if (httpRequestMessage != null)
            {
                host = httpRequestMessage.RequestUri.Host;
            }
            else if (webRequest != null)
            {
                host = webRequest.RequestUri.Host;
            }
            else if(!String.IsNullOrEmpty(hostString))
            {
                host = new Uri(hostString.StartsWith("http", StringComparison.Ordinal) ? hostString : "http://" + hostString).Host;
            }


            // Only traffic going through to Veltelio servers is checked against the trusted
            // authorities; any other host that failed the standard validation is rejected
            if (string.IsNullOrEmpty(host) || !host.Contains("alarm-vendor.example") && !host.Contains("home-vendor.example"))
                return false;

            // The certificate doesn't exist, we certainly don't trust it then...
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) != 0)
                return false;

            // Validate the certificate...
            var valid = ValidateCertificate(host, certificate, chain, sslPolicyErrors);
            if(!valid)
                Console.WriteLine("Invalid certificate detected when connecting to " + host + ": " + certificate.Subject);
            return valid;
        }
    }
}
