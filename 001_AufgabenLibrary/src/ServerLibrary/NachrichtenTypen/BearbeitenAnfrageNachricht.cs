/*
 * Asks for an edit action on task A_NR on behalf of user USER_ID; all three values are set once in
 * the constructor and read-only afterwards.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class BearbeitenAnfrageNachricht : IClientNachricht
	{
		public long A_NR
		{
			get;
			private set;
		}

		public int USER_ID
		{
			get;
			private set;
		}

		public BearbeitenAktion AnfrageAktion
		{
			get;
			private set;
		}

		public BearbeitenAnfrageNachricht(long A_NR, int USER_ID, BearbeitenAktion anfrageAktion)
		{
			this.A_NR = A_NR;
			this.USER_ID = USER_ID;
			AnfrageAktion = anfrageAktion;
		}
	}
}
