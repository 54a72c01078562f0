/*
 * Carries a comment and the action for it. Leaving out the action argument makes it Anlegen, and
 * neither value changes after construction.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class KommentarNachricht : IClientNachricht
	{
		public Kommentar Kommentar
		{
			get;
			private set;
		}

		public KommentarAktion Aktion
		{
			get;
			private set;
		}

		public KommentarNachricht(Kommentar kommentar, KommentarAktion aktion = KommentarAktion.Anlegen)
		{
			Kommentar = kommentar;
			Aktion = aktion;
		}
	}
}
