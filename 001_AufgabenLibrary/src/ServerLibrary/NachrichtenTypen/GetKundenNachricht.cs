/*
 * Requests customer data for a Zeitraum, filtered by NurAbzurechnende; Result has an internal
 * setter, so only library code fills it in.
 */
using System;

using System.Data;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class GetKundenNachricht : IClientNachricht, IServerNachricht
	{
		public DataTable Result
		{
			get;
			internal set;
		}

		public Zeitraum Zeitraum { get; }

		public bool NurAbzurechnende { get; }

		public GetKundenNachricht(Zeitraum zeitraum, bool nurAbzurechnende)
		{
			Zeitraum = zeitraum;
			NurAbzurechnende = nurAbzurechnende;
		}
	}
}
