/*
 * Sends a work group plus the action to perform on it; both are read-only after construction.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class GruppenNachricht : IClientNachricht
	{
		public Arbeitsgruppe Gruppe
		{
			get;
			private set;
		}

		public GruppenAktion Aktion
		{
			get;
			private set;
		}

		public GruppenNachricht(Arbeitsgruppe gruppe, GruppenAktion aktion)
		{
			Aktion = aktion;
			Gruppe = gruppe;
		}
	}
}
