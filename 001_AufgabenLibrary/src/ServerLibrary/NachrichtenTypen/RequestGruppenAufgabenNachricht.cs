/*
 * Carries the one work group whose tasks are wanted; the reference is set at construction and
 * read-only afterwards.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	/// <summary>
	/// Fordert alle Gruppenaufgaben für eine bestimmte Arbeitsgruppe an, denen der Nutzer zugehört
	/// </summary>
	[Serializable]
	public sealed class RequestGruppenAufgabenNachricht : IClientNachricht
	{
		public Arbeitsgruppe Gruppe
		{
			get;
			private set;
		}

		public RequestGruppenAufgabenNachricht(Arbeitsgruppe gruppe)
		{
			Gruppe = gruppe;
		}
    }
}
