/*
 * Stamps ProtokollDaten.ProtokollVersion into the message at the moment it is constructed.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class ProtokollNachricht : IClientNachricht, IServerNachricht
	{
		public Version ProtokollVersion
		{
			get; private set;
		}

		public ProtokollNachricht()
		{
			ProtokollVersion = ProtokollDaten.ProtokollVersion;
		}
	}
}
