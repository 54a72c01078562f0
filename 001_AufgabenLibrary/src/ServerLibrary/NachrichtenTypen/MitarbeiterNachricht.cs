/*
 * Carries one employee and the action to take, chosen from the nested MitarbeiterAktion enum,
 * which includes assigning groups; both are fixed at construction.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class MitarbeiterNachricht : IClientNachricht
	{
		[Serializable]
		public enum MitarbeiterAktion
		{
			Angelegen,
			Bearbeiten,
			Löschen,
			GruppenZuweisen
		}

		public Mitarbeiter Mitarbeiter
		{
			get;
			private set;
		}

		public MitarbeiterAktion Aktion
		{
			get;
			private set;
		}

		public MitarbeiterNachricht(Mitarbeiter mitarbeiter, MitarbeiterAktion aktion)
		{
			Mitarbeiter = mitarbeiter;
			Aktion = aktion;
		}
	}
}
