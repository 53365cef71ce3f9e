// Stands in for Firebase.FirebaseApp (Xamarin.Firebase.Common): the app's Firebase instance, made once.
using Android.Content;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        private static FirebaseApp _instance;

        private FirebaseApp(Context context)
        {
            ApplicationContext = context;
        }

        public Context ApplicationContext { get; }

        public static FirebaseApp Instance => _instance;

        public static FirebaseApp InitializeApp(Context context) => _instance ??= new FirebaseApp(context);
    }
}
