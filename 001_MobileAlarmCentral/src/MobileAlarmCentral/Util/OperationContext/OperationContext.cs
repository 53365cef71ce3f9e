/*
 * Values live wherever the installed provider keeps them; until Init is called, a
 * NullOperationContextProvider handles every get and set.
 */
using System;
using Veltelio.Util.OperationContext;

namespace Veltelio.Util.OperationContext
{
	/// <summary>
	/// Static facade: every value is forwarded to the current provider, which is process-wide.
	/// </summary>
	public class OperationContext
	{
		/// <summary>
		/// Static and shared by all callers, so swapping it affects every reader at once.
		/// </summary>
		private static IOperationContextProvider _provider = new NullOperationContextProvider();

		public static string AppVersion
		{
			get { return _provider.GetApplicationVersion(); }
			set { _provider.SetApplicationVersion(value); }
		}

		public static string OperationId
		{
			get { return _provider.GetOperationId(); }
			set { _provider.SetOperationId(value); }
		}

		public static Guid? AuthenticatedUserId
		{
			get { return _provider.GetAuthenticatedUserId(); }
			set { _provider.SetAuthenticatedUserId(value); }
		}

		public static string ComponentName
		{
			get { return _provider.GetComponentName(); }
			set { _provider.SetComponentName(value); }
		}

		public static string TokenId
		{
			get { return _provider.GetTokenId(); }
			set { _provider.SetTokenId(value); }
		}

		/// <summary>
		/// Replaces the provider for the whole process; passing null restores the null provider
		/// instead of leaving the field null, so the properties never hit a null reference.
		/// </summary>
		public static void Init(IOperationContextProvider operationContextProvider)
		{
			if (operationContextProvider != null)
			{
				_provider = operationContextProvider;
			}
			else
			{
				_provider = new NullOperationContextProvider();
			}
		}
	}
}
