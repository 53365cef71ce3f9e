/*
 * Base event data that carries an operation id string, which may be null, for the derived event
 * types.
 */
using System;

namespace Veltelio
{
    public class BaseEventArgs : EventArgs
    {
        public BaseEventArgs(String operationId)
        {
            OperationId = operationId;
        }

        public String OperationId { get; protected set; }
    }
}
