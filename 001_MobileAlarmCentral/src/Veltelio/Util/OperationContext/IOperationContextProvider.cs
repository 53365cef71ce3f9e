/*
 * Declares paired getters and setters for per-operation context values: operation id,
 * authenticated user id, component name, application version and token id.
 */
using System;

namespace Veltelio.Util.OperationContext
{
	public interface IOperationContextProvider
	{
		string GetOperationId();

		void SetOperationId(string operationId);

		Guid? GetAuthenticatedUserId();

		/// <summary>
		/// The nullable Guid lets callers pass null.
		/// </summary>
		void SetAuthenticatedUserId(Guid? userId);

		string GetComponentName();

		void SetComponentName(string name);

		string GetApplicationVersion();

		void SetApplicationVersion(string version);

		string GetTokenId();

		void SetTokenId(string tokenId);
	}
}
