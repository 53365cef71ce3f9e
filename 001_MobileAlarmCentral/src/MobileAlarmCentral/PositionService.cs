/*
 * Wraps a platform position service behind static methods; the service is resolved lazily from the
 * Xamarin.Forms DependencyService and cached in one field. Position reads first check location
 * permission through Xamarin.Essentials, and they return null instead of throwing. Starting
 * updates and adding a handler resolve the service on demand. Stopping, removing a handler and
 * Dispose act only on an already cached instance, so they do nothing before the first resolution.
 */
using System;
using System.Threading.Tasks;
using Veltelio;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public static class PositionService
    {
        #region Fields

        private static IPositionService _current;

        private static readonly object _currentLock = new object();

        #endregion

        #region Properties

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the service is cached, and
        /// the inner test stops two threads that both saw null from resolving it twice. It stays
        /// null when no implementation is registered, so callers test for null.
        /// </summary>
        private static IPositionService Current
        {
            get
            {
                if (_current == null)
                {
                    lock (_currentLock)
                    {
                        if (_current == null)
                        {
                            _current = DependencyService.Get<IPositionService>();
                        }
                    }
                }

                return _current;
            }
        }

        #endregion

        #region Public methods

        public static async Task<bool> IsPositionPermissionGrantedAsync()
        {
            // Either Always or WhenInUse location permission counts as granted; this only checks
            // the status and does not prompt the user.
            var status = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            }

            return status == PermissionStatus.Granted;
        }

        public static async Task<Location> GetPositionAsync()
        {
            Location position = null;

            try
            {
                if (await IsPositionPermissionGrantedAsync())
                {
                    // The result stays null when permission is missing, when no service is
                    // resolved, or when either step throws, because the exception is only logged
                    // at debug level.
                    position = Current?.Position;
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.ToString(), DebugOptions.App);
            }

            return position;
        }

        public static async Task StartPositionUpdateAsync()
        {
            if (Current != null)
            {
                await Current.StartPositionUpdateAsync().ConfigureAwait(false);
            }
        }

        public static void StopPositionUpdate()
        {
            _current?.StopPositionUpdate();
        }

        public static void AddPositionChangedEventHandler(EventHandler positionChanged)
        {
            if (positionChanged != null && Current != null)
            {
                Current.PositionChanged += positionChanged;
            }
        }

        public static void RemovePositionChangedEventHandler(EventHandler positionChanged)
        {
            if (positionChanged != null && _current != null)
            {
                _current.PositionChanged -= positionChanged;
            }
        }

        #endregion

        #region Public methods

        public static void Dispose()
        {
            if (_current != null)
            {
                _current.Dispose();
                // Clearing the field makes the next access to Current resolve through
                // DependencyService again.
                _current = null;
            }
        }
        #endregion
    }
}
