// Stands in for Xamarin.Essentials' WebAuthenticatorResult: the parameters that the callback URL carried.
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public class WebAuthenticatorResult
    {
        /// <summary>
        /// The query's and then the fragment's name=value pairs, as they stand in the URL (still
        /// URL-encoded); a fragment value wins over a query value of the same name.
        /// </summary>
        public WebAuthenticatorResult(Uri callbackUrl)
        {
            AddParameters(callbackUrl.Query);
            AddParameters(callbackUrl.Fragment);
        }

        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        private void AddParameters(string part)
        {
            foreach (var pair in part.TrimStart('?', '#').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var equals = pair.IndexOf('=');
                if (equals < 0)
                    Properties[pair] = string.Empty;
                else
                    Properties[pair.Substring(0, equals)] = pair.Substring(equals + 1);
            }
        }
    }
}
