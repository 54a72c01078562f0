/*
 * Reads and writes time-tracking rows in the Firebird table AUFGABEN_ZEIT. Two static lookups
 * build a Zeiterfassung from a row, either by its Z_IDX or as the open entry of one person. The
 * instance methods wrap a Zeiterfassung sent by the client, pass its fields as command parameters,
 * and the start, stop and backfill methods set its id and status flags afterwards. Each method
 * opens and closes its own connection from ServerHilfsklasse.FBConnectionString. A normal flow is
 * StarteZeiterfassung, which stores the new Z_IDX in the wrapped object, followed by
 * StoppeZeiterfassung on that same object.
 */
using System;

using AufgabenLibrary.Library;
using AufgabenServer;

using FirebirdSql.Data.FirebirdClient;

namespace GalbeNia.Library
{
	[Serializable]
	internal sealed class ServerZeiterfassung
	{
		#region VARIABLES
		/// <summary>
		/// The client's record that every instance method reads its parameters from;
		/// StarteZeiterfassung, StoppeZeiterfassung and ZeitNachtragen also set its Z_IDX and
		/// status flags.
		/// </summary>
		private readonly Zeiterfassung ClientZeiterfassung;
		#endregion

		#region METHODS
		/// <summary>
		/// Always returns an object with Z_IDX already set, even when no row matches. In that case
		/// ZEITERFASSUNG_EXISTIERT is never set to true, so callers must check it. If several rows
		/// matched, the last one read would win.
		/// </summary>
		internal static Zeiterfassung GetZeiterfassungById(long Z_IDX)
		{
			Zeiterfassung SearchedZeiterfassung = new Zeiterfassung();
			SearchedZeiterfassung.Z_IDX = Z_IDX;

			using (FbConnection fbcon = new FbConnection(ServerHilfsklasse.FBConnectionString))
			{
				using (FbCommand fbcom = new FbCommand())
				{
					fbcom.Connection = fbcon;
					fbcom.CommandText = "SELECT * FROM AUFGABEN_ZEIT WHERE Z_IDX = @ZEITID";
					fbcom.Parameters.AddWithValue("@ZEITID", Z_IDX);

					fbcon.Open();

					FbDataReader reader = fbcom.ExecuteReader();

					while (reader.Read())
					{
						DateTime anfangszeit;
						
						// A value that cannot be parsed leaves the default: DateTime.MinValue for
						// dates and 0 for numbers. A DBNull field turns into an empty string and
						// also ends up as the default.
						DateTime.TryParse(reader["ANFANGSZEIT"].ToString(), out anfangszeit);

						int persNNr;
						int.TryParse(reader["PERS_N_NR"].ToString(), out persNNr);
						long aNr;
						long.TryParse(reader["A_NR"].ToString(), out aNr);
						

						// A NULL ENDZEIT marks a running entry, stored as default DateTime
						// (01.01.0001) plus the active flag. For a finished entry,
						// ZEITERFASSUNG_IST_AKTIV is not touched and keeps whatever the new object
						// holds.
						if (reader["ENDZEIT"] == null || reader["ENDZEIT"] == DBNull.Value)
						{
							SearchedZeiterfassung.ENDZEIT = new DateTime();
							SearchedZeiterfassung.ZEITERFASSUNG_IST_AKTIV = true;
						}
						else
						{
							DateTime endZeit;
							DateTime.TryParse(reader["ENDZEIT"].ToString(), out endZeit);
							SearchedZeiterfassung.ENDZEIT = endZeit;
						}

						SearchedZeiterfassung.PERS_N_NR = persNNr;
						SearchedZeiterfassung.A_NR = aNr;
						SearchedZeiterfassung.UNTERSCHRIFTNAME = reader["UNTERSCHRIFTNAME"].ToString();
						SearchedZeiterfassung.NOTIZ = reader["NOTIZ"].ToString();

						SearchedZeiterfassung.ZEITERFASSUNG_EXISTIERT = true;
						SearchedZeiterfassung.ANFANGSZEIT = anfangszeit;
					}

					fbcon.Close();
				}
			}
			return SearchedZeiterfassung;
		}

