/*
 * Exception that carries a failed HTTP response. Its message is "StatusCode (ReasonPhrase)",
 * formatted culture-invariantly, such as "NotFound (Not Found)".
 */
using System;
using System.Net.Http;
using System.Globalization;

namespace Veltelio
{
    public class HttpResponseException : Exception
    {
        private string _contentAsString;

        public HttpResponseException(HttpResponseMessage responseMessage)
            :
            base(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", responseMessage.StatusCode, responseMessage.ReasonPhrase))
        {
            Response = responseMessage;
        }

        public HttpResponseMessage Response { get; protected set; }

        public string ContentAsString
        {
            get
            {
                if (_contentAsString == null)
                {
                    // The body is read on first access by blocking on ReadAsStringAsync and is
                    // then cached, so later reads return the same string.
                    _contentAsString = Response.Content.ReadAsStringAsync().Result;
                }

                return _contentAsString;
            }
        }
    }
}
