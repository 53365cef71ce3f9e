using System;

namespace Veltelio.Util
{
    /// <summary>
    /// For clean-up steps whose failure must not stop the steps after them.
    /// </summary>
    public static class NoExceptions
    {
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception)
            {
            }
        }
    }
}
