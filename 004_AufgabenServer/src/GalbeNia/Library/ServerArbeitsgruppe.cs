/*
 * Loads, creates, changes and deletes one work group in a Firebird database. The group's name and
 * chief are stored in PERSONALGRUPPEN, and its member personnel numbers are stored in P_2_PG. The
 * ID constructor reads the group row, resolves the chief's username through ServerMitarbeiter, and
 * then reloads the member list. Each method opens and closes its own connection from the stored
 * connection string, so no connection is kept between calls. The task queries collect A_NR numbers
 * for rows addressed to the group and wrap a ServerAufgabe for each in an Aufgabe.
 */
using System;
using System.Collections.Generic;
using System.Data;

using AufgabenLibrary.Library;

using FirebirdSql.Data.FirebirdClient;

namespace GalbeNia.Library
{
    [Serializable]
    internal sealed class ServerArbeitsgruppe : Arbeitsgruppe
    {
        /// <summary>
        /// Every query here uses this string, and it is also handed on to each ServerMitarbeiter
        /// and ServerAufgabe this class creates.
        /// </summary>
        string FbConnectionString { get; set; }

        /// <summary>
        /// Static, so one lock object is shared by all instances in the process and they take turns
        /// at the insert.
        /// </summary>
        static readonly object insertSperre = new object();
        
        public ServerArbeitsgruppe(string FbConnectionString, int GRUPPEN_ID)
        {
            this.FbConnectionString = FbConnectionString;

            // GRUPPEN_ID must be assigned before SelectArbeitsgruppe runs, because both of its
            // queries bind it as a parameter.
            this.GRUPPEN_ID = GRUPPEN_ID;
            this.SelectArbeitsgruppe();
        }

        /// <summary>
        /// konstruktor zum export von arbeitsgruppe zu serverarbeitsgruppe
        /// </summary>
        public ServerArbeitsgruppe(string FbConnectionString, Arbeitsgruppe dieseArbeitsgruppe): base(dieseArbeitsgruppe)
        {
            // This constructor runs no query of its own, so GRUPPEN_ID and the other values come
            // only from the object passed in.
            this.FbConnectionString = FbConnectionString;
        }

        /// <summary>
        /// Holt sich die Objekte der Mitgliedsmitarbeiter
        /// </summary>
        public MitarbeiterCollection GetMitarbeiters()
        {
            List<Mitarbeiter> mitarbeiterList = new List<Mitarbeiter>();
            // Each member ID builds one ServerMitarbeiter, so a group with five members creates
            // five of them before the collection is returned.
            foreach (int USER_ID in this.Mitglieder)
            {
                var localMitarbeiter = new ServerMitarbeiter(FbConnectionString, USER_ID);
                mitarbeiterList.Add(new Mitarbeiter(localMitarbeiter));
            }
            return new MitarbeiterCollection(mitarbeiterList);
        }

