// Stands in for Microsoft.AppCenter.Crashes, a namespace the app imports without using a type of it.
namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
