using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;

using FirebirdSql.Data.FirebirdClient;
using GalbeNia.Library;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using AufgabenLibrary.ServerLibrary;
using System.Drawing.Imaging;

namespace AufgabenServer
{
    public static class ServerFunktionen
    {
        /// <summary>
        /// Prüft ob der Port den gebraucht wird nicht von einem anderen Programm bereits verwendet wird.
        /// </summary>
        /// <param name="port">Der Port der überprüft werden soll</param>
        /// <returns></returns>
        internal static bool IsPortAvailable(int port)
        {
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] tcpListeners = ipGlobalProperties.GetActiveTcpListeners();
            foreach(IPEndPoint listener in tcpListeners)
            {
                if (listener.Port == port) return false;
            }
            return true;
        }

        /// <summary>
        /// Prüft ob der Host eine Netzwerkkarte installiert hat. Hat er keine kann der Server nicht starten.
        /// </summary>
        /// <returns>True - Netzwerkkarte gefunden falls false es nicht gefunden wurde</returns>
        internal static bool HatNetzwerkKarte()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Liest die derzeit verbundenen User aus und gibt sie in einem Dictionary zurück
        /// </summary>
        /// <returns>Dictionary: Key=USERNAME Value=USER_ID</returns>
        internal static Dictionary<string, int> VerbundeneUser()
        {
            try
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                // The client list is copied before the loop so that connects and disconnects
                // during it do not break the enumeration.
                List<ServerThread> StLst = new List<ServerThread>(ServerHilfsklasse.ClientThreads);
                foreach (ServerThread st in StLst)
                {
                    if(st.IstEingeloggt)
                        if (!dic.ContainsKey(st.DieserMitarbeiter.USERNAME)) // Keine Doppelten, falls jemand von 2 Computern angemeldet ist... (Höchst unwahrscheinlich)
                            dic.Add(st.DieserMitarbeiter.USERNAME, st.DieserMitarbeiter.USER_ID);
                }
                return dic;
            }
            catch (Exception ex)
            {
                AufgabenService.ServerLog.WriteLine("#VerbundeneUser1 - " + ex.Message, LogTyp.FEHLER, true);
                // The error is logged and then rethrown unchanged, so callers still see it.
                throw;
            }
        }

        /// <summary>
        /// Sendet eine Chat Nachricht an einen Client (Wenn dieser Mitarbeiter als online geführt wird).
        /// </summary>
        /// <param name="msg">Die Chatnachricht (Absender, Empfänger, Inhalt)</param>
        internal static void SendeChatNachricht(ServerProtokoll<ChatNachricht> msg)
        {
            // Every connection of the recipient gets the message, whether or not it is logged in.
            // The query is lazy, so Count and foreach each scan a copy of the thread list, which
            // connecting and disconnecting clients do not change.
            IEnumerable<ServerThread> st = new List<ServerThread>(ServerHilfsklasse.ClientThreads).Where<ServerThread>(serverThread => serverThread.USER_ID == msg.Nachricht.EmpfängerId);
            if (st.Count<ServerThread>() > 0)
            {
                foreach (ServerThread x in st)
                {
                    msg.Send(x.Connection);
                }
            }
            else
            {
                Console.WriteLine("Empfänger nicht gefunden.");
            }
        }

        /// <summary>
        /// Sendet eine Nachricht an alle angemeldeten User
        /// </summary>
        /// <param name="msg">Die Nachricht</param>
        internal static void SendMessage(IAufgabenApiProtokoll msg)
        {
            List<ServerThread> StList = new List<ServerThread>(ServerHilfsklasse.ClientThreads);
            foreach (ServerThread ST in StList)
            {
                // wenn der Mitarbeiter online ist, dann schicken wir ihm die Nachricht. Offline-Mitarbeiter interessieren sich nicht
                if (ST.IstEingeloggt)
                {
                    msg.Send(ST.Connection);
                }
            }           
        }

        /// <summary>
        /// Sendet eine Nachricht an einen bestimmten User
        /// </summary>
        /// <param name="msg">Die Nachricht</param>
        /// <param name="EMPFÄNGER_USER_ID">Der Empfänger der Nachricht</param>
        internal static void SendMessage(IAufgabenApiProtokoll msg, int EMPFÄNGER_USER_ID)
        {
            List<ServerThread> StList = new List<ServerThread>(ServerHilfsklasse.ClientThreads);
            foreach (ServerThread ST in StList)
            {
                // wenn der Mitarbeiter dieses Threads der Empfänger ist, dann schicken wir die Nachricht.
                if (ST.DieserMitarbeiter.USER_ID == EMPFÄNGER_USER_ID) 
                {
                    msg.Send(ST.Connection);
                }
            }
        }


        /// <summary>
        /// Diese Methode versendet die Verwaltung an alle angemeldeten Clients. Sie enthält die Mitarbeiter, Arbeitsgruppen sowie den eingeloggten benutzer (wichtig!)
        /// </summary>        
        internal static void SendVerwaltung()
        {
            // Only one send of the staff and group data runs at a time: a send still in progress
            // is aborted so the newer data replaces it, and its ThreadAbortException is caught
            // below and logged as information.
            if (ServerHilfsklasse.verwaltungsThread != null && ServerHilfsklasse.verwaltungsThread.IsAlive)
                ServerHilfsklasse.verwaltungsThread.Abort();
                        
            ServerHilfsklasse.verwaltungsThread = new Thread(() =>
           {
               try
               {
                   // The client list is copied first so that clients connecting or disconnecting
                   // during the loop cannot change the collection being enumerated.
                   List<ServerThread> StList = new List<ServerThread>(ServerHilfsklasse.ClientThreads);

                   // Active staff, inactive staff and groups are loaded once and the same arrays
                   // go to every client; only the logged-in staff member differs per client.
                   Mitarbeiter[] aktiveMitarbeiter = GetMitarbeiter(true);
                   Mitarbeiter[] inaktiveMitarbeiter = GetMitarbeiter(false);
                   Arbeitsgruppe[] arbeitsgruppen = GetArbeitsgruppen();

                   foreach (ServerThread ST in StList)
                   {
                       // wenn der Mitarbeiter online ist, dann schicken wir ihm die Verwaltung. Offline-Mitarbeiter interessieren sich nicht
                       if (ST.IstEingeloggt)
                       {
                           AufgabenService.ServerLog.WriteLine("Verwaltung wird an " + ST.DieserMitarbeiter.USERNAME + " übermittelt...", LogTyp.Kommentar, false);
                           // Logged-in clients have their own staff record refreshed first, so the
                           // copy made below carries current data.
                           ST.RefreshMitarbeiter(); // Die Mitarbeiter müssen aktuallisiert werden
                       }
                       else
                       {
                           // Clients that are not logged in are still sent the data; the log names
                           // them by IP instead, and the null-conditional keeps a missing IP from
                           // throwing.
                           AufgabenService.ServerLog.WriteLine("Verwaltung wird an " + ST.IP?.ToString() + " übermittelt...", LogTyp.Kommentar, false);
                       }

                       // Each client gets its own copy of its staff member, built from that
                       // client's record.
                       Mitarbeiter dieserMitarbeiter = new Mitarbeiter(ST.DieserMitarbeiter);

                       ServerProtokoll<VerwaltungsNachricht> VProtokoll = new ServerProtokoll<VerwaltungsNachricht>(
                          new VerwaltungsNachricht
                          (
                              dieserMitarbeiter,
                              aktiveMitarbeiter,
                              inaktiveMitarbeiter,
                              arbeitsgruppen
                          ));

                       VProtokoll.Send(ST.Connection);
                   }
                   AufgabenService.ServerLog.WriteLine("Verwaltung an alle Clients übermittelt.", LogTyp.Kommentar, true);
               }
               catch (ThreadAbortException)
               {
                   AufgabenService.ServerLog.WriteLine("Übermittlung der Verwaltung wurde abgebrochen, da eine neuere Verwaltung existiert", LogTyp.INFO, true);
               }
               catch (Exception ex)
               {
                   AufgabenService.ServerLog.WriteLine("#Sendverwaltung1 - " + ex.Message, LogTyp.FEHLER, true);
               }
           });
            ServerHilfsklasse.verwaltungsThread.Start();
        }

        internal static List<Aufgabe> GetKundenAufgaben(string kundennummer)
        {
            List<Aufgabe> aufgabenListe = new List<Aufgabe>();

            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                using (FbCommand kundenAufgabenCMD = new FbCommand())
                {
                    kundenAufgabenCMD.Connection = thisConnection;
                    kundenAufgabenCMD.CommandText = "SELECT A_NR FROM AUFGABEN WHERE KUNDENNUMMER = @KUNDENNUMMER";
                    kundenAufgabenCMD.Parameters.AddWithValue("@KUNDENNUMMER", kundennummer);
                    using (FbDataReader rdr = kundenAufgabenCMD.ExecuteReader())
                    {
                        while (rdr.Read()) // Adden der Aufgaben
                        {
                            long anr;
                            // If A_NR cannot be parsed, anr stays 0 and a task is still loaded
                            // with that number.
                            long.TryParse(rdr["A_NR"].ToString(), out anr);
                            // Each task is loaded with its own lookup, which means one extra query
                            // per row.
                            ServerAufgabe aufgabe = new ServerAufgabe(ServerHilfsklasse.FBConnectionString, anr, true);
                            aufgabenListe.Add(new Aufgabe(aufgabe));
                        }
                    }
                }

                thisConnection.Close();
            }
            
            return aufgabenListe;
        }

        /// <summary>
        /// Lädt Mitarbeiter aus der Datenbank und gibt sie als Array zurück
        /// </summary>
        /// <param name="nurAktive">Falls true werden nur aktive Mitarbeiter geladen, in diesem Fall ist das Status Feld der Datenbank auf "1"</param>
        /// <returns></returns>
        internal static Mitarbeiter[] GetMitarbeiter(bool nurAktive = true)
        {
            var MitarbeiterListe = new List<Mitarbeiter>();
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                string GetMitarbeiterSql = "SELECT PERS_N_NR FROM PERSONAL";
                if (nurAktive)
                    GetMitarbeiterSql += " WHERE PERS_L_STATUS = '1'";

                GetMitarbeiterSql += " ORDER BY PERS_A_USERNAME ASC"; // sortiert die Liste

                // Einlesen der Mitarbeiter aus der Datenbank & hinzufügen der Mitarbeiter zu Mitarbeiterliste

                FbCommand cmdGetMitarbeiter = new FbCommand(GetMitarbeiterSql, thisConnection);
                FbDataReader readerGetMitarbeiter = cmdGetMitarbeiter.ExecuteReader();

                while (readerGetMitarbeiter.Read())
                {
                    int user_id;
                    // If PERS_N_NR cannot be parsed, user_id is 0 and that staff member is still
                    // loaded.
                    int.TryParse(readerGetMitarbeiter["PERS_N_NR"].ToString(), out user_id);
                    ServerMitarbeiter DieserMitarbeiter = new ServerMitarbeiter(ServerHilfsklasse.FBConnectionString, user_id);                    
                    // The online flag comes from the in-memory list of connected staff, not from
                    // the database.
                    if (ServerHilfsklasse.VerbundeneMitarbeiter.Contains(DieserMitarbeiter.USER_ID))
                         DieserMitarbeiter.IsOnline = true;
                    MitarbeiterListe.Add(new Mitarbeiter(DieserMitarbeiter));
                }

                thisConnection.Close();
            }

            return MitarbeiterListe.ToArray();
        }

        /// <summary>
        /// Lädt Arbeitsgruppen aus der Datenbank und gibt sie als Array zurück
        /// </summary> 
        internal static Arbeitsgruppe[] GetArbeitsgruppen()
        {
            var ArbeitsgruppenListe = new List<Arbeitsgruppe>();
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                // DISTINCT removes duplicate group ids, and the order by name is kept in the
                // returned array.
                string GetArbeitsgruppenSql = "SELECT DISTINCT PG_ID FROM PERSONALGRUPPEN ORDER BY PG_NAME ASC";


                // Einlesen der Arbeitsgruppen aus der Datenbank & hinzufügen der Arbeitsgruppen zur Arbeitsgruppenliste

                FbCommand cmdGetArbeitsGruppen = new FbCommand(GetArbeitsgruppenSql, thisConnection);
                FbDataReader readerGetArbeitsgruppen = cmdGetArbeitsGruppen.ExecuteReader();

                while (readerGetArbeitsgruppen.Read())
                {
                    int pg_id;
                    int.TryParse(readerGetArbeitsgruppen["PG_ID"].ToString(), out pg_id);
                    ServerArbeitsgruppe DieseServerArbeitsgruppe = new ServerArbeitsgruppe(ServerHilfsklasse.FBConnectionString, pg_id);
                    ArbeitsgruppenListe.Add(new Arbeitsgruppe(DieseServerArbeitsgruppe));
                }

                thisConnection.Close();
            }

            return ArbeitsgruppenListe.ToArray();
        }
      
        /// <summary>
        /// Liest aus der Datenbank die Aufgaben die Karusselfähig sind. 
        /// Karusselfähig bedeutet, dass sie an eine Gruppe vergeben sind UND noch nicht bearbeitet werden.
        /// Zusätzlich werden die bereits angefragten Aufgaben herausgefiltert.
        /// Post: Gibt alle noch nicht bearbeiteten und u.a. angefragten Aufgaben im Server zurück
        /// </summary>
        /// <returns></returns>
        internal static System.Data.DataTable GetKarusselaufgaben()
        {
            DataTable returnValue = new DataTable();
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                // Pooled tasks are those given to a group ('G'), not yet worked on by anyone
                // (BEARBEITET_USERID = 0), already started, and flagged with KARUSSEL_AUFGABE =
                // '1'.
                string GetAufgabenSql = "SELECT * FROM AUFGABEN WHERE AUFGABE_AN_G_ODER_U = 'G' AND BEARBEITET_USERID = 0 AND AUFGABE_START < CURRENT_TIMESTAMP AND KARUSSEL_AUFGABE = '1'";
                // Tasks already requested from the pool are left out by pasting their A_NR values
                // into the SQL. This clause is only added when there are any, because an empty
                // "NOT IN()" list would be invalid SQL.
                if (ServerHilfsklasse.KarusselAngefragt.Count > 0) GetAufgabenSql += " AND A_NR NOT IN(" + string.Join(",", ServerHilfsklasse.KarusselAngefragt.Select(x => x.A_NR).ToArray()) + ")";
                FbDataAdapter dataAdapter = new FbDataAdapter(GetAufgabenSql, thisConnection);
                dataAdapter.Fill(returnValue);
                thisConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Diese Methode gibt true zurück, falls der User mindestens eine aktive 5 Sterne Aufgabe hat, sonst false
        /// </summary>
        /// <param name="USER_ID"></param>
        /// <returns></returns>
        internal static bool UserHasFiveStarWarning(int USER_ID)
        {
            bool value = false;
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                try
                {
                    thisConnection.Open();

                    string sql = "SELECT A_NR, AUFGABE_START, AUFGABE_FAELLIG FROM AUFGABEN WHERE BEARBEITET_USERID = @USER_ID AND WICHTIGKEIT = 5";
                    FbCommand cmd = new FbCommand(sql, thisConnection);
                    cmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                    FbDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        AufgabenService.ServerLog.WriteLine("#UserHasFiveStarWarning1 - Prüfe auf 5 Sterne Aufgaben für User " + USER_ID + "...", LogTyp.Kommentar, true);
                        DateTime aufgabenStart = Convert.ToDateTime(rdr["AUFGABE_START"]);
                        DateTime aufgabenFaellig = Convert.ToDateTime(rdr["AUFGABE_FAELLIG"]);
                        DateTime jetzt = DateTime.Now;
                        // A task counts as a warning once it has started and is due within the
                        // next 4 hours, or is already overdue. Example: due at 14:00, so from
                        // 10:00 on, provided the start time has passed.
                        if (jetzt >= aufgabenFaellig.Add(new TimeSpan(-4, 0, 0)) && jetzt >= aufgabenStart)
                        { 
                            value = true; // Aufgabe hat begonnen und ist in weniger als 4 Stunden fällig
                            // One matching task is enough, so the rest of the rows are not
                            // checked.
                            break; // diese Schleife beenden
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are not passed on; the method then returns false, so the caller
                    // cannot tell a failed query from "no warning". Errors are only logged and
                    // reported when ReportErrors is on.
                    if (ServerHilfsklasse.cfg.ServerKonfiguration.ReportErrors)
                    {
                        IxnotorReporter.WebReport(IxnotorReporter.ReportType.Fehler, "Fehler beim AufgabenServer: " + ex.Message, "#FiveStarTimer1");
                        AufgabenService.ServerLog.WriteLine("#FiveStarTimer1" + Environment.NewLine + ex.Message, LogTyp.FEHLER, true);
                    }
                }
                finally { thisConnection.Close(); }
            }
            return value;
        }
       
        /// <summary>
        /// Liest die erledigten Aufgaben eines Mitarbeiters ein, welche die Faelligkeitstart älter als ... haben und von ihm selbst angelegt wurden, oder an eine Gruppe bzw. Benuter vergeben wurden
        /// </summary>
        /// <param name="type"></param>
        /// <param name="dieserMitarbeiter"></param>
        /// <returns></returns>
        internal static DataTable GetVergesseneAufgaben(ObjectNachricht.ObjektType type, ServerMitarbeiter dieserMitarbeiter)
        {
            string sql = "";
            switch (type)
            {
                case ObjectNachricht.ObjektType.MeineAufgabenVergessen: // An mich vergeben
                    // Overdue tasks given to me: tasks assigned directly to me ('U') or being
                    // worked on by me, not created by me, and due today or earlier (DDF >= 0 means
                    // days past the due date). The creator's name and email are joined in.
                    sql = @"SELECT AUFGABEN.A_NR, AUFGABEN.TITEL, AUFGABEN.AUFGABE_FAELLIG, AUFGABEN.ANLAGE_USERID, 
DATEDIFF(DAY , AUFGABE_FAELLIG, CURRENT_DATE) AS DDF, PERSONAL.PERS_A_USERNAME, PERSONAL.PERS_A_EMAIL 
FROM AUFGABEN 
LEFT OUTER JOIN PERSONAL ON AUFGABEN.ANLAGE_USERID = PERSONAL.PERS_N_NR WHERE (DATEDIFF(DAY , AUFGABE_FAELLIG, CURRENT_DATE) >= 0 AND ((AUFGABEN.AUFGABE_AN_ID = @USER_ID AND AUFGABEN.AUFGABE_AN_G_ODER_U = 'U') OR AUFGABEN.BEARBEITET_USERID = @USER_ID) AND AUFGABEN.ANLAGE_USERID <> @USER_ID) ORDER BY AUFGABE_FAELLIG DESC";
                    break;
                case ObjectNachricht.ObjektType.AndereMitarbeiterVergessen: // Von mir vergeben
                    sql = @"SELECT AUFGABEN.A_NR, AUFGABEN.TITEL, AUFGABEN.AUFGABE_FAELLIG, AUFGABEN.BEARBEITET_USERID, 
DATEDIFF(DAY , AUFGABE_FAELLIG, CURRENT_DATE) AS DDF, PERSONAL.PERS_A_USERNAME, PERSONAL.PERS_A_EMAIL, BESCHREIBUNG 
FROM AUFGABEN 
LEFT OUTER JOIN PERSONAL ON AUFGABEN.BEARBEITET_USERID = PERSONAL.PERS_N_NR WHERE (DATEDIFF(DAY , AUFGABE_FAELLIG, CURRENT_DATE) >= 0 AND (AUFGABEN.ANLAGE_USERID = @USER_ID AND AUFGABEN.BEARBEITET_USERID <> @USER_ID )) 
ORDER BY AUFGABE_FAELLIG DESC";
                    break;
                case ObjectNachricht.ObjektType.GruppenAufgabenVergessen: // An meine Gruppen vergeben
                    if (dieserMitarbeiter.GruppenChefString.Length == 0)
                        return new DataTable();
                    sql = @"SELECT AUFGABEN.A_NR, AUFGABEN.AUFGABE_AN_ID, AUFGABEN.TITEL, AUFGABEN.AUFGABE_FAELLIG, AUFGABEN.BEARBEITET_USERID, DATEDIFF(DAY, AUFGABE_FAELLIG, CURRENT_DATE) AS DDF, PERSONAL.PERS_A_USERNAME, PERSONAL.PERS_A_EMAIL, BESCHREIBUNG FROM AUFGABEN LEFT OUTER JOIN PERSONAL ON AUFGABEN.BEARBEITET_USERID = PERSONAL.PERS_N_NR WHERE DATEDIFF(DAY, AUFGABE_FAELLIG, CURRENT_DATE) >= 0 AND(AUFGABEN.AUFGABE_AN_ID IN(" + dieserMitarbeiter.GruppenChefString + ") AND AUFGABEN.AUFGABE_AN_G_ODER_U = 'G') ORDER BY AUFGABE_FAELLIG DESC";

                    break;
                default:
                    // Any other type returns an empty table without querying the database.
                    return new DataTable();
            }

            DataTable dt = new DataTable();
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                FbCommand cmd = new FbCommand(sql, thisConnection);
                // The group-lead query has no @USER_ID, but the parameter is still added for all
                // three types.
                cmd.Parameters.AddWithValue("@USER_ID", dieserMitarbeiter.USER_ID);

                FbDataAdapter da = new FbDataAdapter(cmd);
                da.Fill(dt);
                thisConnection.Close();
            }
            return dt;
        }

        /// <summary>
        /// Diese Methdoe setzt die Konfigurationszeiten in der Datenbank. Falls isConfig true ist, wird die Zeit der Konfiguration gesetzt, falls nicht die Zeit der Aufgaben
        /// </summary>
        /// <param name="isConfig"></param>
        internal static void UpdateKonfigurationTimes(bool isConfig = false)
        {
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();
                string sql = "";
                // Only the row with the matching KEY_NAME gets the timestamp; if that row does not
                // exist, nothing is updated and no error is raised.
                if (isConfig)
                    sql = "UPDATE KONFIGURATION SET KEY_VALUE = CURRENT_TIMESTAMP WHERE KEY_NAME = 'CONFIG_CHANGED_TIME'";
                else
                    sql = "UPDATE KONFIGURATION SET KEY_VALUE = CURRENT_TIMESTAMP WHERE KEY_NAME = 'AUFGABEN_CHANGED_TIME'";
                FbCommand cmd = new FbCommand(sql, thisConnection);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (FbException ex) when (ex.ErrorCode == 335544336)
                {
                    // Update-Konflikt (isc_deadlock): eine andere Verbindung schreibt die Zeit im selben Augenblick.
                }
                thisConnection.Close();
            }
        }

        /// <summary>
        /// Diese Methdoe sucht nach Aufgaben nach einem bestimmten Titel, wenn diese vorhanden sind, werden sie in einer Datatable zurückgegeben
        /// </summary>
        /// <param name="aufgabenTitle"></param>
        /// <param name="nurAufgabenMitZeiterfassung"></param>
        /// <returns>DataTable: TITEL, A_NR, STATUS(Aktiv, Erledigt)</returns>
        internal static DataTable SucheAufgabenIdsNachTitel(string aufgabenTitle, bool nurAufgabenMitZeiterfassung)
        {
            string whereAnweisung;
            whereAnweisung = "UPPER(TITEL) LIKE @TITLE";
            // A numeric search term also matches task numbers, e.g. "123" also finds A_NR 123,
            // 1230 or 5123, because of the LIKE with wildcards on both sides.
            if (int.TryParse(aufgabenTitle, out _))
                whereAnweisung = "(UPPER(TITEL) LIKE @TITLE OR A_NR LIKE @TITLE)";

            // Open and finished tasks are merged with UNION, so a task in both tables shows up
            // once per status.
            string sqlSel = $@"SELECT A_NR, TITEL, Status FROM  
                        (SELECT A_NR, TITEL, 'Aktiv' as Status FROM AUFGABEN WHERE {whereAnweisung}
                        UNION SELECT A_NR, TITEL, 'Erledigt' as Status FROM AUFGABEN_ERLEDIGT WHERE {whereAnweisung}) 
                        results";
            if (nurAufgabenMitZeiterfassung)
                sqlSel += " WHERE results.A_NR IN (SELECT A_NR FROM AUFGABEN_ZEIT)";
            sqlSel += " ORDER BY A_NR DESC";
            DataTable returnDataTable = new DataTable();
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                FbCommand cmd = new FbCommand(sqlSel, thisConnection);
                // The term is made uppercase to match UPPER(TITEL), which makes the search ignore
                // case. A null title would throw here.
                cmd.Parameters.AddWithValue("@TITLE", "%" + aufgabenTitle.ToUpper() + "%");

                FbDataAdapter da = new FbDataAdapter(cmd);
                da.Fill(returnDataTable);

                cmd.Dispose();
                thisConnection.Close();
            }
            
            return returnDataTable;
        }

        /// <summary>
        /// Prüft ob in der Datenbank DIE Einstellung ISCONFIGURED den Wert 1 hat. Zurück kommt true wenn 1 ist, false falls nicht
        /// </summary>
        /// <returns></returns>
        internal static bool IsConfigured()
        {
            object value;
            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();
                string sql = "SELECT KEY_VALUE FROM KONFIGURATION WHERE KEY_NAME = 'ISCONFIGURED'";

                FbCommand cmd = new FbCommand(sql, thisConnection);

                value = cmd.ExecuteScalar();

                thisConnection.Close();
            }
            // A missing row (null) or any value other than "1" means the system is not configured.
            return value != null && value.ToString() == "1";
        }

        /// <summary>
        /// Diese Methode lädt die aktuelle Einstellungen aus der Configuarion-Instanz in die Einstellungs-Klasse
        /// </summary>
        internal static void LadeEinstellungen()
        {
            // The settings are built from the server configuration and replace the global settings
            // as a whole.
            GlobaleVariabeln.Einstellungen = new Einstellungen(
                ServerHilfsklasse.cfg.ServerKonfiguration.SMTP_HOST,
                ServerHilfsklasse.cfg.ServerKonfiguration.SMTP_USER,
                ServerHilfsklasse.cfg.ServerKonfiguration.SMTP_PASSWORT,
                ServerHilfsklasse.cfg.ServerKonfiguration.SMTP_PORT,
                ServerHilfsklasse.cfg.ServerKonfiguration.SMTP_USE_SSL,
                ServerHilfsklasse.cfg.ServerKonfiguration.SMTP_ABSENDE_EMAIL,
                ServerHilfsklasse.cfg.ServerKonfiguration.SMTP_ABSENDE_NAME,
                ServerHilfsklasse.cfg.ServerKonfiguration.MAIL_VERFAHREN,
                ServerHilfsklasse.cfg.ServerKonfiguration.DynDNSUrl,
                ServerHilfsklasse.cfg.ServerKonfiguration.ANZEIGE_ERLEDIGTE_AUFGABEN_LIMIT);
        }

        /// <summary>
        /// Diese Methode Liefert eine Datatable, welche alle Aufgaben eines Mitarbeiters von AUFGABE_START bis Aufgabe_Faellig zurückgibt.
        /// </summary>
        /// <param name="USER_ID"></param>
        /// <param name="AUFGABE_START"></param>
        /// <param name="AUFGABE_FAELLIG"></param>
        internal static DataTable GetMitarbeiterAuslastung(int USER_ID, DateTime AUFGABE_START, DateTime AUFGABE_FAELLIG)
        {
            DataTable dataTable = new DataTable();
            try
            {
                using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
                {
                    thisConnection.Open();

                    // Tasks that overlap the period are returned: they start before or when the period
                    // ends and are due on or after its start.
                    string sql = "SELECT AUFGABE_START,AUFGABE_FAELLIG,ERLEDIGT_PROZENT,AUFGABE_DAUER FROM AUFGABEN WHERE BEARBEITET_USERID = @USER_ID AND AUFGABE_START <= @AUFGABE_FAELLIG AND AUFGABE_FAELLIG >= @AUFGABE_START";
                    FbCommand cmd = new FbCommand(sql, thisConnection);
                    cmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd.Parameters.AddWithValue("@AUFGABE_START", AUFGABE_START);
                    cmd.Parameters.AddWithValue("@AUFGABE_FAELLIG", AUFGABE_FAELLIG);

                    FbDataAdapter adap = new FbDataAdapter(cmd);
                    adap.Fill(dataTable);
                    thisConnection.Close();
                }
                return dataTable;
            }
            catch (Exception mEx)
            {
                // On error, an empty table is returned, so callers cannot tell an error from "no
                // tasks".
                if (ServerHilfsklasse.cfg.ServerKonfiguration.ReportErrors) IxnotorReporter.WebReport(IxnotorReporter.ReportType.Fehler, mEx.Message, "#Server_GetMitarbeiterAuslastung1");
                return dataTable;
            }
        }

        /// <summary>
        /// Diese Methode löscht alle Punkte aus der Datenbank, bis zu dem ausgewählten Datum.
        /// </summary>
        /// <param name="LöschenBis"></param>
        /// <returns></returns>
        internal static bool PunkteBereinigen(DateTime LöschenBis)
        {
            try
            {
                using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
                {
                    thisConnection.Open();


                    string sql = "DELETE FROM PUNKTE_VERLAUF WHERE PUNK_D_ERHALT < @DATE";
                    FbCommand cmd = new FbCommand(sql, thisConnection);
                    // The date is passed as a culture-dependent short date string, so the database
                    // has to be able to read the server's date format. The time of day is dropped,
                    // so rows from the cutoff day itself are kept.
                    cmd.Parameters.AddWithValue("@DATE", LöschenBis.ToShortDateString());
                    cmd.ExecuteNonQuery();
                    thisConnection.Close();
                }
                return true;
            }
            catch (Exception mEx)
            {
                if (ServerHilfsklasse.cfg.ServerKonfiguration.ReportErrors) IxnotorReporter.WebReport(IxnotorReporter.ReportType.Fehler, mEx.Message, "#Server_ErledigteAufgabenLöschen1");
                return false;
            }
        }

        /// <summary>
        /// Diese Methode löscht alle erledigte Aufgaben aus der Datenbank, welche vor einem bestimmten Datum gelöst wurden.
        /// </summary>
        /// <param name="LöschenBis"></param>
        /// <returns></returns>
        internal static bool ErledigteAufgabenLöschen(DateTime LöschenBis)
        {
            try
            {
                using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
                {
                    thisConnection.Open();
                    
                    string sql = "delete from AUFGABEN_ERLEDIGT where AUFGABE_FAELLIG < @DATE";
                    FbCommand cmd = new FbCommand(sql, thisConnection);
                    // The same date handling applies here: only finished tasks due before the
                    // start of the cutoff day are deleted.
                    cmd.Parameters.AddWithValue("@DATE", LöschenBis.ToShortDateString());
                    cmd.ExecuteNonQuery();
                    thisConnection.Close();
                }
                return true;
            }
            catch (Exception mEx)
            {
                if (ServerHilfsklasse.cfg.ServerKonfiguration.ReportErrors) IxnotorReporter.WebReport(IxnotorReporter.ReportType.Fehler, mEx.Message, "#Server_ErledigteAufgabenLöschen1");
                return false;
            }
        }

        /// <summary>
        /// Dieser Methode löscht alle zudem Mitarbeiter gehörigen Aufgaben, ebenso wie Verläufe, Kommentare, Punkte und Ähnliches aus der Datenbank.
        /// </summary>
        /// <param name="USER_ID">Der zu löschende Mitarbeiter</param>    
        /// <param name="admin_user_id">Mitarbeiter, der die Gruppenleitung des gelöschten Mitarbeiters übernimmt</param>    
        /// <returns>Gibt true bei erfolgreicher Ausführung zurück</returns>
        internal static bool InaktiveMitarbeiterLöschen(int USER_ID, int admin_user_id)
        {
            try
            {
                using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
                {
                    // The statements run one after another with no transaction. If one fails, the
                    // earlier deletions stay in place and the method returns false without
                    // logging.
                    string sql = "DELETE FROM PERSONAL WHERE PERS_N_NR = @USER_ID";
                    thisConnection.Open();
                    FbCommand cmd = new FbCommand(sql, thisConnection);
                    cmd.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();

                    sql = "DELETE FROM AUFGABEN WHERE AUFGABE_AN_ID = @USER_ID AND AUFGABE_AN_G_ODER_U = 'U'";
                    FbCommand cmd2 = new FbCommand(sql, thisConnection);
                    cmd2.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd2.ExecuteNonQuery();
                    cmd2.Dispose();

                    sql = "DELETE FROM AUFGABEN WHERE BEARBEITET_USERID = @USER_ID";
                    FbCommand cmd3 = new FbCommand(sql, thisConnection);
                    cmd3.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd3.ExecuteNonQuery();
                    cmd3.Dispose();

                    // All tasks the staff member created are deleted too, including those assigned
                    // to other people.
                    sql = "DELETE FROM AUFGABEN WHERE ANLAGE_USERID = @USER_ID";
                    FbCommand cmd4 = new FbCommand(sql, thisConnection);
                    cmd4.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd4.ExecuteNonQuery();
                    cmd4.Dispose();

                    sql = "DELETE FROM AUFGABEN_ERLEDIGT WHERE AUFGABE_AN_ID = @USER_ID AND AUFGABE_AN_G_ODER_U = 'U'";
                    FbCommand cmd5 = new FbCommand(sql, thisConnection);
                    cmd5.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd5.ExecuteNonQuery();
                    cmd5.Dispose();

                    sql = "DELETE FROM AUFGABEN_ERLEDIGT WHERE BEARBEITET_USERID = @USER_ID";
                    FbCommand cmd6 = new FbCommand(sql, thisConnection);
                    cmd6.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd6.ExecuteNonQuery();
                    cmd6.Dispose();

                    sql = "DELETE FROM KOMMENTARE WHERE PERS_N_NR = @USER_ID";
                    FbCommand cmd7 = new FbCommand(sql, thisConnection);
                    cmd7.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd7.ExecuteNonQuery();
                    cmd7.Dispose();

                    sql = "DELETE FROM P_2_PG WHERE PERS_N_NR = @USER_ID";
                    FbCommand cmd8 = new FbCommand(sql, thisConnection);
                    cmd8.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd8.ExecuteNonQuery();
                    cmd8.Dispose();

                    sql = "DELETE FROM AUFGABEN_ZEIT WHERE PERS_N_NR = @USER_ID";
                    FbCommand cmd9 = new FbCommand(sql, thisConnection);
                    cmd9.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd9.ExecuteNonQuery();
                    cmd9.Dispose();

                    sql = "DELETE FROM ZEITEN WHERE PERS_N_NR = @USER_ID";
                    FbCommand cmd10 = new FbCommand(sql, thisConnection);
                    cmd10.Parameters.AddWithValue("@USER_ID", USER_ID);
                    cmd10.ExecuteNonQuery();
                    cmd10.Dispose();

                    // Groups led by the deleted staff member are given to admin_user_id, so no
                    // group is left with a leader who no longer exists.
                    string command = "UPDATE PERSONALGRUPPEN SET PG_N_NR_CHEFF = @CHEF_ID WHERE PG_N_NR_CHEFF = @USERID";
                    FbCommand cmd12 = new FbCommand(command, thisConnection);
                    cmd12.Parameters.AddWithValue("@CHEF_ID", admin_user_id);
                    cmd12.Parameters.AddWithValue("@USERID", USER_ID);
                    cmd12.ExecuteNonQuery();
                    cmd12.Dispose();

                    thisConnection.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gibt die Kunden zurück, welche Aufgaben im Zeitraum innehaben.
        /// </summary>
        /// <param name="zeitraum"></param>
        /// <param name="nurAbzurechnende"></param>
        /// <returns></returns>
        internal static DataTable GetKunden(Zeitraum zeitraum, bool nurAbzurechnende)
        {
            var returnValue = new DataTable();
            string query = @"SELECT  
    CASE WHEN A.KUNDENNUMMER IS NOT NULL THEN
         A.KUNDENNUMMER
    ELSE
         AE.KUNDENNUMMER
    END AS KUNDENNUMMER,
    K.KUNDENNAME,
    SUM(DATEDIFF(minute from AZ.ANFANGSZEIT to AZ.ENDZEIT)) as Minuten
    FROM AUFGABEN_ZEIT AZ
	LEFT JOIN AUFGABEN A ON(A.A_NR = AZ.A_NR)
    LEFT JOIN AUFGABEN_ERLEDIGT AE ON(AZ.A_NR = AE.A_NR)
    LEFT JOIN KUNDEN K ON (
    K.KUNDENNUMMER = CASE WHEN A.KUNDENNUMMER IS NOT NULL THEN
         A.KUNDENNUMMER
    ELSE
         AE.KUNDENNUMMER
    END) 
    WHERE CAST(ANFANGSZEIT AS DATE) >= CAST(@STARTDATUM as DATE) AND CAST(ENDZEIT as DATE) <= CAST(@ENDDATUM AS DATE)";
            // Entries whose task has no customer number, or an empty one, are left out.
            query += @" AND ((A.KUNDENNUMMER <> '' AND A.KUNDENNUMMER IS NOT NULL) OR (AE.KUNDENNUMMER <> '' AND AE.KUNDENNUMMER IS NOT NULL))";
            if (nurAbzurechnende)
                query += @" AND (A.AUFGABE_WIRD_ABGERECHNET = '1' OR AE.AUFGABE_WIRD_ABGERECHNET = '1')";
            query += @" GROUP BY KUNDENNUMMER, KUNDENNAME 
HAVING SUM(DATEDIFF(minute from AZ.ANFANGSZEIT to AZ.ENDZEIT)) >= 0";

            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                FbCommand cmd = new FbCommand(query, thisConnection);
                cmd.Parameters.AddWithValue("@STARTDATUM", zeitraum.Von);
                cmd.Parameters.AddWithValue("@ENDDATUM", zeitraum.Bis);
                FbDataAdapter adap = new FbDataAdapter(cmd);
                adap.Fill(returnValue);
                adap.Dispose();
                cmd.Dispose();
                thisConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Gibt die Zeiten eines Mitarbeiters zurück.
        /// </summary>
        /// <param name="nachricht">Nachricht die die Informationen enthält.</param>
        /// <returns></returns>
        internal static DataTable GetZeiten(GetZeitenNachricht nachricht)
        {
            var retValue = new DataTable();
            string query = @"SELECT AZ.*,
CASE WHEN A.KUNDENNUMMER IS NULL THEN
    AE.KUNDENNUMMER
ELSE
    A.KUNDENNUMMER
END AS KUNDENNUMMER,
CASE WHEN A.TITEL IS NULL THEN
    AE.TITEL
ELSE
    A.TITEL
END AS TITEL,
CASE WHEN A.AUFGABE_WIRD_ABGERECHNET IS NULL THEN
    AE.AUFGABE_WIRD_ABGERECHNET
ELSE
    A.AUFGABE_WIRD_ABGERECHNET
END AS AUFGABE_WIRD_ABGERECHNET
FROM AUFGABEN_ZEIT AZ
LEFT JOIN AUFGABEN A ON (A.A_NR = AZ.A_NR)
LEFT JOIN AUFGABEN_ERLEDIGT AE ON (AE.A_NR = AZ.A_NR)
WHERE ";
            // bekannteAuswertung is false for an unknown kind of report; then an empty table is
            // returned without querying the database.
            var bekannteAuswertung = true;

            switch(nachricht.AuswertungNach)
            {
                case AuswertungNach.Aufgabe:
                    query += " AZ.A_NR = @AUFGABENID";
                    break;
                case AuswertungNach.Kundenummer:
                    query += @" CAST(AZ.ANFANGSZEIT AS DATE) >= CAST(@STARTDATUM AS DATE) AND CAST(AZ.ENDZEIT AS DATE) <= CAST(@ENDDATUM AS DATE) AND (A.KUNDENNUMMER = @KUNDENNUMMER OR AE.KUNDENNUMMER = @KUNDENNUMMER)";
                    if (nachricht.NurAbzurechnende)
                        query += @" AND (A.AUFGABE_WIRD_ABGERECHNET = '1' OR AE.AUFGABE_WIRD_ABGERECHNET = '1')";
                    break;
                case AuswertungNach.Mitarbeiter:
                    query += @" CAST(AZ.ANFANGSZEIT AS DATE) >= CAST(@STARTDATUM AS DATE) AND CAST(AZ.ENDZEIT AS DATE) <= CAST(@ENDDATUM AS DATE) AND (AZ.PERS_N_NR = @PERS_N_NR)";
                    if (nachricht.NurAbzurechnende)
                        query += @" AND (A.AUFGABE_WIRD_ABGERECHNET = '1' OR AE.AUFGABE_WIRD_ABGERECHNET = '1')";
                    break;
                default:
                    bekannteAuswertung = false;
                    break;
            }

            // Entries without an end time, or with the DateTime.MinValue placeholder, are still
            // running and are left out.
            query += " AND ENDZEIT IS NOT NULL AND ENDZEIT <> '01.01.0001 00:00:00'";

            query += " ORDER BY A_NR, ANFANGSZEIT, ENDZEIT";

            if (!bekannteAuswertung)
                return new DataTable();

            using (FbConnection thisConnection = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                thisConnection.Open();

                FbCommand cmd = new FbCommand(query, thisConnection);
                // All five parameters are always set, whatever the report kind needs.
                cmd.Parameters.AddWithValue("@STARTDATUM", nachricht.Zeitraum.Von);
                cmd.Parameters.AddWithValue("@ENDDATUM", nachricht.Zeitraum.Bis);
                cmd.Parameters.AddWithValue("@AUFGABENID", nachricht.A_NR);
                cmd.Parameters.AddWithValue("@KUNDENNUMMER", nachricht.Kundennummer);
                cmd.Parameters.AddWithValue("@PERS_N_NR", nachricht.USER_ID);
                var adap = new FbDataAdapter(cmd);
                try
                {
                    adap.Fill(retValue);
                }
                catch (FbException fbEx)
                {
                    // On an SQL error, the error and the query are logged and an empty or partly
                    // filled table is returned instead of an exception.
                    AufgabenService.ServerLog.WriteLine("#GetZeiten1 FbException:  " + fbEx.Message + " SQL: " + query, LogTyp.FEHLER, true);
                }
                finally
                {
                    thisConnection.Close();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Wandelt das Bild in ein Byte[] um, um es an den Client schicken zu können
        /// </summary>
        /// <param name="imageIn">Eingehendes Image</param>
        /// <returns></returns>
        private static byte[] ImageToByteArray(System.Drawing.Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, ImageFormat.Png);
            return ms.ToArray();
        }

        /// <summary>
        /// Diese Methode gibt eine Farbe zurück (Schwarz oder Weiß) Je nach dem auf welcher Seite der Farbskala die Eingabefarbe ist, aufgrund des Kontrastes
        /// </summary>
        /// <param name="c">Eingabefarbe</param>
        /// <returns>White oder Black </returns>
        private static System.Drawing.Color GetReadableForeColor(System.Drawing.Color c)
        {
            // Averages the channels: above 128 gives black text, otherwise white. Example:
            // (200+200+200)/3 = 200, so black; (100+50+50)/3 = 66, so white.
            return (c.R + c.B + c.G) / 3 > 128 ? System.Drawing.Color.Black : System.Drawing.Color.White;
        }

        /// <summary>
        /// Erwartet ein DateTime Objekt und liefert einen Long daraus als Timestamp zurück
        /// </summary>
        /// <param name="value">Ein DateTime-Objekt</param>    
        internal static Int64 ConvertToTimestamp(DateTime value, DateTime value2)
        {
            // The difference is truncated to whole seconds and is negative when value comes before
            // value2. Example: 90.9 seconds gives 90.
            return (Int64)((value - value2).TotalSeconds);
        }

        /// <summary>
        /// Gibt an ob der DataReader die Angegeben Column hat. 
        /// </summary>
        /// <param name="Reader">Der eingehende datareader</param>
        /// <param name="ColumnName">Hat der DataReader die Column</param>
        /// <returns></returns>
        public static bool HasColumn(FbDataReader Reader, string ColumnName)
        {
            foreach (DataRow Row in Reader.GetSchemaTable().Rows)
            {
                // Column names are compared by exact, case-sensitive match.
                if (Row["ColumnName"].ToString() == ColumnName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Schreibt das sql und dessen parameter in das Server-Log
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        internal static void LogSql(string sql, FbParameterCollection parameters)
        {
            if (parameters != null)
            {
                // Parameters are listed one per line as "name: value" under the SQL. A null
                // collection logs only the SQL.
                sql = sql + Environment.NewLine + "Parameter:" + Environment.NewLine;
                foreach (FbParameter p in parameters)
                {
                    sql += string.Format("{0}: {1}{2}", p.ParameterName, p.Value, Environment.NewLine);
                }
            }

            AufgabenService.ServerLog.WriteLine(sql, LogTyp.SQL, true);
        }       

    }
}
