/*
 * Runs the task server as a ServiceBase service. On start it loads settings, creates the log,
 * builds an embedded Firebird connection string, tests it and runs the schema update, checks the
 * Druckvorlagen directory and files, starts an hourly update check and opens a TCP listener whose
 * accept thread wraps each client socket in a ServerThread. Work is shared through static state on
 * ServerHilfsklasse: the connection string, the client thread list, connected staff, tasks
 * awaiting an answer and pending carousel requests. A timer hands out at most one group task per
 * run, and expiry and client disconnects remove entries from that shared state. Stopping ends
 * accepting, waits on client traffic and shuts the embedded database down.
 */
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using AufgabenLibrary.ServerLibrary;
using FirebirdSql.Data.FirebirdClient;
using GalbeNia.Library;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using wyDay.Controls;

namespace AufgabenServer
{
    /// <summary>
    /// Service host that owns the listener, the accept thread, the carousel timer and the update
    /// checker; every step after OnStart depends on the static state OnStart fills in.
    /// </summary>
    public class AufgabenService : ServiceBase
    {
        /// <summary>
        /// Static so the background search thread and the event handlers work on the one instance
        /// created in OnStart.
        /// </summary>
        static AutomaticUpdaterBackend automaticUpdater;
        private Thread automaticUpdaterSearchThread;
        /// <summary>
        /// Drives the carousel distribution; its interval and handler are only set in
        /// ServerStarten, so it stays idle if the listener never starts.
        /// </summary>
        private System.Timers.Timer AUFGABEN_KARUSSEL_TIMER = new System.Timers.Timer();
        /// <summary>
        /// Static and shared with Run, which blocks on it; it stays null when the port or network
        /// check in ServerStarten fails, which is why ServerStoppen tests it.
        /// </summary>
        private static TcpListener listener = null;
        /// <summary>
        /// Default only; ServerStarten always overwrites it with the configured ServerPort before
        /// listening.
        /// </summary>
        private static int _port = 5698;
        /// <summary>
        /// Filled in ServerStarten from the first local IP address or from the configured
        /// ServerHost, and used both for binding and in log messages.
        /// </summary>
        private static string _host = "";
        /// <summary>
        /// Set once the listener and accept thread are running.
        /// </summary>
        private static DateTime serverStarted = new DateTime();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in OnStart before any other startup step, so nothing earlier in OnStart may
        /// write to it.
        /// </summary>
        internal static LogWriter ServerLog;
        /// <summary>
        /// Runs Run; kept so ServerStoppen can abort it before stopping the listener.
        /// </summary>
        Thread empfangeClientsThread;
        public AufgabenService()
        {
            InitializeComponent();
        }

        

        /// <summary>
        /// Startup steps run in a fixed order: settings first, because the log and connection
        /// string read cfg; then the log; then the connection string, which TesteFbConnection and
        /// the update helpers read from ServerHilfsklasse. A failed connection test or database
        /// update throws out of OnStart, so the updater and listener are never started.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // Must run first; every later line reads ServerHilfsklasse.cfg.
            ServerFunktionen.LadeEinstellungen();
            //Starte LogWriter
            if (!ServerHilfsklasse.cfg.ServerKonfiguration.UseDefaultLogPath)
                ServerLog = new LogWriter("aufgaben-server.log", ServerHilfsklasse.cfg.ServerKonfiguration.LogPath);
            else
                ServerLog = new LogWriter("aufgaben-server.log");

            // Size limit and debug flag are taken from the same configuration right after the
            // writer exists, before the first log line.
            ServerLog.MaxLogSize = ServerHilfsklasse.cfg.ServerKonfiguration.MaxLogfileSize;
            ServerLog.DebugMode = ServerHilfsklasse.cfg.ServerKonfiguration.DebugLogging;

