/*
 * Reads and writes customer rows in the KUNDEN table of a Firebird database. Each method opens its
 * own connection from ServerHilfsklasse.FBConnectionString, so no state is kept between calls.
 * Lookups and the insert use single statements. KundeKannGelöschtWerden counts billable time
 * entries for a customer across open and finished tasks. DeleteKunde and UpdateKunde each run
 * several statements in one transaction, so that KUNDENNUMMER in AUFGABEN and AUFGABEN_ERLEDIGT
 * changes together with the KUNDEN row. DeleteKunde does no billing check of its own.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenServer;

namespace GalbeNia.Library
{
    static class ServerKunde
    {

        /// <summary>
        /// Returns true only when no KUNDEN row has exactly this number. On the first row found it
        /// returns false at once; leaving the using block then disposes the connection, so fc.Close
        /// is reached only when no row exists.
        /// </summary>
        internal static bool IstKundennummerFrei(string kundennummer)
        {
            using (FbConnection fc = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                fc.Open();
                string selectSQL = "SELECT * FROM KUNDEN WHERE KUNDENNUMMER = @KUNDENNUMMER";

                FbCommand com = new FbCommand(selectSQL, fc);
                com.Parameters.AddWithValue("@KUNDENNUMMER", kundennummer); // bei firebird müssen die Parameter die selben Namen wie in der SQL-Anweisung haben.

                FbDataReader reader = com.ExecuteReader();

                // The loop acts as an if: any row makes the number taken, so nothing past the
                // first row is read.
                while (reader.Read())
                {
                    return false;
                }
                fc.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns a Kunde filled from the matching row, or null when there is none. If several
        /// rows share the number, the loop overwrites the fields each time, so the last row read
        /// wins. A database NULL becomes an empty string, because DBNull.ToString() returns "".
        /// </summary>
        internal static IKunde SelectKunde(string kundennummer)
        {
            Kunde kunde = new Kunde();
            kunde.Kundennummer = kundennummer;
            bool kundeGefunden = false;

            using (FbConnection fc = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                fc.Open();
                string selectSQL = "SELECT * FROM KUNDEN WHERE KUNDENNUMMER = @KUNDENNUMMER";

                FbCommand com = new FbCommand(selectSQL, fc);
                com.Parameters.AddWithValue("@KUNDENNUMMER", kundennummer); // bei firebird müssen die Parameter die selben Namen wie in der SQL-Anweisung haben.

                FbDataReader reader = com.ExecuteReader();

                while (reader.Read())
                {
                    kunde.Kundenname = reader["KUNDENNAME"].ToString();
                    kunde.Ansprechpartner = reader["ANSPRECHPARTNER"].ToString();
                    kunde.Land = reader["LAND"].ToString();
                    kunde.Ort = reader["ORT"].ToString();
                    kunde.Postleitzahl = reader["POSTLEITZAHL"].ToString();
                    kunde.Strasse = reader["STRASSE"].ToString();
                    kunde.Telefonnummer = reader["TELEFONNUMMER"].ToString();
                    kundeGefunden = true;
                }
                fc.Close();
            }

            // The flag, not the field values, tells a missing customer from a found row whose
            // columns are all empty.
            if(kundeGefunden == true)
                return kunde;
            else
                return null;
        }

        /// <summary>
        /// Writes one new KUNDEN row from the eight properties of kunde. It checks nothing first:
        /// whether the number is free is left to IstKundennummerFrei or to the database.
        /// </summary>
        internal static void InsertKunde(IKunde kunde)
        {
            string insertSQL = @"INSERT INTO KUNDEN (KUNDENNUMMER, KUNDENNAME, ANSPRECHPARTNER, STRASSE, ORT, POSTLEITZAHL, LAND, TELEFONNUMMER) 
            VALUES (@KUNDENNUMMER, @KUNDENNAME, @ANSPRECHPARTNER, @STRASSE, @ORT, @POSTLEITZAHL, @LAND, @TELEFONNUMMER)";

            using (FbConnection fc = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                fc.Open();
                FbCommand com = new FbCommand(insertSQL, fc);

                com.Parameters.AddWithValue("@KUNDENNUMMER", kunde.Kundennummer);
                com.Parameters.AddWithValue("@KUNDENNAME", kunde.Kundenname);
                com.Parameters.AddWithValue("@ANSPRECHPARTNER", kunde.Ansprechpartner);
                com.Parameters.AddWithValue("@STRASSE", kunde.Strasse);
                com.Parameters.AddWithValue("@ORT", kunde.Ort);
                com.Parameters.AddWithValue("@POSTLEITZAHL", kunde.Postleitzahl);
                com.Parameters.AddWithValue("@LAND", kunde.Land);
                com.Parameters.AddWithValue("@TELEFONNUMMER", kunde.Telefonnummer);

                com.ExecuteNonQuery();
                com.Dispose();

                fc.Close();
            }
        }

        /// <summary>
        /// Returns false when any AUFGABEN_ZEIT entry belongs to a task of this customer that is
        /// marked AUFGABE_WIRD_ABGERECHNET = '1', whether the task is in AUFGABEN or
        /// AUFGABEN_ERLEDIGT. With the LEFT JOINs, a time entry whose task is missing from one
        /// table gets NULLs there, so that side of the OR cannot match. COUNT(*) always yields
        /// exactly one row.
        /// </summary>
        internal static bool KundeKannGelöschtWerden(IKunde kunde)
        {
            using (FbConnection fc = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                using (FbCommand cmd = new FbCommand())
                {
                    cmd.Connection = fc;
                    cmd.CommandText = "SELECT COUNT(*) AS ABZURECHNENDE_AUFGABEN FROM AUFGABEN_ZEIT AZ\r\n" +
                    "LEFT JOIN AUFGABEN A ON (A.A_NR = AZ.A_NR)\r\n" +
                    "LEFT JOIN AUFGABEN_ERLEDIGT AE ON (AE.A_NR = AZ.A_NR)\r\n" +
                    "WHERE (A.KUNDENNUMMER = @KUNDENNUMMER AND A.AUFGABE_WIRD_ABGERECHNET = '1')\r\nOR " +
                    "(AE.KUNDENNUMMER = @KUNDENNUMMER AND AE.AUFGABE_WIRD_ABGERECHNET = '1')";

                    cmd.Parameters.AddWithValue("@KUNDENNUMMER", kunde.Kundennummer); // bei firebird müssen die Parameter die selben Namen wie in der SQL-Anweisung haben.

                    fc.Open();

                    using (FbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The count is compared as text, so "0" gives true and any other
                            // count, for example "3", returns false at once.
                            if (reader["ABZURECHNENDE_AUFGABEN"].ToString() != "0")
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// In one transaction, this blanks the customer number on open and finished tasks and then
        /// deletes the KUNDEN row. The tasks stay, with no customer reference. If any statement
        /// fails, all three are rolled back and the exception is rethrown.
        /// </summary>
        internal static void DeleteKunde(IKunde kunde)
        {
            using (FbConnection fc = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                fc.Open();

                // setup the transaction
                FbCommand cmd = fc.CreateCommand();
                // The transaction has the same name as the one in UpdateKunde.
                FbTransaction transaction = fc.BeginTransaction("Kunden_update");
                cmd.Connection = fc;
                cmd.Transaction = transaction;

                // define treatment of an exception
                try
                {
                    cmd.CommandText = "UPDATE AUFGABEN SET KUNDENNUMMER = '' WHERE KUNDENNUMMER = @KUNDENNUMMER";
                    // The parameter is bound once. The next two statements reuse it, because only
                    // CommandText changes.
                    cmd.Parameters.AddWithValue("@KUNDENNUMMER", kunde.Kundennummer);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "UPDATE AUFGABEN_ERLEDIGT SET KUNDENNUMMER = '' WHERE KUNDENNUMMER = @KUNDENNUMMER";
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "DELETE FROM KUNDEN WHERE KUNDENNUMMER = @KUNDENNUMMER";
                    cmd.ExecuteNonQuery();


                    // if we reach this point everything has worked fine
                    // then we can commit the transaction
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Errors are logged, rolled back and rethrown, so the caller can tell a failed
                    // delete from a successful one. The log tags match those in UpdateKunde, so the
                    // message alone does not show which method failed.
                    AufgabenService.ServerLog.WriteLine(string.Format("#UpdateKunde1 - Message: {0} HResult: {1}", ex.Message, ex.HResult.ToString()), LogTyp.FEHLER, true);
                    // something went wrong while updating the database
                    // rollback the transaction
                    try
                    {
                        // A failed rollback is only logged, so the original exception is the one
                        // rethrown below.
                        transaction.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        AufgabenService.ServerLog.WriteLine(string.Format("#UpdateKunde2 - Message: {0} HResult: {1}", ex2.Message, ex2.HResult.ToString()), LogTyp.FEHLER, true);
                    }
                    // A bare throw keeps the original stack trace. The finally block still
                    // disposes the command and the transaction, and the using block disposes the
                    // connection.
                    throw;
                }
                finally
                {
                    cmd.Dispose();
                    transaction.Dispose();
                }
                fc.Close();
            }
        }

        /// <summary>
        /// Finds the row by AlteKundennummer, so the number itself can be changed. For example,
        /// with old number "K1" and new number "K2", the KUNDEN row K1 is rewritten as K2. Then
        /// every AUFGABEN and AUFGABEN_ERLEDIGT row that points to K1 is moved to K2, and all of it
        /// is committed together. If no row has the old number, nothing changes and no error is
        /// raised.
        /// </summary>
        internal static void UpdateKunde(IKunde kunde)
        {
            using (FbConnection fc = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                fc.Open();

                // setup the transaction
                FbCommand cmd = fc.CreateCommand();
                FbTransaction transaction = fc.BeginTransaction("Kunden_update");
                cmd.Connection = fc;
                cmd.Transaction = transaction;

                // define treatment of an exception
                try
                {
                    cmd.CommandText = @"UPDATE KUNDEN 
SET KUNDENNUMMER = @KUNDENNUMMER, KUNDENNAME = @KUNDENNAME, ANSPRECHPARTNER = @ANSPRECHPARTNER,
STRASSE = @STRASSE, ORT = @ORT, POSTLEITZAHL = @POSTLEITZAHL, LAND = @LAND, TELEFONNUMMER = @TELEFONNUMMER 
WHERE KUNDENNUMMER = @ALTEKUNDENNUMMER";

                    // @ALTEKUNDENNUMMER must hold the number as currently stored; it is the only
                    // key in the WHERE clause.
                    cmd.Parameters.AddWithValue("@ALTEKUNDENNUMMER", kunde.AlteKundennummer);
                    cmd.Parameters.AddWithValue("@KUNDENNUMMER", kunde.Kundennummer);
                    cmd.Parameters.AddWithValue("@KUNDENNAME", kunde.Kundenname);
                    cmd.Parameters.AddWithValue("@ANSPRECHPARTNER", kunde.Ansprechpartner);
                    cmd.Parameters.AddWithValue("@STRASSE", kunde.Strasse);
                    cmd.Parameters.AddWithValue("@ORT", kunde.Ort);
                    cmd.Parameters.AddWithValue("@POSTLEITZAHL", kunde.Postleitzahl);
                    cmd.Parameters.AddWithValue("@LAND", kunde.Land);
                    cmd.Parameters.AddWithValue("@TELEFONNUMMER", kunde.Telefonnummer);
                    cmd.ExecuteNonQuery();

                    // When the number is unchanged, only the KUNDEN row is updated and the task
                    // tables are left alone.
                    if (kunde.AlteKundennummer != kunde.Kundennummer)
                    {
                        // This reuses the @KUNDENNUMMER and @ALTEKUNDENNUMMER values already bound
                        // above. The other parameters stay on the command without being used.
                        cmd.CommandText = "UPDATE AUFGABEN SET KUNDENNUMMER = @KUNDENNUMMER WHERE KUNDENNUMMER = @ALTEKUNDENNUMMER";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "UPDATE AUFGABEN_ERLEDIGT SET KUNDENNUMMER = @KUNDENNUMMER WHERE KUNDENNUMMER = @ALTEKUNDENNUMMER";
                        cmd.ExecuteNonQuery();
                    }
                    // if we reach this point everything has worked fine
                    // then we can commit the transaction
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // The same two log tags are used in DeleteKunde, so the tag alone does not
                    // tell which method failed.
                    AufgabenService.ServerLog.WriteLine(string.Format("#UpdateKunde1 - Message: {0} HResult: {1}", ex.Message, ex.HResult.ToString()), LogTyp.FEHLER, true);
                    // something went wrong while updating the database
                    // rollback the transaction
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        AufgabenService.ServerLog.WriteLine(string.Format("#UpdateKunde2 - Message: {0} HResult: {1}", ex2.Message, ex2.HResult.ToString()), LogTyp.FEHLER, true);
                    }
                    throw;
                }
                finally
                {
                    cmd.Dispose();
                    transaction.Dispose();
                }
                // This is reached only after a commit, because the catch block always rethrows.
                fc.Close();
            }
        }
    }
}
