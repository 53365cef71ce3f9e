/*
 * Contract that resizes image data bytes to a given width and height and returns new bytes.
 */
namespace MobileAlarmCentral
{
    public interface IImageResize
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
