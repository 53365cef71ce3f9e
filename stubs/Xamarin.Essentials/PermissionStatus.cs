// Stands in for Xamarin.Essentials' PermissionStatus: the answer to a permission check or request.
namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Unknown,
        Granted
    }
}
