// Stands in for Microsoft.AppCenter.Analytics, a namespace the app imports without using a type of it.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
