// Stands in for Xamarin.Essentials' AppInfo: the version of the running app, read from the assembly of its Xamarin.Forms Application.
using System;
using System.Reflection;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// The first three parts of the version, for example "1.0.0".
        /// </summary>
        public static string VersionString => Version.ToString(3);

        /// <summary>
        /// The build number: the last part of the version.
        /// </summary>
        public static string BuildString => Version.Revision.ToString();

        /// <summary>
        /// The app is the assembly of the running Application, or the program itself before one
        /// exists.
        /// </summary>
        private static Version Version =>
            (Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly()).GetName().Version;
    }
}
