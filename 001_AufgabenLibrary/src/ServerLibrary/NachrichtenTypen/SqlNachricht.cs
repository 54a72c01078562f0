/*
 * Wraps one SQL text in a serializable client message.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class SqlNachricht : IClientNachricht
	{
		public string Sql
		{
			get;
			set;
		}

		public SqlNachricht(string sql)
		{
			// Stored as given, with no check, including null.
			Sql = sql;
		}
	}
}
