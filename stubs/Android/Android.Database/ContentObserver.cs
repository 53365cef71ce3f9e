// Stands in for Android.Database.ContentObserver (Mono.Android): receives change notices from the ContentResolver.
namespace Android.Database
{
    public abstract class ContentObserver : Java.Lang.Object
    {
        protected ContentObserver(Android.OS.Handler handler)
        {
        }

        public virtual bool DeliverSelfNotifications() => false;

        public virtual void OnChange(bool selfChange)
        {
        }
    }
}
