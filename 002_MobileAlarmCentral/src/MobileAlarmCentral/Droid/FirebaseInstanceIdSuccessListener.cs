/*
 * Receives a Firebase task's completion and, only on success, sends the result as a string token
 * to HealthcareClient for push registration.
 */
using Android.Gms.Tasks;
using Firebase.Messaging;
using Java.Lang;
using System;
using Xamarin.Forms;

namespace MobileAlarmCentral.Droid
{
    public class FirebaseInstanceIdSuccessListener : Java.Lang.Object, IOnCompleteListener
    {

        public FirebaseInstanceIdSuccessListener()
        {
        }

        public void OnComplete(Task task)
        {
            // Failed tasks are dropped without logging or retry.
            if (!task.IsSuccessful)
            {
                return;
            }

            // Get new Instance ID token
            var token = task.Result.ToString();
            HealthcareClient.SendPushRegistrationToServer(token);
        }
    }
}
