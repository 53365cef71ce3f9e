/*
 * Contract for tracking web operations: NewOperationId returns an id string, optionally given one,
 * and the completion and error handlers take that id with an event name or an exception and
 * optional properties.
 */
using System;
using System.Collections.Generic;

namespace Veltelio
{
    public interface IWebClientCallback
    {
        string NewOperationId(string operationId = null);

        void CompletionHandling(string operationId, string eventName, Dictionary<string, string> properties = null);

        void CompletionErrorHandling(string operationId, Exception exception, Dictionary<string, string> properties = null);
    }
}
