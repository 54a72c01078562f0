/*
 * Carries a customer object, typed only as IKunde, together with the action to apply; both are
 * fixed at construction.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class KundenNachricht : IClientNachricht
	{
		public IKunde Kunde
		{
			get;
			private set;
		}

		public KundenAktion Aktion
		{
			get;
			private set;
		}

		public KundenNachricht(IKunde kunde, KundenAktion aktion)
		{
			Kunde = kunde;
			Aktion = aktion;
		}
	}
}
