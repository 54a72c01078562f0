/*
 * Reads, writes and deletes one task row in a Firebird database, where an open task lives in
 * AUFGABEN and a finished one in AUFGABEN_ERLEDIGT under the same A_NR. Every method opens its own
 * connection from FbConnectionString and closes it again, so no connection or transaction is held
 * between calls. Werte supplies the column-to-value map that InsertAufgabe and UpdateAufgabe turn
 * into SQL through FühreAus. AufgabeErledigt and AufgabeAufUnErledigt reuse its key list as the
 * column list for Verschiebe, which moves the row. A_NR must be set, by the loading constructor or
 * by InsertAufgabe, before any method that addresses the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AufgabenLibrary.Library;

using FirebirdSql.Data.FirebirdClient;

namespace GalbeNia.Library
{
    /// <summary>
    /// Eine Aufgabe mit ihrer Zeile in AUFGABEN (aktiv) oder AUFGABEN_ERLEDIGT (erledigt). Beim
    /// Erledigen und Unerledigen wandert die Zeile mit ihrer A_NR zwischen den beiden Tabellen.
    /// </summary>
    [Serializable]
    internal sealed class ServerAufgabe : Aufgabe
    {
        /// <summary>
        /// Read by every database method; each one opens and closes a fresh FbConnection with it.
        /// </summary>
        string FbConnectionString { get; set; }

        /// <summary>
        /// Starts with default field values and no row behind it; InsertAufgabe then gives it an
        /// A_NR.
        /// </summary>
        public ServerAufgabe(string FbConnectionString)
        {
            this.FbConnectionString = FbConnectionString;
        }

        /// <summary>
        /// Lädt die Aufgabe aus AUFGABEN (istAktiveAufgabe) oder aus AUFGABEN_ERLEDIGT.
        /// AUFGABE_EXISTIERT bleibt false, wenn es keine Zeile mit dieser A_NR gibt.
        /// </summary>
        public ServerAufgabe(string FbConnectionString, long A_NR, bool istAktiveAufgabe)
        {
            this.FbConnectionString = FbConnectionString;
            this.A_NR = A_NR;
            IstAktiveAufgabe = istAktiveAufgabe;
            // A_NR and IstAktiveAufgabe have to be assigned before this call, because
            // SelectAufgabe picks the table and the row from them.
            SelectAufgabe();
        }

        /// <summary>
        /// Takes the field values through the base constructor from dieseAufgabe; only the
        /// connection string is added here, and nothing is read from the database.
        /// </summary>
        public ServerAufgabe(string FbConnectionString, Aufgabe dieseAufgabe) : base(dieseAufgabe)
        {
            this.FbConnectionString = FbConnectionString;
        }

        private static T Wert<T>(object wert)
        {
            // A database NULL becomes default(T): 0 for the numbers and DateTime.MinValue for
            // dates. Any other value goes through Convert.ChangeType, so a column that arrives as
            // a different numeric type, such as a short for an int field, still fits.
            return wert is DBNull ? default(T) : (T)Convert.ChangeType(wert, typeof(T));
        }

        void SelectAufgabe()
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // The table name is one of two fixed literals, and only A_NR goes in as a
                // parameter.
                string sqlSelect = "SELECT * FROM " + (IstAktiveAufgabe ? "AUFGABEN" : "AUFGABEN_ERLEDIGT") + " WHERE A_NR = @A_NR";
                using (FbCommand cmd = new FbCommand(sqlSelect, conn))
                {
                    cmd.Parameters.AddWithValue("@A_NR", A_NR);
                    FbDataReader reader = cmd.ExecuteReader();
                    // With no matching row the loop never runs and the fields keep their values;
                    // with several rows the last one would win. Text columns use ToString, which
                    // turns a NULL into an empty string.
                    while (reader.Read())
                    {
                        TITEL = reader["TITEL"].ToString();
                        BESCHREIBUNG = reader["BESCHREIBUNG"].ToString();
                        BESCHREIBUNG_RTF = reader["BESCHREIBUNG_RTF"].ToString();
                        ANLAGE_USERID = Wert<int>(reader["ANLAGE_USERID"]);
                        ANLAGE_DATUM = Wert<DateTime>(reader["ANLAGE_DATUM"]);
                        AUFGABE_START = Wert<DateTime>(reader["AUFGABE_START"]);
                        AUFGABE_FAELLIG = Wert<DateTime>(reader["AUFGABE_FAELLIG"]);
                        AUFGABE_DAUER = Wert<float>(reader["AUFGABE_DAUER"]);
                        ZEIT_GEBRAUCHT = Wert<float>(reader["ZEIT_GEBRAUCHT"]);
                        AUFGABE_AN_G_ODER_U = reader["AUFGABE_AN_G_ODER_U"].ToString();
                        AUFGABE_AN_ID = Wert<int>(reader["AUFGABE_AN_ID"]);
                        ERLEDIGT_PROZENT = Wert<int>(reader["ERLEDIGT_PROZENT"]);
                        BEARBEITET_USERID = Wert<int>(reader["BEARBEITET_USERID"]);
                        WIEDERHOLUNG = Wert<int>(reader["WIEDERHOLUNG"]);
                        INTERVAL_TEIL1 = reader["INTERVAL_TEIL1"].ToString();
                        INTERVAL_TEIL2 = reader["INTERVAL_TEIL2"].ToString();
                        INTERVAL_TEIL3 = reader["INTERVAL_TEIL3"].ToString();
                        ERLEDIGT_AM = Wert<DateTime>(reader["ERLEDIGT_AM"]);
                        // Yes/no columns hold text; only "1" gives true, so "0", NULL or any other
                        // value gives false.
                        EMAIL_WENN_ERLEDIGT = reader["EMAIL_WENN_ERLEDIGT"].ToString() == "1";
                        WICHTIGKEIT = Wert<int>(reader["WICHTIGKEIT"]);
                        LASTCHANGE = Wert<DateTime>(reader["LASTCHANGE"]);
                        DENYCOUNT = Wert<int>(reader["DENYCOUNT"]);
                        PROJEKT_ID = Wert<long>(reader["PROJEKT_ID"]);
                        KARUSSEL_AUFGABE = reader["KARUSSEL_AUFGABE"].ToString() == "1";
                        PROJEKT_VORGAENGER_ID = Wert<long>(reader["PROJEKT_VORGAENGER_ID"]);
                        PROJEKT_START_FIX = reader["PROJEKT_START_FIX"].ToString() == "1";
                        PROJEKT_START_DISTANCE = Wert<DateTime>(reader["PROJEKT_START_DISTANCE"]);
                        WIEDERHOLUNG_BIS = Wert<DateTime>(reader["WIEDERHOLUNG_BIS"]);
                        KOMMT_VON_TOBIT = reader["KOMMT_VON_TOBIT"].ToString() == "1";
                        NICHT_UEBERSPRINGEN = reader["NICHT_UEBERSPRINGEN"].ToString() == "1";
                        KUNDENNUMMER = reader["KUNDENNUMMER"].ToString();
                        IST_KUNDENAUFGABE = reader["IST_KUNDENAUFGABE"].ToString() == "1";
                        AUFGABE_WIRD_ABGERECHNET = reader["AUFGABE_WIRD_ABGERECHNET"].ToString() == "1";
                        // Set only inside the loop, which is how the loading constructor reports a
                        // missing row.
                        AUFGABE_EXISTIERT = true;
                    }
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Die Spalten, die Anlegen und Bearbeiten schreiben, mit ihren Werten. Ja/Nein-Werte stehen
        /// als '1'/'0' in der Datenbank.
        /// </summary>
        Dictionary<string, object> Werte()
        {
            // The keys serve both as column names and, with an @ in front, as parameter names in
            // FühreAus, so each must match a column exactly. A_NR, ANLAGE_DATUM, PROJEKT_ID and
            // ERLEDIGT_AM are not in the map: InsertAufgabe adds ANLAGE_DATUM, UpdateAufgabe adds
            // A_NR for its WHERE, and Verschiebe carries the first three over by name. PROJEKT_ID
            // is therefore never written by Insert or Update.
            return new Dictionary<string, object>
            {
                { "TITEL", TITEL },
                { "BESCHREIBUNG", BESCHREIBUNG },
                { "BESCHREIBUNG_RTF", BESCHREIBUNG_RTF },
                { "ANLAGE_USERID", ANLAGE_USERID },
                { "AUFGABE_START", AUFGABE_START },
                { "AUFGABE_FAELLIG", AUFGABE_FAELLIG },
                { "AUFGABE_DAUER", AUFGABE_DAUER },
                { "ZEIT_GEBRAUCHT", ZEIT_GEBRAUCHT },
                { "AUFGABE_AN_G_ODER_U", AUFGABE_AN_G_ODER_U },
                { "AUFGABE_AN_ID", AUFGABE_AN_ID },
                { "ERLEDIGT_PROZENT", ERLEDIGT_PROZENT },
                { "BEARBEITET_USERID", BEARBEITET_USERID },
                { "WIEDERHOLUNG", WIEDERHOLUNG },
                { "INTERVAL_TEIL1", INTERVAL_TEIL1 },
                { "INTERVAL_TEIL2", INTERVAL_TEIL2 },
                { "INTERVAL_TEIL3", INTERVAL_TEIL3 },
                { "EMAIL_WENN_ERLEDIGT", EMAIL_WENN_ERLEDIGT ? "1" : "0" },
                { "WICHTIGKEIT", WICHTIGKEIT },
                { "LASTCHANGE", LASTCHANGE },
                { "DENYCOUNT", DENYCOUNT },
                { "KARUSSEL_AUFGABE", KARUSSEL_AUFGABE ? "1" : "0" },
                { "PROJEKT_VORGAENGER_ID", PROJEKT_VORGAENGER_ID },
                { "PROJEKT_START_FIX", PROJEKT_START_FIX ? "1" : "0" },
                { "PROJEKT_START_DISTANCE", PROJEKT_START_DISTANCE },
                { "WIEDERHOLUNG_BIS", WIEDERHOLUNG_BIS },
                { "KOMMT_VON_TOBIT", KOMMT_VON_TOBIT ? "1" : "0" },
                { "NICHT_UEBERSPRINGEN", NICHT_UEBERSPRINGEN ? "1" : "0" },
                { "KUNDENNUMMER", KUNDENNUMMER },
                { "IST_KUNDENAUFGABE", IST_KUNDENAUFGABE ? "1" : "0" },
                { "AUFGABE_WIRD_ABGERECHNET", AUFGABE_WIRD_ABGERECHNET ? "1" : "0" }
            };
        }

        /// <summary>
        /// Führt die Anweisung mit den Werten als Parametern aus; gibt den ersten Wert eines RETURNING zurück.
        /// </summary>
        object FühreAus(string sql, Dictionary<string, object> werte)
        {
            // Each map entry becomes the parameter @Key. ExecuteScalar returns the first column of
            // the first row, which for an INSERT ... RETURNING is the new key; an UPDATE returns
            // no row, and its callers ignore the result.
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand(sql, conn))
                {
                    foreach (var wert in werte)
                        cmd.Parameters.AddWithValue("@" + wert.Key, wert.Value);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Legt die Aufgabe in AUFGABEN an; die neue A_NR kommt aus GEN_AUFGABEN_ID.
        /// </summary>
        public void InsertAufgabe()
        {
            // Set before Werte is built, so LASTCHANGE and the ANLAGE_DATUM parameter carry the
            // same timestamp.
            ANLAGE_DATUM = DateTime.Now;
            LASTCHANGE = ANLAGE_DATUM;
            var werte = Werte();
            werte.Add("ANLAGE_DATUM", ANLAGE_DATUM);
            // Keys is enumerated twice on the same unchanged dictionary, so the column list and
            // the parameter list come out in the same order. Example with only TITEL and
            // ANLAGE_DATUM: INSERT INTO AUFGABEN (A_NR, TITEL, ANLAGE_DATUM) VALUES
            // (GEN_ID(GEN_AUFGABEN_ID, 1), @TITEL, @ANLAGE_DATUM) RETURNING A_NR.
            string sqlInsert = "INSERT INTO AUFGABEN (A_NR, " + string.Join(", ", werte.Keys) + ") VALUES (GEN_ID(GEN_AUFGABEN_ID, 1), "
                + string.Join(", ", werte.Keys.Select(x => "@" + x)) + ") RETURNING A_NR";
            // The generator steps by 1, and the returned value becomes this object's A_NR, so
            // later calls address the new row.
            A_NR = Convert.ToInt64(FühreAus(sqlInsert, werte));
            AUFGABE_EXISTIERT = true;
        }

        /// <summary>
        /// Schreibt alle Felder in die aktive Zeile. Ohne RTF-Modus ist BESCHREIBUNG_RTF leer und
        /// bleibt deshalb in der Datenbank, wie sie ist.
        /// </summary>
        public void UpdateAufgabe()
        {
            LASTCHANGE = DateTime.Now;
            var werte = Werte();
            if (!EnableRtfText) werte.Remove("BESCHREIBUNG_RTF");
            // A_NR is added after the RTF removal and then left out of the SET list, so it only
            // feeds the WHERE. Example with TITEL alone: UPDATE AUFGABEN SET TITEL = @TITEL WHERE
            // A_NR = @A_NR. Only AUFGABEN is written; for a task already in AUFGABEN_ERLEDIGT no
            // row matches and nothing changes, without an error.
            werte.Add("A_NR", A_NR);
            FühreAus("UPDATE AUFGABEN SET " + string.Join(", ", werte.Keys.Where(x => x != "A_NR").Select(x => x + " = @" + x)) + " WHERE A_NR = @A_NR", werte);
        }

        /// <summary>
        /// Eine Aufgabe, auf die schon Zeit gebucht wurde, darf nicht gelöscht werden.
        /// </summary>
        public bool AufgabeDarfGelöschtWerden()
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM AUFGABEN_ZEIT WHERE A_NR = @A_NR", conn))
                {
                    cmd.Parameters.AddWithValue("@A_NR", A_NR);
                    // Any booked row in AUFGABEN_ZEIT for this A_NR gives a count above 0 and thus
                    // false.
                    return Convert.ToInt32(cmd.ExecuteScalar()) == 0;
                }
            }
        }

        /// <summary>
        /// Löscht die Aufgabe, ob aktiv oder erledigt. Gibt true zurück, wenn eine Zeile gelöscht wurde.
        /// </summary>
        public bool DeleteAufgabe()
        {
            int geloescht = 0;
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // The row sits in one of the two tables, so both are tried on the same connection
                // and their affected-row counts are added; 0 from both means nothing was deleted.
                foreach (string tabelle in new[] { "AUFGABEN", "AUFGABEN_ERLEDIGT" })
                {
                    using (FbCommand cmd = new FbCommand("DELETE FROM " + tabelle + " WHERE A_NR = @A_NR", conn))
                    {
                        cmd.Parameters.AddWithValue("@A_NR", A_NR);
                        geloescht += cmd.ExecuteNonQuery();
                    }
                }
                conn.Close();
            }
            // Cleared whether or not a row was found.
            AUFGABE_EXISTIERT = false;
            return geloescht > 0;
        }

        /// <summary>
        /// Verschiebt die Zeile mit dieser A_NR in einer Transaktion von einer Tabelle in die andere.
        /// </summary>
        bool Verschiebe(string von, string nach, string spalten, string werte)
        {
            using (FbConnection conn = new FbConnection(FbConnectionString))
            {
                conn.Open();
                // The INSERT and the DELETE share this transaction, so the copy and the removal
                // are committed together; an exception before Commit leaves neither committed.
                FbTransaction transaction = conn.BeginTransaction();
                // spalten lists the target columns and werte the select expressions, in matching
                // order. Example from AufgabeErledigt: INSERT INTO AUFGABEN_ERLEDIGT (A_NR, ...,
                // ERLEDIGT_AM) SELECT A_NR, ..., CURRENT_TIMESTAMP FROM AUFGABEN WHERE A_NR =
                // @A_NR.
                FbCommand cmd = new FbCommand("INSERT INTO " + nach + " (" + spalten + ") SELECT " + werte + " FROM " + von + " WHERE A_NR = @A_NR", conn, transaction);
                cmd.Parameters.AddWithValue("@A_NR", A_NR);
                // The result reports only whether the INSERT copied a row.
                bool verschoben = cmd.ExecuteNonQuery() > 0;
                // Reuses the command and its @A_NR parameter for the delete from the source table.
                cmd.CommandText = "DELETE FROM " + von + " WHERE A_NR = @A_NR";
                cmd.ExecuteNonQuery();
                transaction.Commit();
                conn.Close();
                return verschoben;
            }
        }

        /// <summary>
        /// Speichert die Felder mit 100 Prozent und verschiebt die Aufgabe nach AUFGABEN_ERLEDIGT.
        /// </summary>
        public bool AufgabeErledigt()
        {
            // UpdateAufgabe runs first, on its own connection, so the AUFGABEN row that gets
            // copied already holds the current fields and 100 percent; that update stays saved
            // even if the move afterwards fails.
            ERLEDIGT_PROZENT = 100;
            UpdateAufgabe();
            // The same column string is used for the target and for the SELECT, so the names line
            // up one to one. ERLEDIGT_AM is filled by the database with CURRENT_TIMESTAMP, not
            // from this object's field.
            string spalten = "A_NR, ANLAGE_DATUM, PROJEKT_ID, " + string.Join(", ", Werte().Keys);
            return Verschiebe("AUFGABEN", "AUFGABEN_ERLEDIGT", spalten + ", ERLEDIGT_AM", spalten + ", CURRENT_TIMESTAMP");
        }

        /// <summary>
        /// Holt die Aufgabe aus AUFGABEN_ERLEDIGT zurück nach AUFGABEN und speichert dann ihre Felder.
        /// </summary>
        public void AufgabeAufUnErledigt()
        {
            // ERLEDIGT_AM is not in the list, so it is not carried back to AUFGABEN.
            string spalten = "A_NR, ANLAGE_DATUM, PROJEKT_ID, " + string.Join(", ", Werte().Keys);
            Verschiebe("AUFGABEN_ERLEDIGT", "AUFGABEN", spalten, spalten);
            // Must come after the move, because UpdateAufgabe writes only AUFGABEN and would find
            // no row before it. The result of Verschiebe is not checked, so if nothing was moved
            // this update changes nothing.
            UpdateAufgabe();
        }

        /// <summary>
        /// Setzt den Bearbeiter der Aufgabe; mit speichern auch in der Datenbank.
        /// </summary>
        public void AufgabeZuweisen(int USER_ID, bool speichern)
        {
            BEARBEITET_USERID = USER_ID;
            LASTCHANGE = DateTime.Now;
            // Without speichern only this object changes; LASTCHANGE is updated in memory either
            // way. The UPDATE touches AUFGABEN only.
            if (speichern)
                FühreAus("UPDATE AUFGABEN SET BEARBEITET_USERID = @BEARBEITET_USERID, LASTCHANGE = @LASTCHANGE WHERE A_NR = @A_NR",
                    new Dictionary<string, object> { { "BEARBEITET_USERID", BEARBEITET_USERID }, { "LASTCHANGE", LASTCHANGE }, { "A_NR", A_NR } });
        }

        /// <summary>
        /// Gibt eine übernommene Gruppenaufgabe wieder an die Gruppe zurück (kein Bearbeiter).
        /// </summary>
        public void GruppenZuweisungZurücksetzen()
        {
            AufgabeZuweisen(0, true);
        }
    }
}
