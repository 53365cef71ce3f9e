// Stands in for Android.Resource (Mono.Android): the ids of the platform's own resources that the app names.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed partial class Id
        {
            public const int Message = 16908299;
        }
    }
}
