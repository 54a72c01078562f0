/*
 * Reports a failed operation with the related raw bytes and the exception; both are kept as given,
 * null included.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class OperationFailedNachricht : IServerNachricht
	{
		public byte[] Data
		{
			get;
			private set;
		}

		public Exception Exception
		{
			get;
			private set;
		}

		public OperationFailedNachricht(byte[] data, Exception exception)
		{
			this.Data = data;
			this.Exception = exception;
		}
	}
}
