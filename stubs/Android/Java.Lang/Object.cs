// Stands in for Java.Lang.Object (Mono.Android): the base of every Java-backed object; here a plain disposable object.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }
    }
}
