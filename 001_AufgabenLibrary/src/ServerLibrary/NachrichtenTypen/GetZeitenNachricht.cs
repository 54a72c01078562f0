/*
 * Requests a time evaluation by task, by customer number or by employee; the constructor chosen
 * sets AuswertungNach and the fields that matter. Fields the chosen constructor does not set keep
 * their defaults: A_NR and USER_ID 0, Kundennummer empty, Zeitraum unset.
 */
using System;

using System.Data;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class GetZeitenNachricht : IClientNachricht, IServerNachricht
	{
		public DataTable Result
		{
			get;
			internal set;
		}

		public AuswertungNach AuswertungNach { get; }
		public Zeitraum Zeitraum { get; }
		public bool OhneZeitraum { get; }
		public long A_NR { get; }
		public int USER_ID { get; }
		public bool NurAbzurechnende { get; set; } = true;
		public string Kundennummer { get; } = string.Empty;

		// Bei der Auswertung nach einer Aufgabe gibt es per Definition KEINEN Zeitraum
		public GetZeitenNachricht(long A_NR)
		{
			// Only this form sets OhneZeitraum to true. Zeitraum stays at its default and
			// NurAbzurechnende keeps its initial true.
			AuswertungNach = AuswertungNach.Aufgabe;
			this.A_NR = A_NR;
			OhneZeitraum = true;
		}

		public GetZeitenNachricht(string kundennummer, Zeitraum zeitraum, bool nurAbzurechnende = true)
		{
			AuswertungNach = AuswertungNach.Kundenummer;
			Zeitraum = zeitraum;
			Kundennummer = kundennummer;
			NurAbzurechnende = nurAbzurechnende;
		}

		public GetZeitenNachricht(Zeitraum zeitraum, int userId, bool nurAbzurechnende = true)
		{
			AuswertungNach = AuswertungNach.Mitarbeiter;
			Zeitraum = zeitraum;
			USER_ID = userId;
			NurAbzurechnende = nurAbzurechnende;
		}

	}
}
