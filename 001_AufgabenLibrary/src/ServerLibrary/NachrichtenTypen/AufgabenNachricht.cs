/*
 * Carries one task together with the action to apply to it; both are fixed at construction and the
 * type is both a client and a server message.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class AufgabenNachricht : IClientNachricht, IServerNachricht
	{
		public Aufgabe Aufgabe
		{
			get;
			private set;
		}

		public AufgabeAktion Aktion
		{
			get;
			private set;
		}

		public AufgabenNachricht(Aufgabe aufgabe, AufgabeAktion aktion)
		{
			Aufgabe = aufgabe;
			Aktion = aktion;
		}
	}
}
