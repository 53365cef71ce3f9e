using System;
using System.Threading;

namespace Veltelio.Util.OperationContext
{
	/// <summary>
	/// The provider used until OperationContext.Init is given another. It has no store outside
	/// the process. The operation id follows the current async flow, so an id made current by a
	/// DisposableOperationId holds for the awaits after it and is not changed by other flows; the
	/// other values are process-wide.
	/// </summary>
	public class NullOperationContextProvider : IOperationContextProvider
	{
		private readonly AsyncLocal<string> _operationId = new AsyncLocal<string>();
		private Guid? _authenticatedUserId;
		private string _componentName;
		private string _applicationVersion;
		private string _tokenId;

		public string GetOperationId() => _operationId.Value;

		public void SetOperationId(string operationId) => _operationId.Value = operationId;

		public Guid? GetAuthenticatedUserId() => _authenticatedUserId;

		public void SetAuthenticatedUserId(Guid? userId) => _authenticatedUserId = userId;

		public string GetComponentName() => _componentName;

		public void SetComponentName(string name) => _componentName = name;

		public string GetApplicationVersion() => _applicationVersion;

		public void SetApplicationVersion(string version) => _applicationVersion = version;

		public string GetTokenId() => _tokenId;

		public void SetTokenId(string tokenId) => _tokenId = tokenId;
	}
}
