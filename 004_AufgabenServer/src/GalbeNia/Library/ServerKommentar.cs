/*
 * Writes and deletes one comment row in the Firebird table KOMMENTARE, each call on its own
 * connection, with the field values taken from the Kommentar passed to the constructor.
 */
using System;

using AufgabenLibrary.Library;

using FirebirdSql.Data.FirebirdClient;

namespace GalbeNia.Library
{
    /// <summary>
    /// Ein Kommentar mit seiner Zeile in KOMMENTARE.
    /// </summary>
    [Serializable]
    internal sealed class ServerKommentar : Kommentar
    {
        string FbConnectionString { get; set; }

        public ServerKommentar(string FbConnectionString, Kommentar dieserKommentar) : base(dieserKommentar)
        {
            this.FbConnectionString = FbConnectionString;
        }

        /// <summary>
        /// Legt den Kommentar mit dem aktuellen Zeitpunkt an; die neue ID kommt aus GEN_KOMMENTARE_ID.
        /// </summary>
        public void InsertKommentar()
        {
            // Set in memory first, so the object and the new row carry the same timestamp.
            KOMMENTAR_DATUM = DateTime.Now;
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // The USER_ID property is stored in the column PERS_N_NR; the generator supplies
                // the new KOMMENTAR_ID, which RETURNING hands back.
                string sqlInsert = @"INSERT INTO KOMMENTARE (KOMMENTAR_ID, PERS_N_NR, A_NR, KOMMENTAR, KOMMENTAR_DATUM)
                                    VALUES (GEN_ID(GEN_KOMMENTARE_ID, 1), @USER_ID, @A_NR, @KOMMENTAR, @KOMMENTAR_DATUM) RETURNING KOMMENTAR_ID";
                using (FbCommand cmd = new FbCommand(sqlInsert, conn))
                {
                    cmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd.Parameters.AddWithValue("@A_NR", A_NR);
                    cmd.Parameters.AddWithValue("@KOMMENTAR", KOMMENTAR);
                    cmd.Parameters.AddWithValue("@KOMMENTAR_DATUM", KOMMENTAR_DATUM);
                    KOMMENTAR_ID = Convert.ToInt64(cmd.ExecuteScalar());
                }
                conn.Close();
            }
            KOMMENTAR_EXISTIERT = true;
        }

        public void DeleteKommentar()
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand("DELETE FROM KOMMENTARE WHERE KOMMENTAR_ID = @KOMMENTAR_ID", conn))
                {
                    cmd.Parameters.AddWithValue("@KOMMENTAR_ID", KOMMENTAR_ID);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            // Cleared even when no row had this KOMMENTAR_ID.
            KOMMENTAR_EXISTIERT = false;
        }
    }
}
