/*
 * Builds a login request that also records the machine name and the protocol version current at
 * construction.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class LoginNachricht : IClientNachricht
	{
		public string Username
		{
			get;
			private set;
		}

		private string _passwort = "";
		public string Passwort
		{
			get
			{
				return _passwort;
			}
			private set
			{
				// Stores the result of Hilfsklassen.GetSHA1 instead of the given text, so the
				// getter returns that result, not the text passed in.
				_passwort = Hilfsklassen.GetSHA1(value);
			}
		}

		public bool IsDomainLogin
		{
			get;
			private set;
		}

		public string PcName
		{
			get;
			private set;
		}

		public Version ProtokollVersion
		{
			get;
			private set;
		}

		public LoginNachricht(string username, string passwort, bool isDomainLogin = false)
		{
			// For a domain login the username argument is ignored and Environment.UserName of the
			// running process is used instead.
			if (isDomainLogin)
			{
				Username = Environment.UserName;
			}
			else
			{
				Username = username;
			}
			Passwort = passwort;
			IsDomainLogin = isDomainLogin;
			PcName = Environment.MachineName;
			ProtokollVersion = ProtokollDaten.ProtokollVersion;
		}
	}
}
