// Stands in for the permission checks of Android.Content.Context (Mono.Android): the permissions granted to the app on this machine.
using System.Collections.Generic;
using Android.Content.PM;

namespace Android.Content
{
    public abstract partial class Context
    {
        private static readonly HashSet<string> GrantedPermissions = new HashSet<string>();

        public Permission CheckSelfPermission(string permission)
        {
            lock (GrantedPermissions)
                return GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        /// <summary>Records a permission as granted; the host may also grant ahead, as an install with all permissions does.</summary>
        public static void GrantPermission(string permission)
        {
            lock (GrantedPermissions)
                GrantedPermissions.Add(permission);
        }
    }
}
