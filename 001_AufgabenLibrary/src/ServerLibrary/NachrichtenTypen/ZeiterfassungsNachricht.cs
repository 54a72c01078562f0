/*
 * Carries a time-tracking entry and the action for it.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class ZeiterfassungsNachricht : IClientNachricht, IServerNachricht
	{
		public Zeiterfassung Zeiterfassung
		{
			get;
			private set;
		}

		public ZeiterfassungsAktion Aktion
		{
			get;
			private set;
		}

		public ZeiterfassungsNachricht(Zeiterfassung zeiterfassung, ZeiterfassungsAktion aktion)
		{
			// A null entry throws ArgumentNullException at once, so every instance holds an entry.
			Zeiterfassung = zeiterfassung ?? throw new ArgumentNullException("zeiterfassung", "Der Parameter darf nicht null sein");
			Aktion = aktion;
		}
	}
}
