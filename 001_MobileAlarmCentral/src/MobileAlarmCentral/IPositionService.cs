/*
 * Contract for a disposable location source: updates are started asynchronously and stopped
 * explicitly, and Position is read after PositionChanged fires.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace MobileAlarmCentral
{
    public interface IPositionService : IDisposable
    {
        Location Position { get; }

        event EventHandler PositionChanged;

        Task StartPositionUpdateAsync();

        void StopPositionUpdate();
    }
}
