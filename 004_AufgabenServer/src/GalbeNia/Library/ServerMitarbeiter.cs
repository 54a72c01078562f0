/*
 * Reads, writes and queries one employee's data in a Firebird database, adding to the shared
 * Mitarbeiter type the connection string this needs. Each method opens its own short-lived
 * connection, runs parameterised SQL keyed on USER_ID, and closes it. USER_ID must therefore be
 * set before any keyed call, by the USER_ID constructor, a Login or InsertMitarbeiter.
 * SelectMitarbeiter fills the base properties from PERSONAL and then calls MitgliedschaftenRefresh
 * for the group lists; both Login overloads find the row, reload through that path and stamp
 * LASTONLINE. The points methods add up or list PUNKTE_VERLAUF rows for a date range.
 */
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using System;

namespace GalbeNia.Library
{
    [Serializable]
    sealed class ServerMitarbeiter : AufgabenLibrary.Library.Mitarbeiter
    {
        // Eigenschaften

        private string FbConnectionString { get; set; }

        // Konstruktoren

        public ServerMitarbeiter(string FbConnectionString)
        {
            // Stores only the connection string and reads nothing, so USER_ID is not set here;
            // call Login or InsertMitarbeiter before any keyed query.
            this.FbConnectionString = FbConnectionString;
        }
        public ServerMitarbeiter(string FbConnectionString, int USER_ID)
        {
            this.FbConnectionString = FbConnectionString;
            // USER_ID has to be assigned before SelectMitarbeiter, because every query in that
            // path binds it as the key.
            base.USER_ID = USER_ID;
            SelectMitarbeiter();
        }
        /// <summary>
        /// The given employee goes to the base constructor and no database read happens, so the
        /// object holds exactly the caller's values plus the connection string.
        /// </summary>
        public ServerMitarbeiter(string FbConnectionString, AufgabenLibrary.Library.Mitarbeiter dieserMitarbeiter) : base(dieserMitarbeiter)
        {
            this.FbConnectionString = FbConnectionString;
        }
        /// <summary>
        /// Returns the tasks whose AUFGABE_AN_ID equals USER_ID with target type 'U', plus any task
        /// whose BEARBEITET_USERID is USER_ID, sorted by due date. Assignments with type 'G' come
        /// back only through the BEARBEITET_USERID branch. No matching rows gives an empty list,
        /// never null.
        /// </summary>
        public List<AufgabenLibrary.Library.Aufgabe> GetUserAufgaben()
        {
            List<AufgabenLibrary.Library.Aufgabe> AufgabenListe
                = new List<AufgabenLibrary.Library.Aufgabe>();
            using (var FbCon = new FbConnection(FbConnectionString))
            {
                FbCon.Open();

                string selectCommand = 
                    "SELECT A_NR FROM AUFGABEN WHERE \r\n" +
                    "(AUFGABE_AN_ID = @USER_ID AND AUFGABE_AN_G_ODER_U = 'U') OR BEARBEITET_USERID = @USER_ID ORDER BY AUFGABE_FAELLIG";
                var cmd = new FbCommand(selectCommand, FbCon);
                // One named parameter serves both placeholders in the WHERE clause.
                cmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                var reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // A ServerAufgabe is built for each A_NR while this reader and its connection
                    // are still open. It is then passed to the Aufgabe constructor, so the list
                    // holds Aufgabe instances built from it.
                    var aufgabe = new ServerAufgabe(FbConnectionString, reader.GetInt64(0), true);
                    AufgabenListe.Add(new AufgabenLibrary.Library.Aufgabe(aufgabe));
                }
                FbCon.Close();
            }
            return AufgabenListe;
        }
        /// <summary>
        /// Reloads the base properties from the PERSONAL row for USER_ID and then refreshes the
        /// group lists. If no row matches, the loop body never runs and the properties keep their
        /// previous values, but the group lists are still replaced.
        /// </summary>
        private void SelectMitarbeiter()
        {
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                // FIRST 1 limits the result to one row, so the loop assigns at most once.
                string selectCommand = "SELECT FIRST 1 * FROM PERSONAL WHERE PERS_N_NR = @USERID";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USERID", USER_ID);
                var reader = selectCmd.ExecuteReader();

                while (reader.Read())
                {
                    USERNAME = reader["PERS_A_USERNAME"].ToString();
                    _PASSWORD = reader["PERS_A_PASSWORD"].ToString();
                    EMAIL = reader["PERS_A_EMAIL"].ToString();
                    // Flags are true only when the column text is exactly "1"; a NULL column
                    // becomes DBNull, whose string is empty, so it reads as false.
                    IsAdmin = reader["PERS_L_ADMIN"].ToString() == "1";
                    IsActive = reader["PERS_L_STATUS"].ToString() == "1";
                    // Each numeric or date column is parsed from its text, and a failed parse
                    // leaves the type's default. For example, a NULL STUNDENLOHN gives an empty
                    // string, TryParse fails, and 0 is stored; a NULL LASTONLINE becomes
                    // DateTime.MinValue.
                    DateTime.TryParse(reader["LASTONLINE"].ToString(), out DateTime tryLastonline);
                    LASTONLINE = tryLastonline;
                    float.TryParse(reader["STUNDENLOHN"].ToString(), out float tryStundenlohn);
                    STUNDENLOHN = tryStundenlohn;
                    float.TryParse(reader["MAX_STUNDEN"].ToString(), out float tryMaxStunden);
                    MAX_STUNDEN = tryMaxStunden;
                    int.TryParse(reader["MAX_AUFGABEN"].ToString(), out int tryMaxAufgaben);
                    MAX_AUFGABEN = tryMaxAufgaben;
                    int.TryParse(reader["GUTHABEN"].ToString(), out int tryGuthaben);
                    GUTHABEN = tryGuthaben;
                }
                reader.Close();
                reader.Dispose();
                selectCmd.Dispose();

                conn.Close();
            }

