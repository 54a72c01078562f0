/*
 * Reports whether an edit request on a task is allowed and echoes the requested action. The id of
 * the user currently editing comes either from the four-argument constructor or later through
 * SetBearbeitetId.
 */
using System;

using AufgabenLibrary.Library;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class BearbeitenStatusNachricht : IServerNachricht
	{
		public Aufgabe Aufgabe
		{
			get;
			private set;
		}

		public bool DarfBearbeiten
		{
			get;
			private set;
		}

		public int WirdBearbeitetVonUserId
		{
			get;
			private set;
		}

		public BearbeitenAktion AnfrageAktion
		{
			get;
			private set;
		}

		/// <summary>
		/// Leaves WirdBearbeitetVonUserId at 0 until SetBearbeitetId is called.
		/// </summary>
		public BearbeitenStatusNachricht(Aufgabe aufgabe, bool darfBearbeiten, BearbeitenAktion anfrageAktion)
		{
			Aufgabe = aufgabe;
			DarfBearbeiten = darfBearbeiten;
			AnfrageAktion = anfrageAktion;
		}

		public BearbeitenStatusNachricht(Aufgabe aufgabe, bool darfBearbeiten, BearbeitenAktion anfrageAktion, int bearbeitetUserId)
		{
			Aufgabe = aufgabe;
			DarfBearbeiten = darfBearbeiten;
			AnfrageAktion = anfrageAktion;
			WirdBearbeitetVonUserId = bearbeitetUserId;
		}

		public void SetBearbeitetId(int wirdBearbeitetVonUserId)
		{
			WirdBearbeitetVonUserId = wirdBearbeitetVonUserId;
		}
	}
}
