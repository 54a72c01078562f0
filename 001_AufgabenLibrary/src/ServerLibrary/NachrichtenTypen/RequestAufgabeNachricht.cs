using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class RequestAufgabeNachricht : IClientNachricht
	{
		public long A_NR
		{
			get;
		}

		public bool IstErledigteAufgabe
		{
			get;
		}

		public RequestAufgabeNachricht(long A_NR, bool istErledigteAufgabe)
		{
			this.A_NR = A_NR;
			IstErledigteAufgabe = istErledigteAufgabe;
		}
	}
}
