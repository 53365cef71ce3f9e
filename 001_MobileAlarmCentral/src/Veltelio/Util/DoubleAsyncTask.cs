using System;
using System.Threading.Tasks;

namespace Veltelio.Util
{
    /// <summary>
    /// Runs one task function in the background, never twice at once. A poke while a run is in
    /// progress queues exactly one more run after it, so any number of pokes during a run are
    /// served by that single next run.
    /// </summary>
    public class DoubleAsyncTask
    {
        private readonly object _lock = new object();
        private Func<Task> _task;
        private bool _running;
        private TaskCompletionSource<bool> _next;

        public DoubleAsyncTask()
        {
        }

        public DoubleAsyncTask(Func<Task> task)
        {
            _task = task;
        }

        public bool HasTask
        {
            get
            {
                lock (_lock)
                {
                    return _task != null;
                }
            }
        }

        public void SetTask(Func<Task> task)
        {
            lock (_lock)
            {
                _task = task;
            }
        }

        public void Poke()
        {
            PokeAndWait();
        }

        /// <summary>
        /// Completes when a run that started after this poke has finished; it fails with that
        /// run's exception. With no task set it completes at once.
        /// </summary>
        public Task PokeAndWait()
        {
            lock (_lock)
            {
                if (_task == null)
                    return Task.CompletedTask;

                if (_next == null)
                    _next = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                var waiter = _next.Task;

                if (!_running)
                {
                    _running = true;
                    Task.Run(RunAsync);
                }

                return waiter;
            }
        }

        private async Task RunAsync()
        {
            while (true)
            {
                TaskCompletionSource<bool> done;
                Func<Task> task;
                lock (_lock)
                {
                    done = _next;
                    if (done == null)
                    {
                        _running = false;
                        return;
                    }
                    _next = null;
                    task = _task;
                }

                try
                {
                    await task().ConfigureAwait(false);
                    done.TrySetResult(true);
                }
                catch (Exception e)
                {
                    done.TrySetException(e);
                }
            }
        }
    }
}
