/*
 * Delivers the current employee, the active employees, all employees and the work groups in one
 * server message. LokalSetVerwaltungNachricht later takes over the arrays as references.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class VerwaltungsNachricht : IServerNachricht
	{
		public Mitarbeiter[] MitarbeiterAktiv
		{
			get;
			private set;
		}

		public Mitarbeiter[] MitarbeiterAlle
		{
			get;
			private set;
		}

		public Mitarbeiter DieserMitarbeiter
		{
			get;
			private set;
		}

		public Arbeitsgruppe[] Arbeitsgruppen
		{
			get;
			private set;
		}

		public VerwaltungsNachricht(Mitarbeiter dieserMitarbeiter, Mitarbeiter[] mitarbeiterAktiv, Mitarbeiter[] mitarbeiterAlle, Arbeitsgruppe[] arbeitsgruppen)
		{
			this.DieserMitarbeiter = dieserMitarbeiter;
			this.MitarbeiterAktiv = mitarbeiterAktiv;
			this.MitarbeiterAlle = mitarbeiterAlle;
			this.Arbeitsgruppen = arbeitsgruppen;
		}
	}
}
