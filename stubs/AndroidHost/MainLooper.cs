// Stands in for Android's main looper: one UI thread that runs posted work in order, with a SynchronizationContext so awaits in UI code come back to it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace AndroidHost
{
    public sealed class MainLooper : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        private readonly List<Exception> _errors = new List<Exception>();
        private int _running;

        public MainLooper()
        {
            Thread = new Thread(Loop) { Name = "main", IsBackground = true };
        }

        public Thread Thread { get; }

        public bool IsMainThread => Thread.CurrentThread == Thread;

        /// <summary>True when nothing runs on the main thread and nothing waits to.</summary>
        public bool IsIdle => _queue.Count == 0 && Volatile.Read(ref _running) == 0;

        /// <summary>Exceptions that escaped work on the main thread (on a phone each would have crashed the app).</summary>
        public IReadOnlyList<Exception> Errors
        {
            get { lock (_errors) return _errors.ToArray(); }
        }

        public event EventHandler<Exception> UnhandledException;

        /// <summary>
        /// Android's main looper runs from the start of the process. Here, posted work waits in the
        /// queue until Start is called.
        /// </summary>
        public void Start() => Thread.Start();

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException("Work on the main thread failed: " + error.Message, error);
        }

        public override SynchronizationContext CreateCopy() => this;

        public void Post(Action action) => Post(_ => action(), null);

        public T Invoke<T>(Func<T> func)
        {
            T result = default;
            Send(_ => result = func(), null);
            return result;
        }

        public void Invoke(Action action) => Send(_ => action(), null);

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in _queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref _running, 1);
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    // On Android an exception like this ends the app, but here the loop records it
                    // and goes on to the next item.
                    lock (_errors)
                        _errors.Add(e);
                    UnhandledException?.Invoke(this, e);
                }
                finally
                {
                    Volatile.Write(ref _running, 0);
                }
            }
        }
    }
}
