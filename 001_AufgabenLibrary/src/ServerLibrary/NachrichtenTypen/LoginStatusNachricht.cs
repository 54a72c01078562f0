/*
 * Answers a login attempt with a success flag and the matching employee record; both values are
 * fixed at construction.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class LoginStatusNachricht : IServerNachricht
	{
		public bool LoginErfolgreich
		{
			get;
			private set;
		}

		public Mitarbeiter DieserMitarbeiter
		{
			get;
			private set;
		}

		public LoginStatusNachricht(Mitarbeiter dieserMitarbeiter, bool loginErfolgreich)
		{
			DieserMitarbeiter = dieserMitarbeiter;
			LoginErfolgreich = loginErfolgreich;
		}
	}
}
