/*
 * Subclass of AndroidX FileProvider that adds no members or behavior.
 */
using AndroidX.Core.Content;

namespace MobileAlarmCentral.Droid
{
    public class GenericFileProvider : FileProvider
    {
    }
}