            // Runs after the connection above is closed, so the membership queries use fresh
            // connections.
            MitgliedschaftenRefresh();
        }
        /// <summary>
        /// Public entry point for reloading the current USER_ID's row and group lists.
        /// </summary>
        public void RefreshMitarbeiterdaten()
        {
            SelectMitarbeiter();
        }
        /// <summary>
        /// Builds two lists: the groups the user belongs to (from P_2_PG) and the groups the user
        /// leads (PERSONALGRUPPEN where PG_N_NR_CHEFF matches). Each list replaces the old property
        /// as a whole, so removed memberships do not linger. A PG_ID that fails to parse is added
        /// as 0.
        /// </summary>
        private void MitgliedschaftenRefresh()
        {
            List<int> liste = new List<int>();
            List<int> leiteteListe = new List<int>();

            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                // DISTINCT drops repeated links to the same group; the leader query below has no
                // DISTINCT.
                string selectCommand = "SELECT DISTINCT PG_ID FROM P_2_PG WHERE PERS_N_NR = @USERID";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USERID", USER_ID);
                var reader = selectCmd.ExecuteReader();

                while (reader.Read())
                {
                    int.TryParse(reader["PG_ID"].ToString(), out int PGNR);
                    liste.Add(PGNR);
                }
                reader.Close();
                reader.Dispose();
                selectCmd.Dispose();

                conn.Close();
            }
            GruppenMitgliedschaften = liste;

            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                string selectCommand = "SELECT PG_ID FROM PERSONALGRUPPEN WHERE PG_N_NR_CHEFF = @USERID";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USERID", USER_ID);
                var reader = selectCmd.ExecuteReader();

                while (reader.Read())
                {
                    int.TryParse(reader["PG_ID"].ToString(), out int PGNR);
                    leiteteListe.Add(PGNR);
                }
                reader.Close();
                reader.Dispose();
                selectCmd.Dispose();

                conn.Close();
            }
            IstGruppenChefVon = leiteteListe;
        }
        /// <summary>
        /// Inserts a new PERSONAL row with username, password, email and admin flag, and always
        /// sets PERS_L_STATUS to '1'. The remaining columns get the table's defaults. Group
        /// memberships are not written here, so GruppenZuweisen is a separate call.
        /// </summary>
        public void InsertMitarbeiter()
        {
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                string insertCommand = "INSERT INTO PERSONAL (" +
                    "PERS_A_USERNAME, PERS_A_PASSWORD, PERS_A_EMAIL, PERS_L_ADMIN, PERS_L_STATUS" +
                    ") VALUES (" +
                    "@USERNAME, @PASSWORD, @EMAIL, @ISADMIN, '1') RETURNING PERS_N_NR";

                var insertCmd = new FbCommand(insertCommand, conn);
                insertCmd.Parameters.AddWithValue("@USERNAME", USERNAME);
                insertCmd.Parameters.AddWithValue("@PASSWORD", PASSWORD);
                insertCmd.Parameters.AddWithValue("@EMAIL", EMAIL);
                insertCmd.Parameters.AddWithValue("@ISADMIN", IsAdmin ? "1" : "0");

                // RETURNING hands back the generated key, which becomes USER_ID, so later
                // UpdateMitarbeiter or GruppenZuweisen calls target the new row.
                USER_ID = Convert.ToInt32(insertCmd.ExecuteScalar());

                conn.Close();
            }
        }
        /// <summary>
        /// Returns USERNAME alone, which is null until it is set or loaded.
        /// </summary>
        public override string ToString()
        {
            return USERNAME;
        }
        /// <summary>
        /// Writes every scalar property back to the row with key USER_ID. Booleans are stored as
        /// "1"/"0", matching how SelectMitarbeiter reads them. If no row has that key, nothing
        /// changes and no error is raised. Group links are handled by GruppenZuweisen.
        /// </summary>
        public void UpdateMitarbeiter()
        {
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                string updateCommand = "UPDATE PERSONAL SET PERS_A_USERNAME = @USERNAME, PERS_A_PASSWORD = @PASSWORD, PERS_A_EMAIL = @EMAIL, PERS_L_ADMIN = @IsAdmin, \r\n" +
                    "PERS_L_STATUS = @IsActive, LASTONLINE = @LASTONLINE, STUNDENLOHN = @STUNDENLOHN, MAX_STUNDEN = @MAX_STUNDEN, MAX_AUFGABEN = @MAX_AUFGABEN, GUTHABEN = @GUTHABEN WHERE PERS_N_NR = @USER_ID";

                var updateCmd = new FbCommand(updateCommand, conn);
                updateCmd.Parameters.AddWithValue("@USERNAME", USERNAME);
                updateCmd.Parameters.AddWithValue("@PASSWORD", PASSWORD);
                updateCmd.Parameters.AddWithValue("@EMAIL", EMAIL);
                updateCmd.Parameters.AddWithValue("@IsAdmin", IsAdmin ? "1" : "0");
                updateCmd.Parameters.AddWithValue("@IsActive", IsActive ? "1" : "0");
                // The in-memory LASTONLINE is written, so this replaces whatever timestamp the
                // database holds at that moment.
                updateCmd.Parameters.AddWithValue("@LASTONLINE", LASTONLINE);
                updateCmd.Parameters.AddWithValue("@STUNDENLOHN", STUNDENLOHN);
                updateCmd.Parameters.AddWithValue("@MAX_STUNDEN", MAX_STUNDEN);
                updateCmd.Parameters.AddWithValue("@MAX_AUFGABEN", MAX_AUFGABEN);
                updateCmd.Parameters.AddWithValue("@GUTHABEN", GUTHABEN);
                updateCmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                updateCmd.ExecuteNonQuery();
                updateCmd.Dispose();

                conn.Close();
            }
        }
        /// <summary>
        /// Replaces the user's group links: it first deletes every P_2_PG row for USER_ID, then
        /// inserts one row per id in GruppenMitgliedschaften. An empty list leaves the user in no
        /// group. The delete and the inserts run on separate connections.
        /// </summary>
        public void GruppenZuweisen()
        {
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                string del = "DELETE FROM P_2_PG WHERE PERS_N_NR = @USER_ID";
                var cmdDel = new FbCommand(del, conn);
                cmdDel.Parameters.AddWithValue("@USER_ID", USER_ID);
                cmdDel.ExecuteNonQuery();
                conn.Close();
            }
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                foreach (int GruppenID in GruppenMitgliedschaften)
                {
                    // A new command is built for each group id, and all of them share the one open
                    // connection.
                    string ins = "INSERT INTO P_2_PG (PERS_N_NR, PG_ID) VALUES (@USER_ID, @GRUPPEN_ID)";
                    var cmdIns = new FbCommand(ins, conn);
                    cmdIns.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmdIns.Parameters.AddWithValue("@GRUPPEN_ID", GruppenID);
                    cmdIns.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Looks up the user by name only, with no password check. Both sides are upper-cased, so
        /// "Anna" matches "ANNA". If several rows match, each one overwrites USER_ID and reloads
        /// the data, so the last row read wins. SelectMitarbeiter opens a second connection while
        /// this reader is still open.
        /// </summary>
        public bool Login(string USERNAME)
        {
            bool returnvalue = false;

            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                string selectCommand = "SELECT * FROM PERSONAL WHERE UPPER(PERS_A_USERNAME) = @USERNAME";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USERNAME", USERNAME.ToUpper());
                var reader = selectCmd.ExecuteReader();

                while (reader.Read())
                {
                    USER_ID = reader.GetInt32(reader.GetOrdinal("PERS_N_NR"));
                    SelectMitarbeiter();
                    returnvalue = true;
                }
                reader.Close();
                reader.Dispose();

                conn.Close();
            }

            // LASTONLINE is stamped only after a match, once the lookup connection is closed; on
            // failure, USER_ID and the fields keep their earlier values.
            if (returnvalue) UpdateLastonline();

            USER_EXISTS = returnvalue;
            return returnvalue;
        }
        /// <summary>
        /// Same flow as the name-only overload, but the row must also match the given password.
        /// </summary>
        public bool Login(string USERNAME, string PASSWORD)
        {
            bool returnvalue = false;

            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                // Only the username is upper-cased; the password parameter is passed exactly as
                // given.
                string selectCommand = "SELECT * FROM PERSONAL WHERE UPPER(PERS_A_USERNAME) = @USERNAME AND PERS_A_PASSWORD = @PASSWORD";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USERNAME", USERNAME.ToUpper());
                selectCmd.Parameters.AddWithValue("@PASSWORD", PASSWORD);
                var reader = selectCmd.ExecuteReader();

                while (reader.Read())
                {
                    USER_ID = reader.GetInt32(reader.GetOrdinal("PERS_N_NR"));
                    SelectMitarbeiter();
                    returnvalue = true;
                }
                reader.Close();
                reader.Dispose();

                conn.Close();
            }

            if (returnvalue) UpdateLastonline();

            USER_EXISTS = returnvalue;
            return returnvalue;
        }
        /// <summary>
        /// Sets the in-memory LASTONLINE from this machine's clock, while the row gets the database
        /// server's current_timestamp, so the two values can differ slightly. The property is set
        /// before the UPDATE runs, so it changes even when the conflict below is swallowed. Any
        /// other FbException propagates.
        /// </summary>
        public void UpdateLastonline()
        {
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                base.LASTONLINE = DateTime.Now;
                string updateCommand = "UPDATE PERSONAL SET LASTONLINE = current_timestamp WHERE PERS_N_NR = @USER_ID";
                var updateCmd = new FbCommand(updateCommand, conn);
                updateCmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                try
                {
                    updateCmd.ExecuteNonQuery();
                }
                catch (FbException ex) when (ex.ErrorCode == 335544336)
                {
                    // Update-Konflikt (isc_deadlock): eine andere Verbindung dieses Mitarbeiters schreibt LASTONLINE im selben Augenblick.
                }

                conn.Close();
            }
        }

        // Punkteverlauf

        public int GetPunkte(DateTime Anfang, DateTime Ende)
        {
            string selectCommand;
            int returnvalue = 0;
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                selectCommand = "SELECT SUM(PUNK_N_ANZAHL) FROM PUNKTE_VERLAUF WHERE PUNK_N_PERSNR = @USER_ID AND PUNK_D_ERHALT >= @START_DATE AND CAST(PUNK_D_ERHALT AS DATE) <= @END_DATE";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                selectCmd.Parameters.AddWithValue("@START_DATE", Anfang);
                selectCmd.Parameters.AddWithValue("@END_DATE", Ende.Date);
                // SUM over no rows yields DBNull, which leaves the result at 0.
                if (!(selectCmd.ExecuteScalar() is DBNull))
                    returnvalue = Convert.ToInt32(selectCmd.ExecuteScalar());
            }
            return returnvalue;
        }
        /// <summary>
        /// Counts entries in the same range as GetPunkte, adding 1 for a zero or positive amount
        /// and subtracting 1 for a negative one. For example, entries +5, +3 and -2 give 1 + 1 - 1
        /// = 1. An empty range returns 0.
        /// </summary>
        public int GetAnzahlAufgaben(DateTime Anfang, DateTime Ende)
        {
            string selectCommand;
            int returnvalue = 0;

            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                selectCommand = "SELECT SUM(CASE WHEN PUNK_N_ANZAHL < 0 THEN -1 ELSE 1 END) FROM PUNKTE_VERLAUF WHERE PUNK_N_PERSNR = @USER_ID AND PUNK_D_ERHALT >= @START_DATE AND CAST(PUNK_D_ERHALT AS DATE) <= @END_DATE";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                selectCmd.Parameters.AddWithValue("@START_DATE", Anfang);
                selectCmd.Parameters.AddWithValue("@END_DATE", Ende.Date);
                if (!(selectCmd.ExecuteScalar() is DBNull))
                    returnvalue = Convert.ToInt32(selectCmd.ExecuteScalar());
            }

            return returnvalue;
        }
        /// <summary>
        /// Returns the raw PUNKTE_VERLAUF rows for the same range as GetPunkte, newest first. The
        /// DataTable takes its columns from the query, and an empty range fills no rows.
        /// </summary>
        public DataTable GetPunkteVerlauf(DateTime Anfang, DateTime Ende)
        {
            DataTable returnvalue = new DataTable();

            string selectCommand;
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();

                selectCommand = "SELECT * FROM PUNKTE_VERLAUF WHERE PUNK_N_PERSNR = @USER_ID AND PUNK_D_ERHALT >= @START_DATE AND CAST(PUNK_D_ERHALT AS DATE) <= @END_DATE ORDER BY PUNK_D_ERHALT DESC";
                var selectCmd = new FbCommand(selectCommand, conn);
                selectCmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                selectCmd.Parameters.AddWithValue("@START_DATE", Anfang);
                selectCmd.Parameters.AddWithValue("@END_DATE", Ende.Date);
                FbDataAdapter da = new FbDataAdapter(selectCmd);
                da.Fill(returnvalue);
            }
            return returnvalue;
        }
        /// <summary>
        /// Removes every KOMMENTARE row whose PERS_N_NR equals USER_ID.
        /// </summary>
        private void LöscheKommentare()
        {
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                string del = "DELETE FROM KOMMENTARE WHERE PERS_N_NR = @USERID";
                var cmdDel = new FbCommand(del, conn);
                cmdDel.Parameters.AddWithValue("@USERID", USER_ID);
                cmdDel.ExecuteNonQuery();
                conn.Close();
            }
        }
        /// <summary>
        /// Removes the user's whole points history, so GetPunkte, GetAnzahlAufgaben and
        /// GetPunkteVerlauf afterwards return 0 or an empty table for any range.
        /// </summary>
        private void LöschePunkte()
        {
            using (var conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                string del = "DELETE FROM PUNKTE_VERLAUF WHERE PUNK_N_PERSNR = @USERID";
                var cmdDel = new FbCommand(del, conn);
                cmdDel.Parameters.AddWithValue("@USERID", USER_ID);
                cmdDel.ExecuteNonQuery();
                conn.Close();
            }
        }
    }
}
