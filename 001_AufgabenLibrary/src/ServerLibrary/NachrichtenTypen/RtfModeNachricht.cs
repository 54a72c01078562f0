/*
 * Switches RTF mode on or off through one flag fixed at construction.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class RtfModeNachricht : IClientNachricht, IServerNachricht
	{
		public bool EnableRtf
		{
			get;
		}

		public RtfModeNachricht(bool enableRtf)
		{
			EnableRtf = enableRtf;
		}
	}
}
