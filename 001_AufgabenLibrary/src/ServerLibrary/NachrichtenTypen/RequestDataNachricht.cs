/*
 * Sends an SQL text with optional parameters and an action; Result is filled by library code
 * through its internal setter.
 */
using System;
using System.Data;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public class RequestDataNachricht : IClientNachricht, IServerNachricht
	{
		public string Sql
		{
			get;
			private set;
		}

		/// <summary>
		/// Starts as an empty array, so the two-argument constructor yields zero parameters. The
		/// other constructor replaces it with whatever it receives, null included.
		/// </summary>
		public DatenbankParameter[] Parameters
		{
			get;
			private set;
		} = new DatenbankParameter[0];

		public RequestDataAktion Aktion
		{
			get;
			private set;
		}

		public DataTable Result
		{
			get;
			internal set;
		}

		public RequestDataNachricht(string sql, RequestDataAktion aktion)
		{
			Sql = sql;
			Aktion = aktion;
		}

		public RequestDataNachricht(string sql, DatenbankParameter[] parameters, RequestDataAktion aktion)
		{
			Sql = sql;
			Aktion = aktion;
			Parameters = parameters;
		}
	}
}
