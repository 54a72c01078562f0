/*
 * Requests one time-tracking entry identified by its Z_IDX, which is fixed at construction.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class GetZeiterfassungNachricht : IClientNachricht
	{
		public long Z_IDX
		{
			get;
			private set;
		}

		public GetZeiterfassungNachricht(long Z_IDX)
		{
			this.Z_IDX = Z_IDX;
		}
	}
}