        void SelectArbeitsgruppe()
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // FIRST 1 keeps at most one row. The LEFT OUTER JOIN keeps the group row even when
                // no PERSONAL row matches the chief number.
                string sqlQuery = @"SELECT FIRST 1 PERSONALGRUPPEN.PG_NAME, PERSONALGRUPPEN.PG_N_NR_CHEFF,
                    PERSONAL.PERS_A_USERNAME FROM PERSONALGRUPPEN
                    LEFT OUTER JOIN PERSONAL ON PERSONALGRUPPEN.PG_N_NR_CHEFF = PERSONAL.PERS_N_NR
                    WHERE PG_ID = @GRUPPEN_ID";
                using (FbCommand cmd = new FbCommand(sqlQuery, conn))
                {
                    cmd.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                    FbDataReader reader = cmd.ExecuteReader();
                    // If no group has this ID, the loop body never runs and the name and chief
                    // fields keep their earlier values. The members are still reloaded afterwards.
                    while (reader.Read())
                    {
                        this.GRUPPEN_NAME = reader["PG_NAME"].ToString();
                        // A NULL chief column turns into an empty string, which TryParse maps to
                        // 0, so a ServerMitarbeiter is then built for ID 0.
                        int.TryParse(reader["PG_N_NR_CHEFF"].ToString(), out int GRUPPENCHEF_ID);
                        this.GRUPPENCHEF_ID = GRUPPENCHEF_ID;
                        ServerMitarbeiter localMitarbeiter = new ServerMitarbeiter(FbConnectionString, this.GRUPPENCHEF_ID);
                        this.GRUPPENCHEF_NAME = localMitarbeiter.USERNAME;
                    }
                    conn.Close();
                }
            }
            // Runs after the group connection is disposed, and opens a separate connection of its
            // own.
            this.MitgliederRefresh();
        }

        public void MitgliederRefresh()
        {
            // Results collect in a new list and replace Mitglieder only at the end, so an
            // exception during the query leaves the old member list in place.
            List<int> Mitglieder = new List<int>();
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // DISTINCT turns repeated links of the same person into one entry, e.g. two rows
                // for person 12 give the single ID 12.
                string sqlSelect = @"SELECT DISTINCT PERS_N_NR FROM P_2_PG WHERE PG_ID = @GRUPPEN_ID";
                using (FbCommand cmd = new FbCommand(sqlSelect, conn))
                {
                    cmd.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                    FbDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // A direct cast, so a NULL or a value that is not boxed as Int32 throws
                        // instead of being skipped.
                        Mitglieder.Add((int)reader["PERS_N_NR"]);
                    }
                    conn.Close();
                }
            }
            this.Mitglieder = Mitglieder;
        }

        public override string ToString()
        {
            return this.GRUPPEN_NAME;
        }

        /// <summary>
        /// Setzt den Gruppenchef für diese Arbeitsgruppe
        /// </summary>
        /// <param name="USER_ID">Mitarbeiter-ID</param>
        public void SetGruppenchef(int USER_ID)
        {
            // The username is looked up before any field changes.
            ServerMitarbeiter localMitarbeiter = new ServerMitarbeiter(FbConnectionString, USER_ID);
            // The fields are set before the UPDATE runs, so an exception from the database leaves
            // this object already holding the new chief.
            this.GRUPPENCHEF_ID = USER_ID;
            this.GRUPPENCHEF_NAME = localMitarbeiter.USERNAME;
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                string sqlUpdate = @"UPDATE PERSONALGRUPPEN SET PG_N_NR_CHEFF = @USERID WHERE PG_ID = @GRUPPEN_ID";
                using (FbCommand cmd = new FbCommand(sqlUpdate, conn))
                {
                    cmd.Parameters.AddWithValue("@USERID", this.GRUPPENCHEF_ID);
                    cmd.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
                conn.Close();
            }
        }

        public void InsertArbeitsgruppe()
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // The new PG_ID is MAX(PG_ID) + 1, e.g. existing IDs 3 and 7 give 8, and 1 in an
                // empty table; RETURNING hands it back so GRUPPEN_ID matches the stored row. Inserts
                // run one at a time (insertSperre), so two of them cannot compute the same value.
                string sqlInsert = @"INSERT INTO PERSONALGRUPPEN(PG_ID, PG_NAME, PG_N_NR_CHEFF)
                                    VALUES((SELECT COALESCE(MAX(PG_ID), 0) + 1 FROM PERSONALGRUPPEN), @GRUPPEN_NAME, @GRUPPENCHEF_ID) RETURNING PG_ID";
                using (FbCommand cmd = new FbCommand(sqlInsert, conn))
                {
                    // The current GRUPPEN_ID is not sent, because the statement derives the new ID
                    // itself.
                    cmd.Parameters.AddWithValue("@GRUPPEN_NAME", this.GRUPPEN_NAME);
                    cmd.Parameters.AddWithValue("@GRUPPENCHEF_ID", this.GRUPPENCHEF_ID);

                    object scalar;
                    lock (insertSperre)
                        scalar = cmd.ExecuteScalar();
                    
                    // Replaces whatever GRUPPEN_ID the object held before with the ID that
                    // RETURNING reports.
                    this.GRUPPEN_ID = Convert.ToInt32(scalar);
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Writes the name and the chief to the row with GRUPPEN_ID. If no such row exists, nothing
        /// changes and no error is raised, because the affected row count is not checked.
        /// </summary>
        public void UpdateArbeitsgruppe()
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                string sqlUpdate = @"UPDATE PERSONALGRUPPEN SET PG_NAME = @GRUPPEN_NAME, PG_N_NR_CHEFF = @GRUPPENCHEF_ID
                                    WHERE PG_ID = @GRUPPEN_ID";
                using (FbCommand cmd = new FbCommand(sqlUpdate, conn))
                {
                    cmd.Parameters.AddWithValue("@GRUPPEN_NAME", this.GRUPPEN_NAME);
                    cmd.Parameters.AddWithValue("@GRUPPENCHEF_ID", this.GRUPPENCHEF_ID);
                    cmd.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Holt sich alle Gruppenaufgaben die diese Gruppe bekommen hat.
        /// Uebernimmt auch alle Subitems.
        /// </summary>
        public List<Aufgabe> GetGruppenaufgaben()
        {
            List<Aufgabe> Gruppenaufgaben = new List<Aufgabe>();
            // All rows are buffered in the DataTable and the connection is closed before any
            // ServerAufgabe is built.
            DataTable dataTable = new DataTable();
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // 'G' marks a task addressed to a group, so AUFGABE_AN_ID is matched against the
                // group ID.
                string sqlGetUnerledigt = @"SELECT A_NR FROM AUFGABEN WHERE AUFGABE_AN_G_ODER_U='G' AND AUFGABE_AN_ID = @GRUPPEN_ID";
                using (FbCommand cmd = new FbCommand(sqlGetUnerledigt, conn))
                {
                    cmd.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                    FbDataAdapter dataAdapter = new FbDataAdapter(cmd);
                    dataAdapter.Fill(dataTable);
                    conn.Close();
                }
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // An A_NR that fails to parse becomes 0 and is still loaded as task 0.
                long.TryParse(dataRow["A_NR"].ToString(), out long A_NR);
                ServerAufgabe localAufgabe = new ServerAufgabe(FbConnectionString, A_NR, true);
                Gruppenaufgaben.Add(new Aufgabe(localAufgabe));
            }
            return Gruppenaufgaben;
        }

        /// <summary>
        /// Holt sich alle erledigten Gruppenaufgaben die diese Gruppe bekommen hat.
        /// Hinweis: Die Gruppe erledigt aber selber nicht.
        /// Uebernimmt auch alle Subitems.
        /// </summary>
        public List<Aufgabe> GetErledigteGruppenaufgaben()
        {
            // Same flow as GetGruppenaufgaben, but it reads AUFGABEN_ERLEDIGT instead of AUFGABEN.
            List<Aufgabe> Gruppenaufgaben = new List<Aufgabe>();
            DataTable dataTable = new DataTable();
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                string sqlGetErledigt = @"SELECT A_NR FROM AUFGABEN_ERLEDIGT WHERE AUFGABE_AN_G_ODER_U='G' AND AUFGABE_AN_ID = @GRUPPEN_ID";
                using (FbCommand cmd = new FbCommand(sqlGetErledigt, conn))
                {
                    cmd.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                    FbDataAdapter dataAdapter = new FbDataAdapter(cmd);
                    dataAdapter.Fill(dataTable);
                    conn.Close();
                }
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                long.TryParse(dataRow["A_NR"].ToString(), out long A_NR);
                ServerAufgabe localAufgabe = new ServerAufgabe(FbConnectionString, A_NR, true);
                Gruppenaufgaben.Add(new Aufgabe(localAufgabe));
            }
            return Gruppenaufgaben;
        }

        /// <summary>
        /// Löscht die Arbeitsgruppe auf dem Server
        /// </summary>
        /// <returns>gibt true zurück, wenn die Operation erfolgreich war</returns>
        public bool DeleteArbeitsgruppe()
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                // Any exception from opening the connection or from either delete is turned into
                // false. The two deletes run without a shared transaction, so a failure in the
                // second one leaves the group row already removed.
                try
                {
                    conn.Open();
                    string sqlDelete1 = @"DELETE FROM PERSONALGRUPPEN WHERE PG_ID = @GRUPPEN_ID";
                    using (FbCommand cmd1 = new FbCommand(sqlDelete1, conn))
                    {
                        cmd1.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                        cmd1.ExecuteNonQuery();
                    }
                    // Removes every member link of the group from P_2_PG after the group row
                    // itself is gone.
                    string sqlDelete2 = @"DELETE FROM P_2_PG WHERE PG_ID = @GRUPPEN_ID";
                    using (FbCommand cmd2 = new FbCommand(sqlDelete2, conn))
                    {
                        cmd2.Parameters.AddWithValue("@GRUPPEN_ID", this.GRUPPEN_ID);
                        cmd2.ExecuteNonQuery();
                    }
                    conn.Close();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
