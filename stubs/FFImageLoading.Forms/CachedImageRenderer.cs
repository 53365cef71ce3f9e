// Stands in for FFImageLoading's Android renderer initialiser, which 002's MainActivity calls.
namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        /// <summary>
        /// A CachedImage is a Xamarin.Forms image here, so no renderer needs registering.
        /// </summary>
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}
