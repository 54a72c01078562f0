/*
 * Sends one of three server notices, and the constructor picks Type. No argument gives
 * FiveStarWarning, a task gives KarussellaufgabeAngenommen, and an exception gives Fehlerbericht.
 * The property that case does not use stays null.
 */
using System;

using AufgabenLibrary.Library;
using AufgabenLibrary.Properties;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class ServerNachricht : IServerNachricht
	{
		public Aufgabe Aufgabe
		{
			get;
			private set;
		}

		public ServerNachrichtType Type
		{
			get;
			private set;
		}

		public Exception Exception
		{
			get;
			private set;
		}

		public ServerNachricht()
		{
			Aufgabe = null;
			Exception = null;
			Type = ServerNachrichtType.FiveStarWarning;
		}

		public ServerNachricht(Aufgabe aufgabe)
		{
			Aufgabe = aufgabe;
			Exception = null;
			Type = ServerNachrichtType.KarussellaufgabeAngenommen;
		}

		public ServerNachricht(Exception exception)
		{
			Aufgabe = null;
			Exception = exception;
			Type = ServerNachrichtType.Fehlerbericht;
		}
	}
}
