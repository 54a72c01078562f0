/*
 * Answers a group task request with the group and its task array; both references are stored as
 * given and cannot be replaced afterwards.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class RequestAntwortGruppenAufgabenNachricht : IServerNachricht
	{
		public Arbeitsgruppe Gruppe
		{
			get;
			private set;
		}

		public Aufgabe[] Aufgaben
		{
			get;
			private set;
		}

		public RequestAntwortGruppenAufgabenNachricht(Arbeitsgruppe gruppe, Aufgabe[] aufgaben)
		{
			this.Gruppe = gruppe;
			this.Aufgaben = aufgaben;
		}
	}
}
