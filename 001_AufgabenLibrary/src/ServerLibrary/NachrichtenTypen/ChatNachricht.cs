/*
 * Holds one chat text from a sender id to a receiver id; the type goes in both directions and its
 * three values cannot change after construction.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class ChatNachricht : IClientNachricht, IServerNachricht
	{
		public int AbsenderId
		{
			get;
			private set;
		}

		public int EmpfängerId
		{
			get;
			private set;
		}

		public string Message
		{
			get;
			private set;
		}

		public ChatNachricht(int absenderId, int empfängerId, string message)
		{
			this.AbsenderId = absenderId;
			this.EmpfängerId = empfängerId;
			this.Message = message;
		}
	}
}
