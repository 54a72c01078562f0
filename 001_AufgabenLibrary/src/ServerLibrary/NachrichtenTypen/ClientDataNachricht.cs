/*
 * Bundles named byte blobs in FileData; the dictionary reference is fixed, but it starts empty and
 * callers fill it.
 */
using System;
using System.Collections.Generic;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class ClientDataNachricht : IServerNachricht, IClientNachricht
	{
		public Dictionary<string, byte[]> FileData { get; } = new Dictionary<string, byte[]>();
	}
}
