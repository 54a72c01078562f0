/*
 * Encodes the result in StatusCode: 0 with Status true for success, a positive value for a
 * specific failure, and -1 when an exception is attached.
 */
using System;
using AufgabenLibrary.Properties;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	/// <summary>
	/// Elementare Nachricht die zum Antworten genutzt wird. Bevor diese Nachricht ausgewertet werden kann muss die MessageID und die ReturnValue aus der Nachricht gefiltert werden!
	/// </summary>
	[Serializable]
	public sealed class StatusNachricht : IServerNachricht
	{
		public bool Status
		{
			get; private set;
		}

		public int StatusCode
		{
			get; private set;
		}

		public Exception Exception
		{
			get;
			private set;
		}

		public StatusNachricht()
		{
			Status = true;
			StatusCode = 0;
		}

		public StatusNachricht(int statusCode)
		{
			// Zero and negative codes belong to the other constructors. So new StatusNachricht(0)
			// throws, while new StatusNachricht(3) gives Status false and StatusCode 3.
			if (statusCode <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(statusCode), "Der Parameter statusCode darf nicht kleiner oder gleich 0 sein. Diese Werte sind vom Server reserviert.");
			}
			Status = false;
			StatusCode = statusCode;
		}

		public StatusNachricht(Exception ex)
		{
			Status = false;
			StatusCode = -1;
			Exception = ex;
		}

	}
}