            //FBConnection
            FbConnectionStringBuilder connstr = new FbConnectionStringBuilder();
            // Embedded mode with pooling enabled; the pool is what fb_shutdown later closes on
            // stop.
            connstr.ServerType = FbServerType.Embedded;
            connstr.DataSource = ServerHilfsklasse.cfg.ServerKonfiguration.DbServer;
            connstr.Database = ServerHilfsklasse.cfg.ServerKonfiguration.DbName;
            connstr.UserID = ServerHilfsklasse.cfg.ServerKonfiguration.DbUser;
            connstr.Password = ServerHilfsklasse.cfg.ServerKonfiguration.DbPass;
            connstr.Pooling = true;
            // Logs only the pool size the builder reports by default, since MaxPoolSize is not set
            // here.
            LogWriter.ConsoleLog(string.Format("Max DB Pooling: {0}", connstr.MaxPoolSize), LogTyp.INFO);
            // Stored globally so every FbConnection in this file and in helper classes opens with
            // the same settings.
            ServerHilfsklasse.FBConnectionString = connstr.ToString();

            //Teste die FBConnection
            ServerLog.WriteLine("FbConnection: " + OhnePasswort(connstr.ToString()), LogTyp.INFO);
            // Throws on failure, which ends OnStart before the database update is attempted.
            TesteFbConnection();

            //Prüfe auf Datenbank updates
            PrüfeAufDatenbankUpdate();

            //Prüfe auf Druckvorlagen
            ServerLog.WriteLine("Prüfe auf Druckvorlagen Directory...", LogTyp.INFO);
            // The directory check runs before the template check, which presumably needs the
            // directory to exist.
            Druckvorlagen.PrüfeDirectory();

            ServerLog.WriteLine("Prüfe auf Druckvorlagen...", LogTyp.INFO);
            Druckvorlagen.PrüfeAufDruckVorlagen();

            //UpdateChecker initialisieren
            automaticUpdater = new AutomaticUpdaterBackend();
            // Only checks for updates; the result is reported through the two events subscribed
            // below rather than installed.
            automaticUpdater.UpdateType = UpdateType.OnlyCheck;
            automaticUpdater.ServiceName = "GalbeNia";
            automaticUpdater.Initialize();
            automaticUpdater.AppLoaded();

            // Handlers are attached after Initialize and AppLoaded but before the search thread
            // starts, so the first forced check already reaches them.
            automaticUpdater.UpdateAvailable += AutomaticUpdater_UpdateAvailable;
            automaticUpdater.CheckingFailed += AutomaticUpdater_CheckingFailed;

            ServerLog.WriteLine("Starte update Service...", LogTyp.INFO, true);
            automaticUpdaterSearchThread = new Thread(AutomaticUpdateSearch);
            // Background thread, so its endless loop does not keep the process alive after the
            // service stops.
            automaticUpdaterSearchThread.IsBackground = true;
            automaticUpdaterSearchThread.Start();

            //starte den server
            ServerStarten();
        }
        /// <summary>
        /// Forces an update check, then sleeps 3,600,000 ms, one hour, forever; results arrive
        /// through the UpdateAvailable and CheckingFailed handlers.
        /// </summary>
        private void AutomaticUpdateSearch()
        {
            ServerLog.WriteLine("Update Service gestartet!", LogTyp.INFO, true);
            while (true)
            {
                automaticUpdater.ForceCheckForUpdate(true);
                Thread.Sleep(3600000);
            }
        }
        /// <summary>
        /// Only logs the failure; the next hourly check runs regardless.
        /// </summary>
        private void AutomaticUpdater_CheckingFailed(object sender, FailArgs e)
        {
            ServerLog.WriteLine("Suche nach Updates fehlgeschlagen. Fehlermeldung: " + e.ErrorMessage, LogTyp.FEHLER, true);
        }

        /// <summary>
        /// Creates an install-update task for each admin who does not already have one and notifies
        /// that admin. Because the check repeats hourly, the lookup below keeps it to one such user
        /// task per admin. Example: admins 2, 5 and 7 with an existing task for 5 get new tasks for
        /// 2 and 7 only.
        /// </summary>
        private void AutomaticUpdater_UpdateAvailable(object sender, EventArgs e)
        {
            ServerLog.WriteLine("Update verfügbar! Lege Aufgaben für Administratoren an", LogTyp.INFO, true);
            //Prüfe ob Aufgabe schon an alle da ist
            #region aufgabe an alle vorhanden?
            List<int> empfaenger = new List<int>();
            using (FbConnection conn = new FbConnection(ServerHilfsklasse.FBConnectionString))
            {
                conn.Open();
                // Matches on the exact title used for the inserted task below, limited to user
                // tasks ('U'), so both strings must stay identical.
                string statement = "SELECT DISTINCT AUFGABE_AN_ID FROM AUFGABEN WHERE TITEL = 'Aufgabenplanung Update installieren' AND AUFGABE_AN_G_ODER_U = 'U'";

                using (FbCommand cmd = new FbCommand(statement, conn))
                {
                    FbDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        int empfaengerId;
                        // A value that does not parse leaves empfaengerId at 0, and 0 is then
                        // added to the list.
                        int.TryParse(rd["AUFGABE_AN_ID"].ToString(), out empfaengerId);
                        empfaenger.Add(empfaengerId);
                    }
                }
                conn.Close();
            }
            #endregion

