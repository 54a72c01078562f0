/*
 * Asks for an employee's points between StartDatum and EndeDatum; these and the employee are fixed
 * at construction. PunkteZeitraum, PunkteGesamt, AnzahlAufgabenVergütet and PunkteVerlauf have
 * public setters and hold 0 or null until assigned.
 */
using System;
using System.Data;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class RequestPunkteNachricht : IClientNachricht, IServerNachricht
	{
		public DateTime StartDatum
		{
			get;
			private set;
		}

		public DateTime EndeDatum
		{
			get;
			private set;
		}

		public Mitarbeiter DieserMitarbeiter
		{
			get;
			private set;
		}

		public int PunkteZeitraum
		{
			get;
			set;
		}

		public int PunkteGesamt
		{
			get;
			set;
		}

		public int AnzahlAufgabenVergütet
		{
			get;
			set;
		}

		public DataTable PunkteVerlauf
		{
			get;
			set;
		}

		public RequestPunkteNachricht(DateTime StartDatum, DateTime EndeDatum, Mitarbeiter dieserMitarbeiter)
		{
			this.StartDatum = StartDatum;
			this.EndeDatum = EndeDatum;
			this.DieserMitarbeiter = dieserMitarbeiter;
		}
	}
}