		/// <summary>
		/// Treats an entry as open when ENDZEIT is NULL or equals the literal 01.01.0001 00:00:00,
		/// the same value a default DateTime gives. FIRST 1 limits the result to one row. Returns
		/// null when the person has no open entry.
		/// </summary>
		internal static Zeiterfassung GetCurrentZeiterfassungForPersonal(int userId)
		{
			bool erfasserExists = false;

			Zeiterfassung currentZeiterfassung = new Zeiterfassung();

			string sqlQuery = "SELECT FIRST 1 * FROM AUFGABEN_ZEIT WHERE PERS_N_NR = @USERID AND (ENDZEIT IS NULL OR ENDZEIT = '01.01.0001 00:00:00')";

			using (FbConnection fbconn = new FbConnection(ServerHilfsklasse.FBConnectionString))
			{
				fbconn.Open();
				FbCommand fbcommand = new FbCommand(sqlQuery, fbconn);
				fbcommand.Parameters.AddWithValue("@USERID", userId);

				FbDataReader reader = fbcommand.ExecuteReader();

				while (reader.Read())
				{
					long zIdx;
					long aNr;
					DateTime anfangszeit;
					DateTime endzeit;

					long.TryParse(reader["Z_IDX"].ToString(), out zIdx);
					long.TryParse(reader["A_NR"].ToString(), out aNr);

					DateTime.TryParse(reader["ANFANGSZEIT"].ToString(), out anfangszeit);
					// A NULL ENDZEIT becomes an empty string, so TryParse fails and endzeit is
					// DateTime.MinValue. Both open forms therefore reach the caller as the same
					// value.
					DateTime.TryParse(reader["ENDZEIT"].ToString(), out endzeit);

					currentZeiterfassung.ENDZEIT = endzeit;
					currentZeiterfassung.NOTIZ = reader["NOTIZ"].ToString();

					currentZeiterfassung.Z_IDX = zIdx;
					currentZeiterfassung.A_NR = aNr;
					// Set from the argument rather than the row, because the query already
					// filtered on PERS_N_NR.
					currentZeiterfassung.PERS_N_NR = userId;
					currentZeiterfassung.ANFANGSZEIT = anfangszeit;
					currentZeiterfassung.ZEITERFASSUNG_IST_AKTIV = true;

					erfasserExists = true;
				}

				fbconn.Close();
			}
			return erfasserExists ? currentZeiterfassung : null;
		}

		/// <summary>
		/// Instance methods act on this object; the constructor only stores it.
		/// </summary>
		public ServerZeiterfassung(ref Zeiterfassung clientZeiterfassung)
		{
			ClientZeiterfassung = clientZeiterfassung;
		}

		/// <summary>
		/// Overwrites the start, end, person and note of row Z_IDX with the client's values. A_NR
		/// and the signature columns stay as they are. If no row has that Z_IDX, nothing changes
		/// and no error is raised.
		/// </summary>
		internal void KorrigiereZeiterfassung()
		{
			string sqlQuery = @"UPDATE AUFGABEN_ZEIT SET
                        ANFANGSZEIT = @ANFANGSZEIT,
                        ENDZEIT = @ENDZEIT,
                        PERS_N_NR = @PERS_N_NR,
                        NOTIZ = @NOTIZ 
                        WHERE Z_IDX = @Z_IDX";

			using (FbConnection fbcon = new FbConnection(ServerHilfsklasse.FBConnectionString))
			{
				fbcon.Open();
				FbCommand fbcom = new FbCommand(sqlQuery, fbcon);
				fbcom.Parameters.AddWithValue("@ANFANGSZEIT", ClientZeiterfassung.ANFANGSZEIT);
				fbcom.Parameters.AddWithValue("@ENDZEIT", ClientZeiterfassung.ENDZEIT);
				fbcom.Parameters.AddWithValue("@PERS_N_NR", ClientZeiterfassung.PERS_N_NR);
				fbcom.Parameters.AddWithValue("@NOTIZ", ClientZeiterfassung.NOTIZ);
				fbcom.Parameters.AddWithValue("@Z_IDX", ClientZeiterfassung.Z_IDX);

				fbcom.ExecuteNonQuery();

				fbcon.Close();
			}
		}

