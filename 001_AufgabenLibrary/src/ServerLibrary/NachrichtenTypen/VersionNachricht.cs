/*
 * Carries a version tagged as client, protocol or server version.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class VersionNachricht : IClientNachricht, IServerNachricht
	{
		public enum VersionsType
		{
			ClientVersion,
			ProtokollVersion,
			ServerVersion
		}

		public Version Version
		{
			get; private set;
		}

		public VersionsType Type
		{
			get; private set;
		}

		public VersionNachricht(Version version, VersionsType type)
		{
			// A null version throws ArgumentException rather than ArgumentNullException, so
			// callers that catch only the latter will not catch it.
			this.Version = version ?? throw new ArgumentException("Version cannot be null.", nameof(version));
			Type = type;
		}
	}
}
