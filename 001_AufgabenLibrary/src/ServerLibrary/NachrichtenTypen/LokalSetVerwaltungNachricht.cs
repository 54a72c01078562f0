/*
 * Wraps the content of a VerwaltungsNachricht as an internal local message.
 */
using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	/// <summary>
	/// Wird von AdminTool.Login gesetzt und von AdminTool.MainForm ausgewertet.
	/// Zweck: Kommunikation zwischen Login und MainForm, OHNE Target-Methode, also nicht öffentlich als "SetMitarbeiter(VerwaltungsNachricht n)" zu schreiben 
	/// </summary>
	internal class LokalSetVerwaltungNachricht : ILokaleNachricht
	{
		public Mitarbeiter DieserMitarbeiter
		{
			get;
			private set;
		}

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

		public Arbeitsgruppe[] Arbeitsgruppen
		{
			get;
			private set;
		}

		/// <summary>
		/// Copies the four references, not the arrays, so later changes to array elements show in
		/// both messages. A null nachricht throws NullReferenceException on the first access.
		/// </summary>
		public LokalSetVerwaltungNachricht(VerwaltungsNachricht nachricht)
		{
			DieserMitarbeiter = nachricht.DieserMitarbeiter;
			MitarbeiterAktiv =	nachricht.MitarbeiterAktiv;
			MitarbeiterAlle = nachricht.MitarbeiterAlle;
			Arbeitsgruppen = nachricht.Arbeitsgruppen;
		}
	}

}
