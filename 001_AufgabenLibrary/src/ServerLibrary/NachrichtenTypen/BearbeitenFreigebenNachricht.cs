/*
 * Releases the edit hold on task A_NR and records which user released it; both values are fixed at
 * construction.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class BearbeitenFreigebenNachricht : IClientNachricht
	{
		public long A_NR
		{
			get;
			private set;
		}

		public int FreigabeDurchUserId
		{
			get;
			private set;
		}

		public BearbeitenFreigebenNachricht(long A_NR, int freigabeDurchUserId)
		{
			this.A_NR = A_NR;
			FreigabeDurchUserId = freigabeDurchUserId;
		}
	}
}