        /// <summary>
        /// Changes only NOTIZ of row Z_IDX; every other column stays as it is.
        /// </summary>
        internal void UpdateNotiz()
        {
            string sqlQuery = @"UPDATE AUFGABEN_ZEIT SET
                        NOTIZ = @NOTIZ 
                        WHERE Z_IDX = @Z_IDX";

            using (FbConnection fbcon = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                fbcon.Open();
                FbCommand fbcom = new FbCommand(sqlQuery, fbcon);
                fbcom.Parameters.AddWithValue("@NOTIZ", ClientZeiterfassung.NOTIZ);
                fbcom.Parameters.AddWithValue("@Z_IDX", ClientZeiterfassung.Z_IDX);

                fbcom.ExecuteNonQuery();

                fbcon.Close();
            }
        }

        /// <summary>
        /// Z_IDX must still be 0, which is the state of an object that has not been saved yet. Any
        /// other value throws before the database is touched. Only person, task and start are
        /// inserted. RETURNING Z_IDX makes ExecuteScalar return the generated key, which is cast to
        /// long.
        /// </summary>
        internal long StarteZeiterfassung()
		{
			if (ClientZeiterfassung.Z_IDX != 0)
				throw new ArgumentException("Die Zeiterfassung konnte nicht gestartet werden, da bereits eine Zeiterfassung für die Aufgabe läuft.");

			long zeiterfassungsIdx = 0; 
			string sqlQuery = "INSERT INTO AUFGABEN_ZEIT(PERS_N_NR, A_NR, ANFANGSZEIT) VALUES(@PERS_N_NR, @A_NR, @ANFANGSZEIT) RETURNING Z_IDX";

			using (FbConnection fbcon = new FbConnection(ServerHilfsklasse.FBConnectionString))
			{
				fbcon.Open();
				FbCommand fbcom = new FbCommand(sqlQuery, fbcon);
				fbcom.Parameters.AddWithValue("@PERS_N_NR", ClientZeiterfassung.PERS_N_NR);
				fbcom.Parameters.AddWithValue("@A_NR", ClientZeiterfassung.A_NR);
				fbcom.Parameters.AddWithValue("@ANFANGSZEIT", ClientZeiterfassung.ANFANGSZEIT);

				zeiterfassungsIdx = (long)fbcom.ExecuteScalar();
				fbcon.Close();
			}

			// Writing the new id back lets a later StoppeZeiterfassung on the same object pass its
			// Z_IDX check.
			ClientZeiterfassung.ZEITERFASSUNG_EXISTIERT = true;
			ClientZeiterfassung.ZEITERFASSUNG_IST_AKTIV = true;
			ClientZeiterfassung.Z_IDX = zeiterfassungsIdx;

			return zeiterfassungsIdx;
		}

		internal void StoppeZeiterfassung()
		{
			// Needs an entry that has been started, meaning Z_IDX is not 0.
			if (ClientZeiterfassung.Z_IDX == 0)
				throw new ArgumentException("Die Zeiterfassung konnte nicht gestoppt werden, da noch keine Zeiterfassung gestartet wurde.");

			string sqlQuery = @"UPDATE AUFGABEN_ZEIT SET
                        ENDZEIT = @ENDZEIT,
                        UNTERSCHRIFT = @UNTERSCHRIFT, 
                        UNTERSCHRIFTNAME = @UNTERSCHRIFTNAME,
                        UNTERSCHRIFTZEIT = @UNTERSCHRIFTZEIT, 
                        NOTIZ = @NOTIZ 
                        WHERE Z_IDX = @Z_IDX";

			using (FbConnection fbcon = new FbConnection(ServerHilfsklasse.FBConnectionString))
			{
				fbcon.Open();
				FbCommand fbcom = new FbCommand(sqlQuery, fbcon);
				fbcom.Parameters.AddWithValue("@ENDZEIT", ClientZeiterfassung.ENDZEIT);
				// An empty signature is stored as NULL. UNTERSCHRIFT must not be null, because
				// reading Length on null throws.
				if (ClientZeiterfassung.UNTERSCHRIFT.Length == 0)
					fbcom.Parameters.AddWithValue("@UNTERSCHRIFT", DBNull.Value);
				else
					fbcom.Parameters.AddWithValue("@UNTERSCHRIFT", ClientZeiterfassung.UNTERSCHRIFT);
				fbcom.Parameters.AddWithValue("@UNTERSCHRIFTNAME", ClientZeiterfassung.UNTERSCHRIFTNAME);
				// A default DateTime means no signature time and is written as NULL.
				if (ClientZeiterfassung.UNTERSCHRIFTZEIT == new DateTime())
					fbcom.Parameters.AddWithValue("@UNTERSCHRIFTZEIT", DBNull.Value);
				else
					fbcom.Parameters.AddWithValue("@UNTERSCHRIFTZEIT", ClientZeiterfassung.UNTERSCHRIFTZEIT);
				fbcom.Parameters.AddWithValue("@NOTIZ", ClientZeiterfassung.NOTIZ);
				fbcom.Parameters.AddWithValue("@Z_IDX", ClientZeiterfassung.Z_IDX);

				fbcom.ExecuteNonQuery();

				fbcon.Close();
			}
			// Reached only if the update did not throw, so a database error leaves the flag
			// unchanged.
			ClientZeiterfassung.ZEITERFASSUNG_IST_AKTIV = false;
		}

