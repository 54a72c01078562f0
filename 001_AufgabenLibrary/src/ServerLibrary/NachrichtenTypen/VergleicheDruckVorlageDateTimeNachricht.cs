/*
 * Pairs a file date with a DruckvorlageType; both values are fixed at construction and the type is
 * both a client and a server message.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class VergleicheDruckVorlageDateTimeNachricht : IClientNachricht, IServerNachricht
	{
		public DateTime DateiDatum
		{
			get;
			private set;
		}
		
		public DruckvorlageType Type
		{
			get;
			private set;
		}

		public VergleicheDruckVorlageDateTimeNachricht(DateTime dateiDatum, DruckvorlageType type)
		{
			DateiDatum = dateiDatum;
			Type = type;
		}
	}
}
