using System;

namespace Veltelio.Util.OperationContext
{
	/// <summary>
	/// Makes an operation id current until disposed, then puts back the id that was current
	/// before. Without an argument a new id is made.
	/// </summary>
	public sealed class DisposableOperationId : IDisposable
	{
		private readonly string _previousOperationId;

		public DisposableOperationId() : this(Guid.NewGuid().ToString())
		{
		}

		public DisposableOperationId(string operationId)
		{
			_previousOperationId = OperationContext.OperationId;
			OperationContext.OperationId = operationId;
		}

		public void Dispose()
		{
			OperationContext.OperationId = _previousOperationId;
		}
	}
}
