/*
 * Asks for task A_NR and marks whether it is an active one; both properties are get-only and set
 * in the constructor.
 */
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

		public bool IstAktiveAufgabe
		{
			get;
		}

		public RequestAufgabeNachricht(long A_NR, bool istAktiveAufgabe)
		{
			this.A_NR = A_NR;
			IstAktiveAufgabe = istAktiveAufgabe;
		}
	}
}
