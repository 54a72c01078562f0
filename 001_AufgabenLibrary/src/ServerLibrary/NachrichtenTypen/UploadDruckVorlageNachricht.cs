/*
 * Carries a print template together with its DruckvorlageType; both values are set once in the
 * constructor.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class UploadDruckVorlageNachricht : IClientNachricht, IServerNachricht
	{
		public Druckvorlage Vorlage
		{
			get;
			private set;
		}

		public DruckvorlageType Type
		{
			get;
			private set;
		}

		public UploadDruckVorlageNachricht(Druckvorlage vorlage, DruckvorlageType type)
		{
			this.Vorlage = vorlage;
			this.Type = type;
		}
	}
}
