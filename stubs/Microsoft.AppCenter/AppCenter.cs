// Stands in for Microsoft.AppCenter's AppCenter class, which the app names only in a using alias.
namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
    }
}
