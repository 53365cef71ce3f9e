// Stands in for Xamarin.Essentials' VersionTracking: which versions and builds of the app have run before, kept in versiontracking.json under the app data folder.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Keeps the lists of versions and builds seen before in the file, appends the current ones
    /// when new, and caches three answers; each IsFirstLaunch getter calls Track first, so reading
    /// any one records the launch.
    /// </summary>
    public static class VersionTracking
    {
        private const string VersionsKey = "versions";
        private const string BuildsKey = "builds";

        private static readonly JsonFileStore Store = new JsonFileStore("versiontracking.json");
        private static readonly object Lock = new object();
        private static bool _tracked;
        private static bool _isFirstLaunchEver;
        private static bool _isFirstLaunchForCurrentVersion;
        private static bool _isFirstLaunchForCurrentBuild;

        /// <summary>
        /// Records this launch's version and build, once per run; the IsFirstLaunch answers are
        /// those of the records made before it.
        /// </summary>
        public static void Track()
        {
            lock (Lock)
            {
                if (_tracked)
                    return;
                var versions = Store.Get(VersionsKey, new string[0]);
                var builds = Store.Get(BuildsKey, new string[0]);
                // True only when both stored lists are empty, so a file holding builds but no
                // versions still counts as an earlier launch.
                _isFirstLaunchEver = versions.Length == 0 && builds.Length == 0;
                _isFirstLaunchForCurrentVersion = !versions.Contains(CurrentVersion);
                _isFirstLaunchForCurrentBuild = !builds.Contains(CurrentBuild);
                if (_isFirstLaunchForCurrentVersion)
                    Store.Set(VersionsKey, new JArray(versions.Append(CurrentVersion)));
                if (_isFirstLaunchForCurrentBuild)
                    Store.Set(BuildsKey, new JArray(builds.Append(CurrentBuild)));
                _tracked = true;
            }
        }

        public static bool IsFirstLaunchEver
        {
            get
            {
                Track();
                return _isFirstLaunchEver;
            }
        }

        public static bool IsFirstLaunchForCurrentVersion
        {
            get
            {
                Track();
                return _isFirstLaunchForCurrentVersion;
            }
        }

        public static bool IsFirstLaunchForCurrentBuild
        {
            get
            {
                Track();
                return _isFirstLaunchForCurrentBuild;
            }
        }

        public static string CurrentVersion => AppInfo.VersionString;

        public static string CurrentBuild => AppInfo.BuildString;
    }
}
