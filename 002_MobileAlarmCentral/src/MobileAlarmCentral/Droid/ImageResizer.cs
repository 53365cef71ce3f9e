/*
 * Registered as the Xamarin.Forms dependency for IImageResize. It decodes image bytes, scales them
 * to an exact size and re-encodes them as JPEG at quality 100.
 */
using Android.Graphics;
using System.IO;
using MobileAlarmCentral.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(ImageResizer))]
namespace MobileAlarmCentral.Droid
{
    public class ImageResizer : IImageResize
    {
        public ImageResizer()
        {
        }

        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            Bitmap originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            // Width and height are truncated to integers and used as given, so the aspect ratio is
            // not kept. For example, 100.9 by 50.2 becomes 100 by 50. Filtering is off.
            Bitmap resizedImage = Bitmap.CreateScaledBitmap(originalImage, (int)width, (int)height, false);

            using (MemoryStream ms = new MemoryStream())
            {
                resizedImage.Compress(Bitmap.CompressFormat.Jpeg, 100, ms);
                return ms.ToArray();
            }
        }
    }
}