		/// <summary>
		/// Inserts a finished past entry in one statement and returns its new Z_IDX. As in
		/// StarteZeiterfassung, Z_IDX must be 0. Unlike StoppeZeiterfassung, it passes the
		/// signature and signature time as they are, with no mapping to NULL.
		/// </summary>
		internal long ZeitNachtragen()
		{
			if (ClientZeiterfassung.Z_IDX != 0)
				throw new ArgumentException("Es kann keine Zeit für eine eine bereits existierenden Eintrag nachgetragen werden.");

			long zeiterfassungsIdx = 0;

			string sqlQuery = @"INSERT INTO AUFGABEN_ZEIT 
                        (A_NR, PERS_N_NR, ANFANGSZEIT, ENDZEIT, UNTERSCHRIFT, UNTERSCHRIFTNAME, UNTERSCHRIFTZEIT, NOTIZ) 
                        VALUES(@A_NR, @PERS_N_NR, @ANFANGSZEIT, @ENDZEIT, @UNTERSCHRIFT, @UNTERSCHRIFTNAME, @UNTERSCHRIFTZEIT, @NOTIZ) 
                        RETURNING Z_IDX";

			using (FbConnection fbcon = new FbConnection(ServerHilfsklasse.FBConnectionString))
			{
				fbcon.Open();
				FbCommand fbcom = new FbCommand(sqlQuery, fbcon);
				fbcom.Parameters.AddWithValue("@A_NR", ClientZeiterfassung.A_NR);
				fbcom.Parameters.AddWithValue("@PERS_N_NR", ClientZeiterfassung.PERS_N_NR);
				fbcom.Parameters.AddWithValue("@ANFANGSZEIT", ClientZeiterfassung.ANFANGSZEIT);
				fbcom.Parameters.AddWithValue("@ENDZEIT", ClientZeiterfassung.ENDZEIT);
				fbcom.Parameters.AddWithValue("@UNTERSCHRIFT", ClientZeiterfassung.UNTERSCHRIFT);
				fbcom.Parameters.AddWithValue("@UNTERSCHRIFTNAME", ClientZeiterfassung.UNTERSCHRIFTNAME);
				fbcom.Parameters.AddWithValue("@UNTERSCHRIFTZEIT", ClientZeiterfassung.UNTERSCHRIFTZEIT);
				fbcom.Parameters.AddWithValue("@NOTIZ", ClientZeiterfassung.NOTIZ);

				zeiterfassungsIdx = (long)fbcom.ExecuteScalar();
				fbcon.Close();
			}

			ClientZeiterfassung.ZEITERFASSUNG_EXISTIERT = true;
			// The entry already has its end time, so it is not a running timer.
			ClientZeiterfassung.ZEITERFASSUNG_IST_AKTIV = false;
			// Storing the generated key in the object lets later KorrigiereZeiterfassung or
			// UpdateNotiz calls address the new row.
			ClientZeiterfassung.Z_IDX = zeiterfassungsIdx;
			return zeiterfassungsIdx;
		}
		#endregion
	}
}