            // Loaded fresh on each event, so admins added since startup are included.
            MitarbeiterCollection mitarbeiterCollection = new MitarbeiterCollection(ServerFunktionen.GetMitarbeiter(true));

            foreach (Mitarbeiter m in mitarbeiterCollection.GetAdmins())
            {
                if (!empfaenger.Contains(m.USER_ID))
                {
                    // Due ten days after creation; the task is addressed to and marked as edited
                    // by the admin it is created for.
                    ServerAufgabe updateAufgabe = new ServerAufgabe(ServerHilfsklasse.FBConnectionString)
                    {
                        TITEL = "Aufgabenplanung Update installieren",
                        ANLAGE_USERID = 1,
                        AUFGABE_AN_G_ODER_U = "U",
                        AUFGABE_START = DateTime.Now,
                        AUFGABE_FAELLIG = DateTime.Now.AddDays(10),
                        BEARBEITET_USERID = m.USER_ID,
                        AUFGABE_AN_ID = m.USER_ID,
                        BESCHREIBUNG = "Es wurde festgestellt, dass ein Update für die Ixnotor Aufgabenplanung verfügbar ist. Bitte spielen Sie dieses möglichst zeitnah ein.",
                        WICHTIGKEIT = 3
                    };
                    // Inserted before the message is built, so the Aufgabe sent to the client
                    // reflects the stored task.
                    updateAufgabe.InsertAufgabe();

                    ServerProtokoll<AufgabenNachricht> protokoll = new ServerProtokoll<AufgabenNachricht>(new AufgabenNachricht(new Aufgabe(updateAufgabe), AufgabeAktion.Anlegen));
                    // Sent only to the admin the task was created for.
                    ServerFunktionen.SendMessage(protokoll, m.USER_ID);
                }
            }
        }


        /// <summary>
        /// Closes every connection of the embedded Firebird, pooled or not. Without this they stay open until the
        /// process ends, and Firebird's own cleanup at process exit then never finishes under mono-service.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("fbembed")]
        private static extern int fb_shutdown(uint timeout, int reason);

        /// <summary>
        /// Stops clients and the listener first, then closes all embedded Firebird connections via
        /// fb_shutdown so nothing is left open at process exit.
        /// </summary>
        protected override void OnStop()
        {
            ServerStoppen();
            fb_shutdown(5000, 0);
        }

        /// <summary>
        /// Runs the service in a console: starts it, blocks until Enter is pressed, then stops it.
        /// </summary>
        internal void TestStartupAndStop(string[] args)
        {
            this.OnStart(args);
            Console.ReadLine();
            this.OnStop();
        }

        /// <summary>
        /// Opens and closes one connection only to prove the settings work; on failure it writes
        /// the error to both the event log and the server log with the password masked, then
        /// rethrows so OnStart aborts.
        /// </summary>
        private void TesteFbConnection()
        {
            try
            {
                using (FbConnection conn = new FbConnection(ServerHilfsklasse.FBConnectionString))
                {
                    conn.Open();
                    conn.Close();
                }
            }
            catch (Exception E)
            {
                ServerHilfsklasse.eventLog.WriteEventLog("Die Verbindung zum Firebird-Server ist fehlgeschlagen." + Environment.NewLine + "Fehler: " + E.Message + Environment.NewLine + "ConnectionString: " + OhnePasswort(ServerHilfsklasse.FBConnectionString), EventLogEntryType.Error);
                ServerLog.WriteLine("Die Verbindung zum Firebird Server ist fehlgeschlagen." + Environment.NewLine + "Fehler: " + E.Message + Environment.NewLine + "ConnectionString: " + OhnePasswort(ServerHilfsklasse.FBConnectionString), LogTyp.FEHLER, true);
                throw;
            }
        }

        /// <summary>
        /// Parses the string into a new builder and replaces only the password with "***"; the
        /// passed string itself is unchanged.
        /// </summary>
        private static string OhnePasswort(string connectionString)
        {
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder(connectionString);
            builder.Password = "***";
            return builder.ToString();
        }

        /// <summary>
        /// Constructing DBUpdate performs the update; a set Fehler flag aborts startup with an
        /// ApplicationException, after an optional web report when ReportErrors is on.
        /// </summary>
        private void PrüfeAufDatenbankUpdate()
        {
            var update = new DBUpdate();
            if (update.Fehler)
            {
                if (ServerHilfsklasse.cfg.ServerKonfiguration.ReportErrors)
                    IxnotorReporter.WebReport(IxnotorReporter.ReportType.Warnung, "Der AufgabenServer konnte nicht gestartet werden, da das Update der Datenbank fehlgeschlagen ist!" + Environment.NewLine + update.FehlerText, "#DBUPDATE1");
                throw new ApplicationException("Der AufgabenServer konnte nicht gestartet werden, da das Update der Datenbank fehlgeschlagen ist!" + Environment.NewLine + update.FehlerText);
            }
        }

        /// <summary>
        /// Chooses host and port, then starts listening only if the port is free and a network card
        /// exists; if either check fails, no listener, accept thread or timer is started and
        /// nothing is logged here.
        /// </summary>
        private void ServerStarten()
        {
            List<IPAddress> ipadressen = IPHelper.GetIPAddresses().ToList();
            if (ipadressen.Count > 0)
            {
                // The first address IPHelper returns is the default; a non-blank configured
                // ServerHost replaces it below.
                _host = ipadressen.First().ToString();
            }
            else
            {
                ServerLog.WriteLine("Der Server konnte nicht gestartet werden, da keine IP zur verfügung steht!", LogTyp.FEHLER, true);
                ServerHilfsklasse.eventLog.WriteEventLog("Der Server konnte nicht gestartet werden, da keine IP zur verfügung steht!", EventLogEntryType.Error);
                // Exit code 1 ends the whole process at this point and reports the failed start.
                Environment.Exit(1);
            }

            _port = ServerHilfsklasse.cfg.ServerKonfiguration.ServerPort;
            if (!string.IsNullOrWhiteSpace(ServerHilfsklasse.cfg.ServerKonfiguration.ServerHost))
                _host = ServerHilfsklasse.cfg.ServerKonfiguration.ServerHost;

            // Both checks must pass; the port check uses the configured port, not the default.
            if (ServerFunktionen.IsPortAvailable(_port) && ServerFunktionen.HatNetzwerkKarte())
            {
                try
                {
                    IPAddress addr = IPAddress.Parse(_host);
                    // The host string must be a literal IP address, since IPAddress.Parse does no
                    // name lookup; a host name throws here and lands in the catch.
                    listener = new TcpListener(addr, _port);
                    listener.Start();
                }
                catch (Exception)
                {
                    ServerLog.WriteLine("Der Server konnte nicht auf der Adresse " + _host + ":" + _port.ToString() + " gestartet werden", LogTyp.FEHLER, true);
                    ServerHilfsklasse.eventLog.WriteEventLog("Der Server konnte unter der Adresse " + _host + ":" + _port.ToString() + " nicht gestartet werden. Prüfen Sie die Einstellungen im AufgabenServerManager.", EventLogEntryType.Error, 1);
                    // Rethrown so OnStart fails instead of running without a listener.
                    throw;
                }
                // Started only after listener.Start succeeded, because Run calls AcceptSocket on
                // it at once.
                empfangeClientsThread = new Thread(new ThreadStart(this.Run));
                empfangeClientsThread.Start();

                serverStarted = DateTime.Now;
                ServerHilfsklasse.eventLog.WriteEventLog(serverStarted.ToString() + " - Der Server wurde gestartet und ist unter folgender Adresse erreichbar " + _host + ":" + _port.ToString(), EventLogEntryType.Information);
                ServerLog.WriteLine("Der Server wurde auf der Adresse " + _host + ":" + _port.ToString() + " gestartet", LogTyp.INFO, true);

                // KARUSSELL_ZEIT is in minutes; for example 3 gives 180,000 ms between runs.
                AUFGABEN_KARUSSEL_TIMER.Interval = ServerHilfsklasse.cfg.ServerKonfiguration.KARUSSELL_ZEIT * 60000;
                AUFGABEN_KARUSSEL_TIMER.Elapsed += new ElapsedEventHandler(AUFGABEN_KARUSSEL_TIMER_Elapsed);
                AUFGABEN_KARUSSEL_TIMER.Enabled = true;
            }
        }

        /// <summary>
        /// Abort the accept thread first, then stop the listener, so no new clients arrive and the
        /// blocked accept does not end in an unhandled socket exception. Each client is then told
        /// to stop, and this call blocks, checking every second, until that client has finished
        /// sending and receiving.
        /// </summary>
        private void ServerStoppen()
        {
            // Only aborted while still running; a thread that never started leaves the field null.
            if (empfangeClientsThread != null)
                if (empfangeClientsThread.IsAlive)
                    empfangeClientsThread.Abort();
            if (listener != null)
                listener.Stop();
            // Iterates a copy, so disconnect handlers removing threads from ClientThreads during
            // the wait do not break the loop.
            List<ServerThread> Connections = new List<ServerThread>(ServerHilfsklasse.ClientThreads);
            foreach (ServerThread current in Connections)
            {
                Console.WriteLine("Trenne Verbindung: {0} - {1}", current.IP, current.DieserMitarbeiter.USERNAME);
                current.stop = true;
                // Waits until the client has no send or receive in progress.
                while (current.isSendingData || current.isReceivingData)
                {
                    Thread.Sleep(1000);
                }
            }
        }


        /// <summary>
        /// This blocks on AcceptSocket in a loop. It ends when the thread is aborted during
        /// shutdown, before the listener is stopped.
        /// </summary>
        public void Run()
        {
            while (true)
            {
                // Blocks until a client connects; aborting the thread ends the loop from here.
                Socket client = listener.AcceptSocket();
                ServerHilfsklasse.eventLog.WriteEventLog(((IPEndPoint)client.RemoteEndPoint).Address.ToString() + " hat eine Verbindung aufgebaut", EventLogEntryType.Information, 200);
                ServerLog.WriteLine(((IPEndPoint)client.RemoteEndPoint).Address.ToString() + " hat eine Verbindung aufgebaut.", LogTyp.INFO, true);
                //Start a new ServerConnection with the new Socket
                ServerThread st = new ServerThread(client);
                st.ClientDisconnected += new ClientEventHandler(ClientThread_ClientDisconnected);
                ServerHilfsklasse.ClientThreads.Add(st);
            }
        }

        /// <summary>
        /// One distribution run: first expire old requests, then pick one carousel task at random
        /// and either force it onto a staff member or ask one and record the request.
        /// </summary>
        private void AUFGABEN_KARUSSEL_TIMER_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped while this run works and restarted on every exit path, so runs
            // never overlap even when the work takes longer than the interval. A task someone has
            // open for editing ends the run early, so the Add below does not throw for it.
            AUFGABEN_KARUSSEL_TIMER.Stop();

            // A snapshot is iterated so changes to the shared request list, such as by the
            // disconnect handler, do not invalidate the enumeration.
            List<Angefragt> looplist = new List<Angefragt>(ServerHilfsklasse.KarusselAngefragt);
            foreach (Angefragt angefragt in looplist)
            {
                // A request counts as expired five minutes after it was made; for example one made
                // at 10:00 expires on the first run at or after 10:05.
                if ((DateTime.Now - angefragt.Zeitpunkt).TotalMinutes >= 5)
                {
                    //Hole alle Sockets des zugehörigen Users
                    Socket[] UserSockets = ServerHilfsklasse.ClientThreads.Where(x => x.DieserMitarbeiter != null && x.IstEingeloggt && x.DieserMitarbeiter.USER_ID == angefragt.UserId).Select(x => x.Connection).ToArray();

                    //Sende Message: Absage
                    ServerProtokoll<ObjectNachricht> protokoll = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(angefragt.A_NR, ObjectNachricht.ObjektType.KarussellAnfrageExpired));
                    ServerLog.WriteLine(string.Format("Karusselanfrage für die Aufgabe {0} an User {1} ist abgelaufen. Anfragezeitpunkt: {2}", angefragt.A_NR, angefragt.UserId, angefragt.Zeitpunkt), LogTyp.Debug, true);
                    foreach (Socket s in UserSockets)
                    {
                        // The same protocol object is sent to each socket.
                        protokoll.Send(s);
                    }

                    //Entferne ausstehende Aufgabe
                    if (ServerHilfsklasse.aufgabenInBearbeitung.ContainsKey(angefragt.A_NR))
                        ServerHilfsklasse.aufgabenInBearbeitung.Remove(angefragt.A_NR);
                }
            }

            //DataTable mit zu verteilenden Aufgaben
            DataTable table = ServerFunktionen.GetKarusselaufgaben();
            // With no rows the run skips distribution and only restarts the timer.
            if (table.Rows.Count >= 1)
            {
                //Random Weise Aufgabe herraussuchen
                Random rand = new Random();

                // Upper bound is exclusive, so any row index from 0 to Count-1 can be drawn.
                int indexAufgabe = rand.Next(0, table.Rows.Count);

                long A_NR;
                long.TryParse(table.Rows[indexAufgabe]["A_NR"].ToString(), out A_NR);

                // The task is reloaded by A_NR so its fields, deny count and dates are current.
                ServerAufgabe aufgabe = new ServerAufgabe(ServerHilfsklasse.FBConnectionString, A_NR, true);
                aufgabe.EnableRtfText = false;

                // Only group tasks can be distributed; a user task ends this run and restarts the
                // timer.
                if (aufgabe.AUFGABE_AN_G_ODER_U == "U")
                {
                    ServerLog.WriteLine(string.Format("Die Aufgabe {0} ID: {1} kann nicht verteilt werden, da es sich bei der Aufgabe um keine Gruppenaufgabe handelt.", aufgabe.TITEL, aufgabe.A_NR), LogTyp.WARNUNG, true);
                    AUFGABEN_KARUSSEL_TIMER.Start();
                    return;
                }

                if (ServerHilfsklasse.aufgabenInBearbeitung.ContainsKey(A_NR))
                {
                    ServerLog.WriteLine(string.Format("Die Aufgabe {0} ID: {1} wird gerade bearbeitet und wird in diesem Durchlauf nicht verteilt.", aufgabe.TITEL, aufgabe.A_NR), LogTyp.INFO, true);
                    AUFGABEN_KARUSSEL_TIMER.Start();
                    return;
                }

                ServerLog.WriteLine(string.Format("Die Aufgabe {0} wurde zum verteilen ausgewählt. (ID: {1})", aufgabe.TITEL, aufgabe.A_NR), LogTyp.Debug, true);

                DateTime jetzt = DateTime.Now;

                //Berechne Gesamtzeit
                long GesamtZeit = ServerFunktionen.ConvertToTimestamp(aufgabe.AUFGABE_FAELLIG, aufgabe.AUFGABE_START);
                // Both figures come from the same ConvertToTimestamp helper, so GesamtZeit and
                // ÜbrigeZeit are on one scale.
                long ÜbrigeZeit = ServerFunktionen.ConvertToTimestamp(aufgabe.AUFGABE_FAELLIG, jetzt);
                // The configured share of the full span, as a threshold; for example a span of
                // 100,000 at 20 percent gives 20,000.
                double checkZeit = (GesamtZeit * ServerHilfsklasse.cfg.ServerKonfiguration.KARUSSELL_ANNAHMEPFLICHT_PROZENT) / 100;
                // AUFGABE_DAUER multiplied by 3600, so a duration of 2 gives 7,200.
                double erwarteteZeit = aufgabe.AUFGABE_DAUER * 60 * 60;

                // Forced once the deny count reaches the limit, or when the remaining time minus
                // the expected duration drops below the threshold. Example: remaining 30,000 minus
                // 7,200 is 22,800, not below 20,000, so it is not forced unless the deny limit is
                // hit.
                bool mussAngenommenWerden = aufgabe.DENYCOUNT >= ServerHilfsklasse.cfg.ServerKonfiguration.KARUSSELL_DENY_LIMIT || (ÜbrigeZeit - erwarteteZeit < checkZeit);

                IEnumerable<Mitarbeiter> possibleMitarbeiter;
                bool ganzeGruppe = false;
                // On the configured last working day a forced task goes to a connected member of
                // the group.
                if (mussAngenommenWerden && DateTime.Now.DayOfWeek == ServerHilfsklasse.cfg.ServerKonfiguration.LetzterArbeitsTag)
                {
                    possibleMitarbeiter = ServerHilfsklasse.VerbundeneMitarbeiter.GetMitarbeiter(aufgabe.AUFGABE_AN_ID, true);
                }
                else if (mussAngenommenWerden && DateTime.Now.DayOfWeek != ServerHilfsklasse.cfg.ServerKonfiguration.LetzterArbeitsTag)
                {
                    // On other days a forced task may go to any group member loaded from the
                    // database, connected or not.
                    ServerArbeitsgruppe arbeitsgruppe = new ServerArbeitsgruppe(ServerHilfsklasse.FBConnectionString, aufgabe.AUFGABE_AN_ID);
                    possibleMitarbeiter = arbeitsgruppe.GetMitarbeiters();
                    ganzeGruppe = true;
                }
                else
                {
                    // A task that is only offered goes to a connected member of the group.
                    possibleMitarbeiter = ServerHilfsklasse.VerbundeneMitarbeiter.GetMitarbeiter(aufgabe.AUFGABE_AN_ID, true);
                }


                if (possibleMitarbeiter != null && possibleMitarbeiter.Any())
                {
                    IAufgabenApiProtokoll protokoll = null;

                    // The whole-group case takes the member with the lowest GUTHABEN; otherwise
                    // GetRandomElement picks one.
                    var ausgewaehltMitarbeiter = ganzeGruppe ?
                                                possibleMitarbeiter.OrderBy(x => x.GUTHABEN).First() :
                                                possibleMitarbeiter.GetRandomElement();
                    ServerLog.WriteLine(string.Format("Der Mitarbeiter {0} wurde für die Karusselaufgabe ausgewählt.{1}Aufgabe muss angenommen werden: {2}{3}Aktueller Tag ist letzter Arbeitstag: {4}{5}Letzter Arbeitstag: {6}{7}Anfragen abgelehnt: {8}{9}Kann maximal abgelehtn werden: {10}", ausgewaehltMitarbeiter.USERNAME, Environment.NewLine, mussAngenommenWerden, Environment.NewLine, DateTime.Now.DayOfWeek == ServerHilfsklasse.cfg.ServerKonfiguration.LetzterArbeitsTag, Environment.NewLine, ServerHilfsklasse.cfg.ServerKonfiguration.LetzterArbeitsTag, Environment.NewLine, aufgabe.DENYCOUNT, Environment.NewLine, ServerHilfsklasse.cfg.ServerKonfiguration.KARUSSELL_DENY_LIMIT), LogTyp.Debug, true);
                    //Wenn die Aufgabe angenommen werden muss.
                    if (mussAngenommenWerden)
                    {
                        // Assigned before any message, so the broadcast and the direct notice
                        // carry the new assignee.
                        aufgabe.AufgabeZuweisen(ausgewaehltMitarbeiter.USER_ID, true);

                        ServerProtokoll<AufgabenNachricht> zuweisung = new ServerProtokoll<AufgabenNachricht>(new AufgabenNachricht(new Aufgabe(aufgabe), AufgabeAktion.Zuweisen));
                        // Sent without a user id, unlike the direct notice below to the chosen
                        // member.
                        ServerFunktionen.SendMessage(zuweisung);

                        protokoll = new ServerProtokoll<ServerNachricht>(new ServerNachricht(new Aufgabe(aufgabe)));
                        ServerLog.WriteLine(string.Format("{0} wurde die Aufgabe {1} durch den Server zwangszugewiesen.", ausgewaehltMitarbeiter.USERNAME, A_NR), LogTyp.INFO, true);
                    }

                    //Ansonsten 
                    else
                    {
                        // Offered as a carousel request; the answer is tracked through the two
                        // shared collections filled below.
                        protokoll = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(new Aufgabe(aufgabe), ObjectNachricht.ObjektType.Karussellaufgabe));

                        // A_NR is not present here: a task in aufgabenInBearbeitung ended the run above. Entries
                        // are removed when a request is answered or expires, or the requesting client disconnects.
                        ServerHilfsklasse.aufgabenInBearbeitung.Add(A_NR, (ServerMitarbeiter)ausgewaehltMitarbeiter);

                        Angefragt neueAnfrage = new Angefragt()
                        {
                            A_NR = A_NR,
                            UserId = ausgewaehltMitarbeiter.USER_ID,
                            Zeitpunkt = DateTime.Now
                        };

                        // Its Zeitpunkt is what the five-minute expiry check at the start of the
                        // next runs compares against.
                        ServerHilfsklasse.KarusselAngefragt.Add(neueAnfrage);

                        ServerLog.WriteLine("Karusselaufgabe: " + A_NR.ToString() + " bei " + ausgewaehltMitarbeiter.USERNAME + " angefragt", LogTyp.INFO, true);
                    }

                    if (protokoll != null)
                    {
                        // Goes to the chosen member only: a forced assignment notice or a carousel
                        // request.
                        ServerFunktionen.SendMessage(protokoll, ausgewaehltMitarbeiter.USER_ID);
                    }
                }
                else
                {
                    // The task stays undistributed and can be drawn again in a later run.
                    ServerLog.WriteLine(string.Format("#Karussellverteiler1 - Es wurde kein Mitglied zum verteilen der Aufgabe: {0} gefunden.", aufgabe.A_NR), LogTyp.INFO, true);
                }
            }

            // Restart on the normal path, matching the early returns above.
            AUFGABEN_KARUSSEL_TIMER.Start();
        }



        /// <summary>
        /// Cleans up after a client thread ends; for a logged-in client it also clears the user's
        /// shared state before the thread leaves the list.
        /// </summary>
        private void ClientThread_ClientDisconnected(object sender, ClientEventArgs e)
        {
            ServerHilfsklasse.eventLog.WriteEventLog(e.Client.IP.ToString() + " hat die Verbindung getrennt", EventLogEntryType.Information, 201);

            if (e.Client.IstEingeloggt)
            {
                //Sende an alle anderen Clients, das der Mitarbeiter ausgeloggt ist.
                ServerHilfsklasse.VerbundeneMitarbeiter.RemoveId(e.Client.DieserMitarbeiter.USER_ID);

                //Prüfe ob der Mitarbeiter eine Aufgabe in Bearbeitung hatte. Entferne diese Aufgabe aus dem Dictionary
                Dictionary<long, ServerMitarbeiter> looplist = new Dictionary<long, ServerMitarbeiter>(ServerHilfsklasse.aufgabenInBearbeitung);
                foreach (var item in looplist)
                {
                    // Matched by Equals on the staff object, so every task held by this user is
                    // freed for redistribution.
                    if (item.Value.Equals(e.Client.DieserMitarbeiter))
                        ServerHilfsklasse.aufgabenInBearbeitung.Remove(item.Key);
                }

                //Hat er eine angefragte karusselaufgabe
                List<Angefragt> anfragen = new List<Angefragt>(ServerHilfsklasse.KarusselAngefragt);
                // Pending requests of the user are dropped, so they are neither expired nor
                // answered later.
                foreach (Angefragt item in anfragen)
                {
                    if (item.UserId == e.Client.DieserMitarbeiter.USER_ID)
                        ServerHilfsklasse.KarusselAngefragt.Remove(item);
                }
                // Records the time the user was last online.
                e.Client.DieserMitarbeiter.UpdateLastonline();
            }
            //Entferne den Verbunde Thread aus der Liste
            ServerHilfsklasse.ClientThreads.Remove(e.Client);

            //Timer für auto logout stoppen
            e.Client.FiveStarTimer.Stop();

            //Sende aktualisierte Verwaltung an alle eingeloggten Benutzer
            ServerFunktionen.SendVerwaltung();
        }

        /// <summary>
        /// Disposes the designer components container when disposing, then defers to ServiceBase.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "GalbeNia";
        }

        #endregion

        
    }

    /// <summary>
    /// Signature of the event ServerThread raises when its client disconnects; AufgabenService
    /// subscribes to it in Run.
    /// </summary>
    internal delegate void ClientEventHandler(object sender, ClientEventArgs e);

    /// <summary>
    /// Carries the affected ServerThread and a message; both are set once in the constructor and
    /// are read-only outside the class.
    /// </summary>
    internal class ClientEventArgs : EventArgs
    {
        internal ServerThread Client { get; private set; }
        internal string Message { get; private set; }

        public ClientEventArgs(ServerThread client, string message)
        {
            Client = client;
            Message = message;
        }
    }
}
