/*
 * Runs an action or an async function over and over on a thread-pool task, with a pause of
 * Interval between runs, until stopped. Start creates a cancellation source under a semaphore and
 * launches the loop. Stop cancels and clears that source under the same semaphore. The loop exits
 * when its pause is cancelled or when it finds the source cleared. The after flag chooses whether
 * each pause comes after the call, so the first call runs at once, or before it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MobileAlarmCentral
{
	public class Iterator : IDisposable
	{
		private Action _action;
		private Func<Task> _function;
		private CancellationTokenSource _cancellationTokenSource;
		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
		private bool _after;
		private bool _disposedValue = false;

		public TimeSpan Interval { get; set; }

		public Iterator(Func<Task> function, TimeSpan interval) : this(function, interval, true) { }
		public Iterator(Action action, TimeSpan interval) : this(action, interval, true) { }
		public Iterator(Func<Task> function, TimeSpan interval, bool after) { _function = function; _after = after; Interval = interval; }
		public Iterator(Action action, TimeSpan interval, bool after) { _action = action; _after = after; Interval = interval; }

		private async Task InvokeAndWaitAsync()
		{
			// The token is captured once. If Stop ran before the loop started, a pre-cancelled
			// token makes the first Delay throw at once, so the loop exits.
			CancellationToken token = _cancellationTokenSource?.Token ?? new CancellationToken(true);
			while (true)
			{
				if (!_after)
				{
					try
					{
						if (_cancellationTokenSource == null) break;
						// Interval is read on every pass, so a change takes effect at the next
						// pause.
						await Task.Delay(Interval, token).ConfigureAwait(false);
					}
					catch
					{
						break;
					}
				}
				if (_action != null)
				{
					_action();
				}
				else if (_function != null)
				{
					// Each run is awaited before the next pause, so runs never overlap. An
					// exception from the callback is not caught here and ends the loop.
					await _function().ConfigureAwait(false);
				}
				if (_after)
				{
					try
					{
						if (_cancellationTokenSource == null) break;
						await Task.Delay(Interval, token).ConfigureAwait(false);
					}
					catch
					{
						break;
					}
				}
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_disposedValue)
			{
				if (disposing)
				{
					Stop();
					_semaphore?.Dispose();
				}

				_disposedValue = true;
			}
		}
				
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Start()
		{
			// A second Start while running does nothing. The check is repeated under the semaphore
			// for calls that race each other.
			if (_cancellationTokenSource != null) return;
			_semaphore.Wait();
			try
			{
				if (_cancellationTokenSource != null) return;
				_cancellationTokenSource = new CancellationTokenSource();
			}
			finally
			{
				_semaphore.Release();
			}
			// The loop task is not awaited, so Start returns as soon as the source exists.
			Task.Run(InvokeAndWaitAsync);
		}

		public void Stop()
		{
			if (_cancellationTokenSource == null) return;
			_semaphore.Wait();
			try
			{
				if (_cancellationTokenSource == null) return;
				_cancellationTokenSource.Cancel();
				_cancellationTokenSource.Dispose();
			}
			catch (ObjectDisposedException) { }
			finally
			{
				// The source is cleared in finally even when disposing it threw, so a later Start
				// can create a fresh source and loop.
				_cancellationTokenSource = null;
				_semaphore.Release();
			}
		}
	}
}
