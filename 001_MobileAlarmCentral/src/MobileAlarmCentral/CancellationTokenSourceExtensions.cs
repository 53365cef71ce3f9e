namespace MobileAlarmCentral
{
    using System.Threading;

    /// <summary>
    /// <see cref="CancellationTokenSource"/> and <see cref="CancellationToken"/>
    /// extensions.
    /// </summary>
    public static class CancellationTokenSourceExtensions
    {
        /// <summary>
        /// Check if the source is missing or cancellation has been requested.
        /// </summary>
        /// <param name="cts">Cancellation token source.</param>
        /// <returns>True if cancelled or missing.</returns>
        public static bool IsCancelled(this CancellationTokenSource cts)
        {
            // A null source counts as cancelled, so a loop stops when its source has been set to
            // null as well as when it is cancelled.
            return cts == null || cts.IsCancellationRequested;
        }

        /// <summary>
        /// Check if cancellation has been requested.
        /// </summary>
        /// <param name="ct">Cancellation token.</param>
        /// <returns>True if cancelled.</returns>
        public static bool IsCancelled(this CancellationToken ct)
        {
            return ct.IsCancellationRequested;
        }
    }
}
