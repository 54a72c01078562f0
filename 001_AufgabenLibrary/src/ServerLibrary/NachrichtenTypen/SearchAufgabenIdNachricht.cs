/*
 * Searches tasks by title, optionally only those with time entries; Result stays null until
 * library code assigns it through the internal setter.
 */
using System;

using System.Data;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class SearchAufgabenIdNachricht : IClientNachricht, IServerNachricht
	{
		public string AufgabenTitle
		{
			get; private set;
		}

		public bool NurAufgabenMitZeiterfassung
		{
			get; private set;
		}

		public DataTable Result
		{
			get;
			internal set;
		}

		public SearchAufgabenIdNachricht(string aufgabenTitle, bool nurAufgabenMitZeiterfassung)
		{
			AufgabenTitle = aufgabenTitle;
			NurAufgabenMitZeiterfassung = nurAufgabenMitZeiterfassung;
		}
	}
}
