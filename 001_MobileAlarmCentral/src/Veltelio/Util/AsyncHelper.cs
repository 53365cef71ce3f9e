/*
 * Helpers for fire-and-forget work and for blocking on async code. RunBackgroundTask reads the
 * current operation id, or uses null, before queuing the work, then reinstates that id around the
 * action on a pool thread. The started task is not returned, so the caller never observes its
 * outcome. RunSync starts the function on the default scheduler, unwraps the inner task and blocks
 * until it completes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Veltelio.Util.OperationContext;

namespace Veltelio.Util
{
    public static class AsyncHelper
    {
        public static void RunBackgroundTask( Action action, bool keepOperationId )
        {
            var operationId = keepOperationId ? Veltelio.Util.OperationContext.OperationContext.OperationId : null;
            Task.Run( async () =>
                      {
                          await Task.Yield();
                          using( new DisposableOperationId( operationId ) )
                          {
                              action();
                          }
                      } );
        }

        private static readonly TaskFactory MyTaskFactory =
            new TaskFactory( CancellationToken.None, TaskCreationOptions.None,
                             TaskContinuationOptions.None, TaskScheduler.Default );

        /// <summary>
        /// Starting the function on TaskScheduler.Default moves its first part and its
        /// continuations off the caller's context, so they do not need the thread that is blocked
        /// in GetResult.
        /// </summary>
        public static TResult RunSync<TResult>( Func<Task<TResult>> func )
        {
            return MyTaskFactory.StartNew( func ).Unwrap().GetAwaiter().GetResult();
        }

        public static void RunSync( Func<Task> func )
        {
            MyTaskFactory.StartNew( func ).Unwrap().GetAwaiter().GetResult();
        }
    }

}
