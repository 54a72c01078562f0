/*
 * Requests a database cleanup: either removing data up to a cutoff date or deleting one employee
 * account. The constructor chosen decides which fields mean something. The date form leaves
 * InaktiverMitarbeiter null, and the employee form leaves LöschenBis at the default DateTime.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class DatenbankbereinigungNachricht : IClientNachricht
	{
		public ReinigungsAktion Aktion
		{
			get;
			private set;
		}

		public DateTime LöschenBis
		{
			get;
			private set;
		}

		public Mitarbeiter InaktiverMitarbeiter
		{
			get;
			private set;
		}

		/// <summary>
		/// Löscht alle Daten bis zu einem bestimmten Datum
		/// </summary>
		/// <exception cref="ArgumentException"></exception> 
		public DatenbankbereinigungNachricht(ReinigungsAktion aktion, DateTime löschenBis)
		{
			// Rejects BenutzerLöschen because that action needs an employee, which only the other
			// constructor accepts.
			if(aktion.Equals(ReinigungsAktion.BenutzerLöschen))
			{
				throw new ArgumentException("Die ReinigungsAktion ist für diesen Konstruktor nicht zulässig. Verwenden Sie stattdessen DatenbankbereinigungNachricht(List<Mitarbeiter> inaktiveUser)");
			}
			Aktion = aktion;
			LöschenBis = löschenBis;
			InaktiverMitarbeiter = null;
		}

		/// <summary>
		/// Löscht die ausgewählten Mitarbeiter-Accounts aus der Datenbank
		/// </summary>
		public DatenbankbereinigungNachricht(Mitarbeiter inaktiverMitarbeiter)
		{
			Aktion = ReinigungsAktion.BenutzerLöschen;
			LöschenBis = new DateTime();
			InaktiverMitarbeiter = inaktiverMitarbeiter;
		}
	}
}
