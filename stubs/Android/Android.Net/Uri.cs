// Stands in for Android.Net.Uri (Mono.Android): a parsed URI string.
namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string _uri;

        private Uri(string uri)
        {
            _uri = uri;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>
        /// The path is not percent-encoded here, unlike Android's Uri.FromFile.
        /// </summary>
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Scheme
        {
            get
            {
                int i = _uri.IndexOf(':');
                return i < 0 ? null : _uri.Substring(0, i);
            }
        }

        public override string ToString() => _uri;
    }
}
