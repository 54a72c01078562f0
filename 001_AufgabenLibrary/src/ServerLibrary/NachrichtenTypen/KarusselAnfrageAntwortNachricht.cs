/*
 * Answers a carousel request for task A_NR with accept or decline; both values are set once in the
 * constructor.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class KarusselAnfrageAntwortNachricht : IClientNachricht
	{
		public long A_NR
		{
			get;
			private set;
		}

		public bool Angenommen
		{
			get;
			private set;
		}

		public KarusselAnfrageAntwortNachricht(long A_NR, bool angenommen)
		{
		    this.A_NR = A_NR;
			Angenommen = angenommen;
		}
	}
}
