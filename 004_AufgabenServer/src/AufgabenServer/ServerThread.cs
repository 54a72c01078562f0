/*
 * Serves one connected client socket on its own thread. Run polls the socket, collects incoming
 * bytes into a buffer and cuts out delimiter-terminated messages. OnMessageArrived decodes each
 * message as UTF-8, deserializes it and dispatches it by its ClientProtokoll type. Each handler
 * builds a direct reply (result) sent back on the same socket, an update broadcast to other
 * clients through ServerFunktionen, both, or neither, and the reply always goes first. Per-session
 * state such as the login flag, RTF mode, PC name and protocol version lives in the instance,
 * while the edit-lock dictionary, the list of connected staff and the login counter are static
 * ServerHilfsklasse members shared by all sessions. A randomly timed timer, kept running only
 * while logged in, checks the user for a warning and pushes a notice, and OnClientDisconnected
 * tears the session down when the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using FirebirdSql.Data.FirebirdClient;
using GalbeNia.Library;

namespace AufgabenServer
{
	/// <summary>
	/// Thread-Session des Servers.
	/// </summary>
	internal sealed class ServerThread
	{
		#region Privates Membervariabeln
        /// <summary>
        /// Thread executing Run. The constructor creates and starts it, so message processing can
        /// begin before the constructor has set verbundenSeit and configured the timer.
        /// </summary>
        private Thread mainThread;

	    /// <summary>
	    /// Gibt an, ob der User eingeloggt ist.
	    /// </summary>
	    private bool istEingeloggt = false;
        #endregion

		#region ÖffentlicheMembervariabeln

	    /// <summary>
	    /// Computed on every read, never cached. It returns false when there is no socket, when the
	    /// socket reports not connected, when the peer has shut down, or when any socket call
	    /// throws.
	    /// </summary>
	    public bool IsConnected
	    {
            get
            {
                try
                {
                    if (Connection == null || !Connection.Connected) return false;
                    // A zero-timeout Poll for reading returns at once, and it is true both when
                    // data is waiting and when the peer has closed the connection, so a further
                    // test is needed to tell the two apart.
                    if (Connection.Poll(0, SelectMode.SelectRead))
                    {
                        byte[] buff = new byte[1];
                        // Peek reads one byte without removing it, so a real byte stays in the
                        // socket buffer for Run's normal receive. A return of 0 bytes means the
                        // peer closed the connection in an orderly way.
                        if (Connection.Receive(buff, SocketFlags.Peek) == 0)
                        {
                            // Client hat Verbindung getrennt
                            return false;
                        }

                        return true;
                    }
                    // Nothing readable and no shutdown seen, so the connection counts as open.
                    return true;
                }
                catch
                {
                    return false;
                }
            }

        }

        /// <summary>
        /// Wird aufgerufen, wenn sich ein Client getrennt hat.
        /// </summary>
        public event ClientEventHandler ClientDisconnected;

        /// <summary>
        /// Die IP-Adresse des Client.
        /// </summary>
        public IPAddress IP { get; private set;  }


		/// <summary>
		/// Der vom Client gesendete PC-Name
		/// </summary>
		public string PC_NAME { get; private set; }

		/// <summary>
		/// Gibt die ID des im Client verwendeten Datenbank-Users.
		/// </summary>
		public int USER_ID { get; private set; }

        /// <summary>
		/// Das Mitarbeiter-Objekt, welcher mit diesem Thread verbunden ist
		/// </summary>
		internal ServerMitarbeiter DieserMitarbeiter { get; private set; }

		/// <summary>
		/// Die verwendete Protokoll-Version der Verbindung
		/// </summary>
		public Version ProtokollVersion { get; private set; }

		/// <summary>
		/// Verbindungsid
		/// </summary>
		public int VerbindungsID { get; private set; }

	    /// <summary>
	    /// Session-wide RTF setting, true until the client sends an RtfModeNachricht. It is copied
	    /// onto every ServerAufgabe this session creates, so it affects creating, editing, reading
	    /// and edit requests for tasks.
	    /// </summary>
	    private bool RtfModeEnabled { get; set; } = true;
        #endregion

		#region Öffentliche Klassenvariabeln
		/// <summary>
		/// Wird der Thread noch benötigt?
		/// </summary>
		public bool stop = false;

	    /// <summary>
		/// Wird gerade eine Nachricht empfangen?
		/// </summary>
		public bool isReceivingData = false;

	    /// <summary>
		/// Wird gerade eine Nachricht aufgereiht?
		/// </summary>
		public bool isSendingData = false;

		/// <summary>
		/// Static, so it is one flag shared by all sessions rather than one per client.
		/// </summary>
		internal static bool isSendingVerwaltung = false;
	    #endregion

		#region Clientvariabeln
		/// <summary>
		/// Socket to this client, assigned once in the constructor. Replies and the timer notice
		/// are written to it directly, while broadcasts go through ServerFunktionen.
		/// </summary>
		internal readonly Socket Connection = null;
		#endregion

		#region Konstruktor und Variabeln
	    /// <summary>
	    /// Cleared by the IsConnected check in Run and by OnClientDisconnected. It is one of the
	    /// conditions that keep Run's loop alive.
	    /// </summary>
	    private bool _connected = true;
	    /// <summary>
	    /// Repeating timer whose tick handler checks this user for a warning. The constructor
	    /// randomises its interval, and the IstEingeloggt setter switches it on and off.
	    /// </summary>
	    internal System.Timers.Timer FiveStarTimer = new System.Timers.Timer();
	    /// <summary>
	    /// Setting the login state through this property also switches FiveStarTimer, so a
	    /// successful login keeps it running and a failed one stops it. Assigning the backing field
	    /// istEingeloggt directly would skip that coupling.
	    /// </summary>
	    public bool IstEingeloggt
	    {
	        get { return istEingeloggt; }
	        private set
	        {
	            istEingeloggt = value;
	            FiveStarTimer.Enabled = value;
	            if (FiveStarTimer.Enabled) FiveStarTimer.Start();
	            else FiveStarTimer.Stop();
            }
	    }
	    /// <summary>
	    /// Connection time, taken after the receive thread has already been started.
	    /// </summary>
	    public DateTime verbundenSeit = new DateTime();

        /// <summary>
		/// Neue Session für einen Client erstellen
		/// </summary>
		public ServerThread(Socket connection)
		{
		    
			// The socket must already be connected, because RemoteEndPoint is read below and cast
			// to IPEndPoint, as it is for IPv4 and IPv6 sockets.
			Connection = connection;
			// Takes the current value of the static counter as this session's id and then advances
			// it, so sessions created one after another get ascending ids, for example 5 and then
			// 6.
			VerbindungsID = ServerHilfsklasse.verbindungsID;
			ServerHilfsklasse.verbindungsID++;
			// Each session gets a fresh ServerMitarbeiter that is not yet logged in. The login
			// handler fills it, and from then on it stands for the user in edit locks, logs and
			// queries.
			DieserMitarbeiter = new ServerMitarbeiter(ServerHilfsklasse.FBConnectionString);
			IP = ((IPEndPoint)connection.RemoteEndPoint).Address;

	        // Run starts at once on its own thread and does all reading from the socket.
	        mainThread = new Thread(new ThreadStart(Run));
			mainThread.Start();
		    verbundenSeit = DateTime.Now;
	        Random rnd = new Random();
            // Random.Next(30, 60) yields 30 to 59 whole minutes, and multiplying by 60000 turns
            // them into milliseconds. For example, 42 gives 2,520,000 ms, so different sessions
            // fire at different times.
            FiveStarTimer.Interval = rnd.Next(30, 60) * 60000;
	        FiveStarTimer.Elapsed += FiveStarTimer_Elapsed;
	        // AutoReset keeps the timer firing at every interval, not just once.
	        FiveStarTimer.AutoReset = true;
	        // The timer runs from construction onward. Only the IstEingeloggt setter stops it
	        // later, which happens when a login attempt fails.
	        FiveStarTimer.Start();
	    }
        #endregion
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no synchronizing object
        /// is set, so this handler runs at the same time as Run for the same session.
        /// </summary>
        private void FiveStarTimer_Elapsed(object sender, EventArgs e)
	    {
            // Uses the user id of the session's Mitarbeiter. Before a successful login this is
            // whatever the fresh ServerMitarbeiter holds.
            bool hatWarnung = ServerFunktionen.UserHasFiveStarWarning(DieserMitarbeiter.USER_ID);
            if (hatWarnung)
            {
                //послать сообщение на клиент, что надо проверить
                ServerProtokoll<ServerNachricht> result = new ServerProtokoll<ServerNachricht>(new ServerNachricht());
                result.Send(Connection);
            }
        }

	    /// <summary>
		/// Wird aufgerufen, wenn eine neue Nachricht empfangen wird.
		/// </summary>
		/// <param name="data">Die empfangenen Bytes</param>
		private void OnMessageArrived(byte[] data)
		{
			// Called from Run once a complete delimiter-terminated message has been cut from the
			// buffer, so the receiving phase for it is over.
			isReceivingData = false;
			// The bytes arrive without the delimiter and are read as UTF-8 text holding the
			// serialized protocol object.
			string message = Encoding.UTF8.GetString(data);
            // Log lines name the user only once the session is logged in; before that they use the
            // client's IP.
            if (istEingeloggt) AufgabenService.ServerLog.WriteLine("Nachricht von " + DieserMitarbeiter.USERNAME + " empfangen.", LogTyp.NORMAL, false);
            else AufgabenService.ServerLog.WriteLine("Nachricht von " + IP?.ToString() + " empfangen.", LogTyp.NORMAL, false);



            // Empty or whitespace-only messages are dropped without a reply; only the console
            // colour is reset at the end.
            if (!string.IsNullOrWhiteSpace(message))
			{
				// result is the direct answer to this client and update is a change broadcast
				// afterwards. Each handler sets one, both or neither, and a null one is simply not
				// sent.
				IAufgabenApiProtokoll result = null;
				IAufgabenApiProtokoll update = null;

				bool deserialized = true;
				object nachricht = new Object();
				try
				{
                    // The serializer turns the text back into the concrete ClientProtokoll<T>
                    // object, and its generic type decides which branch of the chain below handles
                    // it.
                    nachricht = NachrichtenSerializer.DeserializeObject(message);
				}
				catch (Exception ex)
				{
				    ServerHilfsklasse.eventLog.WriteEventLog("Fehler beim Deserialisieren des NachrichtenObjekts." + Environment.NewLine + ex.Message, EventLogEntryType.Error, 500);

				    if (istEingeloggt) AufgabenService.ServerLog.WriteLine("Nachricht von " + DieserMitarbeiter.USERNAME + " konnte nicht deserialisiert werden. " + ex.Message, LogTyp.FEHLER);
				    else AufgabenService.ServerLog.WriteLine("Nachricht von " + IP?.ToString() + " konnte nicht deserialisiert werden. " + ex.Message, LogTyp.FEHLER);
				    // On failure the client gets an OperationFailedNachricht carrying the raw
				    // bytes and the exception. It has no AnfrageId, since none could be read.
				    result = new ServerProtokoll<OperationFailedNachricht>(new OperationFailedNachricht(data, ex));
                    deserialized = false;
				}

                // Only a deserialized object reaches the dispatch, but the failure reply built
                // above is still sent at the end.
                if (deserialized)
                {
                // SQL, Datenabfragen, Kunden und die Verwaltung (Mitarbeiter, Gruppen, Bereinigung) wie in der AufgabenApi
                // nur mit Login oder solange der Server nicht konfiguriert ist. Eine wartende Anfrage bekommt den Fehler.
				if (!istEingeloggt && (nachricht is ClientProtokoll<SqlNachricht> || nachricht is ClientProtokoll<RequestDataNachricht> || nachricht is ClientProtokoll<KundenNachricht>
				    || nachricht is ClientProtokoll<MitarbeiterNachricht> || nachricht is ClientProtokoll<GruppenNachricht> || nachricht is ClientProtokoll<DatenbankbereinigungNachricht>)
				    && ServerFunktionen.IsConfigured())
				{
				    // The gate applies only when all three hold: the session is not logged in, the
				    // message is one of the six listed types, and the server reports itself as
				    // configured. On an unconfigured server these messages are handled without
				    // login. SQL and customer messages then get a StatusNachricht and data
				    // requests an OperationFailedNachricht, each carrying the exception.
				    Exception loginFehlt = new AufgabenLibrary.Exceptions.LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");
				    // The request's AnfrageId is copied into the error reply so the client can
				    // match it to the waiting request.
				    int anfrageId = ((IAufgabenApiProtokoll)nachricht).AnfrageId;
				    if (nachricht is ClientProtokoll<SqlNachricht> || nachricht is ClientProtokoll<KundenNachricht>)
				        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(loginFehlt), anfrageId);
				    else if (nachricht is ClientProtokoll<RequestDataNachricht>)
				        result = new ServerProtokoll<OperationFailedNachricht>(new OperationFailedNachricht(data, loginFehlt), anfrageId);
				}
				else if (nachricht is ClientProtokoll<AufgabenNachricht>)
				{
                    // Task actions require a login. When the session is not logged in, this branch
                    // sets neither result nor update, so nothing is sent back.
                    ClientProtokoll<AufgabenNachricht> clientProtokoll = (nachricht as ClientProtokoll<AufgabenNachricht>);
                    if (istEingeloggt)
					{
                        // Wraps the task sent by the client. Every action below works on this
                        // object, and its state after the action is what gets broadcast.
                        ServerAufgabe Aufgabe = new ServerAufgabe(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.Aufgabe);
                        Aufgabe.EnableRtfText = RtfModeEnabled;
                        switch (clientProtokoll.Nachricht.Aktion)
                        {
                            // Each action catches only FbException and turns it into a
                            // StatusNachricht carrying the exception. Any other exception leaves
                            // OnMessageArrived unhandled.
                            case AufgabeAktion.Anlegen:
                                try
                                {
                                    Aufgabe.InsertAufgabe();
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine("#InsertAufgabe1 - Die Aufgabe konnte nicht angelegt werden " + ex.Message, LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }

                                break;
                            case AufgabeAktion.Bearbeiten:
                                try
                                {
                                    Aufgabe.UpdateAufgabe();
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine($"#UpdateAufgabe1 - Die Aufgabe {Aufgabe.A_NR} konnte nicht upgedatet werden {ex.Message}", LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }
                                break;
                            case AufgabeAktion.Löschen:
                                // Deletion is allowed by default. Only a task that exists is asked
                                // whether it may be deleted, so a task that does not exist goes
                                // straight to DeleteAufgabe.
                                bool DarfGelöschtWerden = true;

                                if (Aufgabe.AUFGABE_EXISTIERT) DarfGelöschtWerden = Aufgabe.AufgabeDarfGelöschtWerden();
                                if (DarfGelöschtWerden)
                                {
                                    try
                                    {
                                        Aufgabe.DeleteAufgabe();
                                        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                    }
                                    catch (FbException ex)
                                    {
                                        AufgabenService.ServerLog.WriteLine($"#DeleteAufgabe2 - Die Aufgabe {Aufgabe.A_NR} konnte nicht gelöscht werden. Fehler: {ex.Message}", LogTyp.FEHLER);
                                        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                    }
                                }
                                else
                                {
                                    // A refused deletion is answered with a StatusNachricht
                                    // carrying 501 rather than an exception.
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(501), clientProtokoll.AnfrageId);
                                }
                                break;
                            case AufgabeAktion.Erledigen:
                                try
                                {
                                    Aufgabe.AufgabeErledigt();
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine("#AufgabeErledigt2 - Die Aufgabe konnte nicht erledigt werden. Fehler: " + ex.Message, LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }
                                break;

                            case AufgabeAktion.Unerledigt:
                                try
                                {
                                    Aufgabe.AufgabeAufUnErledigt();
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine("#AufgabeAufUnErledigt2 - Die Aufgabe konnte nicht erledigt werden. Fehler: " + ex.Message, LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }
                                break;

                            case AufgabeAktion.Zuweisen:
                                try
                                {
                                    // Assigns the task to the user id in the received task's
                                    // BEARBEITET_USERID, not to the session's own user.
                                    Aufgabe.AufgabeZuweisen(Aufgabe.BEARBEITET_USERID, true);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine("#AufgabeZuweisen2 - Die Aufgabe konnte nicht zugewiesen werden. Fehler: " + ex.Message, LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }
                                break;
                            case AufgabeAktion.ZuweisungZurücksetzen:
                                try
                                {
                                    Aufgabe.GruppenZuweisungZurücksetzen();
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine("#AufgabeZuweisen2 - Die Zuweisung der Aufgabe konnte nicht zurückgesetzt werden Fehler: " + ex.Message, LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }
                                break;
                        }
                        
					    // These three steps run after the switch whatever its outcome. The
					    // configuration timestamp, the log entry and the broadcast therefore also
					    // happen when an action ended in a database error.
					    ServerFunktionen.UpdateKonfigurationTimes(true);
					    AufgabenService.ServerLog.WriteLine("Aufgabe " + Aufgabe.A_NR.ToString() + " Aktion: " + clientProtokoll.Nachricht.Aktion.ToString(), LogTyp.NORMAL, true);
						// The broadcast copies the ServerAufgabe into a plain Aufgabe and repeats
						// the requested Aktion, so other clients receive the same change.
						update = new ServerProtokoll<AufgabenNachricht>(new AufgabenNachricht(new Aufgabe(Aufgabe), clientProtokoll.Nachricht.Aktion));
					}
				}
				else if (nachricht is ClientProtokoll<BearbeitenAnfrageNachricht>)
				{
				    try
				    {

				        ClientProtokoll<BearbeitenAnfrageNachricht> clientProtokoll = (nachricht as ClientProtokoll<BearbeitenAnfrageNachricht>);
				        // Every request except a deletion loads the task as an active one; a
				        // deletion request passes false to the loader.
				        bool istAktiveAufgabe = !clientProtokoll.Nachricht.AnfrageAktion.Equals(BearbeitenAktion.Löschen);
				        ServerAufgabe Aufgabe = new ServerAufgabe(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.A_NR, istAktiveAufgabe);
				        Aufgabe.EnableRtfText = RtfModeEnabled;

				        AufgabenService.ServerLog.WriteLine("Aufgabe angefordert von " + DieserMitarbeiter.USERNAME + " Aktion: " + clientProtokoll.Nachricht.AnfrageAktion.ToString(), LogTyp.NORMAL, true);
				        // Defaults are "not allowed" and holder id 0; the lock block below
				        // overwrites both.
				        int bearbeitetUserId = 0;
				        bool darfBearbeiten = false;
				        // Prüfen und Eintragen unter einer Sperre, damit zwei gleichzeitige Anfragen die Aufgabe nicht beide bekommen.
				        lock (ServerHilfsklasse.aufgabenInBearbeitung)
				        {
				            // First come, first served: the first session to request a task number
				            // is stored as its holder. For example, if user 7 requests task 100,
				            // user 7 is entered and gets darfBearbeiten true. If user 9 then
				            // requests task 100, user 9 gets false and holder id 7.
				            if (!ServerHilfsklasse.aufgabenInBearbeitung.ContainsKey(clientProtokoll.Nachricht.A_NR))
				            {
				                ServerHilfsklasse.aufgabenInBearbeitung.Add(clientProtokoll.Nachricht.A_NR,DieserMitarbeiter);
				                bearbeitetUserId = DieserMitarbeiter.USER_ID;
                                darfBearbeiten = true;
                            }
				            else
				            {
				                ServerHilfsklasse.aufgabenInBearbeitung.TryGetValue(clientProtokoll.Nachricht.A_NR, out ServerMitarbeiter user);
				                bearbeitetUserId = user.USER_ID;
				            }
				        }
                        // The reply always carries the task, whether editing was granted, the
                        // requested action and the holder's user id.
                        result = new ServerProtokoll<BearbeitenStatusNachricht>(new BearbeitenStatusNachricht(new Aufgabe(Aufgabe), darfBearbeiten, clientProtokoll.Nachricht.AnfrageAktion, bearbeitetUserId),
                            clientProtokoll.AnfrageId);

                    }
                    catch (Exception ex)
				    {
				        AufgabenService.ServerLog.WriteLine("#OnMessageReceived8 - " + ex.Message, LogTyp.FEHLER);
				        // The exception is logged and rethrown rather than turned into a reply.
				        throw;
				    }
				}
				else if (nachricht is ClientProtokoll<BearbeitenFreigebenNachricht>)
				{
				    try
				    {
				        ClientProtokoll<BearbeitenFreigebenNachricht> clientProtokoll = (nachricht as ClientProtokoll<BearbeitenFreigebenNachricht>);
				        // Releases the edit lock on this task number regardless of which
				        // Mitarbeiter holds it. Nothing is sent back.
				        if (ServerHilfsklasse.aufgabenInBearbeitung.ContainsKey(clientProtokoll.Nachricht.A_NR))
				            ServerHilfsklasse.aufgabenInBearbeitung.Remove(clientProtokoll.Nachricht.A_NR);
				        AufgabenService.ServerLog.WriteLine("Aufgabe " + clientProtokoll.Nachricht.A_NR.ToString() + " zur Bearbeitung freigegeben.", LogTyp.NORMAL, true);
				    }
				    catch (Exception ex)
				    {
				        AufgabenService.ServerLog.WriteLine("#OnMessageReceived9 - " + ex.Message, LogTyp.FEHLER);
				        throw;
				    }
                }
                else if (nachricht is ClientProtokoll<ChatNachricht>)
                {
                    try
                    {
                        ClientProtokoll<ChatNachricht> clientProtokoll = (nachricht as ClientProtokoll<ChatNachricht>);
                        AufgabenService.ServerLog.WriteLine($"Chatnachricht für (ID: {clientProtokoll.Nachricht.EmpfängerId}) von (ID: {clientProtokoll.Nachricht.AbsenderId})", LogTyp.NORMAL, true);
                        // The chat message is wrapped again as a server protocol and handed to
                        // ServerFunktionen for delivery. The sender gets no direct reply.
                        ServerFunktionen.SendeChatNachricht(new ServerProtokoll<ChatNachricht>(clientProtokoll.Nachricht));
                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived11 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }
                }
                else if (nachricht is ClientProtokoll<ClientDataNachricht>)
                {
                    ClientProtokoll<ClientDataNachricht> clientProtokoll = (nachricht as ClientProtokoll<ClientDataNachricht>);
                    ClientDataNachricht clientDataNachricht = new ClientDataNachricht();

                    // Gathers every file below the Client folder in the server's base directory,
                    // recursively, into one reply.
                    string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Client");
                    // Files with these exact names are skipped wherever they lie in the tree,
                    // because only the file name is compared.
                    string[] ausgelasseneDateien = new string[] { "AufgabenUpdate.exe", "AufgabenUpdate.exe.config" };

                    foreach (string file in Directory.EnumerateFiles(dir, "*.*", SearchOption.AllDirectories))
                    {
                        if (ausgelasseneDateien.Contains(Path.GetFileName(file)))
                        {    
                            continue;
                        }
                        // The key is the path relative to the Client folder. For example,
                        // <base>\Client\de\res.dll becomes \de\res.dll once the folder part is
                        // removed, and Substring(1) then drops the leading separator to leave
                        // de\res.dll.
                        string relativeFilePath = file.Replace(dir, "");
                        relativeFilePath = relativeFilePath.Substring(1);
                        // Each file is read fully into memory under its relative path, and the
                        // whole set travels in a single message.
                        clientDataNachricht.FileData.Add(relativeFilePath, File.ReadAllBytes(file));
                    }
                    result = new ServerProtokoll<ClientDataNachricht>(clientDataNachricht, clientProtokoll.AnfrageId);
                }
                else if (nachricht is ClientProtokoll<DatenbankbereinigungNachricht>)
                {

                    try
                    {
                        // Console.ResetColor at the end of OnMessageArrived undoes this yellow
                        // colour.
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        ClientProtokoll<DatenbankbereinigungNachricht> clientProtokoll = (nachricht as ClientProtokoll<DatenbankbereinigungNachricht>);
                        AufgabenService.ServerLog.WriteLine("Neue Datenbankbereinigungsanfrage: " + clientProtokoll.Nachricht.Aktion.ToString(), LogTyp.NORMAL, true);
                        switch (clientProtokoll.Nachricht.Aktion)
                        {
                            case ReinigungsAktion.PunkteLöschen:
                                // LöschenBis is the cutoff date passed to the cleanup routine.
                                ServerFunktionen.PunkteBereinigen(clientProtokoll.Nachricht.LöschenBis);
                                AufgabenService.ServerLog.WriteLine("Alle Punkte vor dem " + clientProtokoll.Nachricht.LöschenBis.ToShortDateString() + " wurde erfolgreich bereinigt.", LogTyp.NORMAL, true);
                                break;
                            case ReinigungsAktion.ErledigteAufgabenLöschen:
                                ServerFunktionen.ErledigteAufgabenLöschen(clientProtokoll.Nachricht.LöschenBis);
                                AufgabenService.ServerLog.WriteLine("Alle erledigten Aufgaben vor dem " + clientProtokoll.Nachricht.LöschenBis.ToShortDateString() + " wurde erfolgreich bereinigt.", LogTyp.NORMAL, true);
                                break;
                            case ReinigungsAktion.BenutzerLöschen:
                                // Deletes the inactive employee named in the message and passes
                                // the requesting user's id as the second argument.
                                ServerFunktionen.InaktiveMitarbeiterLöschen(clientProtokoll.Nachricht.InaktiverMitarbeiter.USER_ID, DieserMitarbeiter.USER_ID);
                                AufgabenService.ServerLog.WriteLine("Der Mitarbeiter " + clientProtokoll.Nachricht.InaktiverMitarbeiter.USERNAME + " wurde erfolgreich aus der Datenbank entfernt.", LogTyp.NORMAL, true);
                                break;
                            default:
                                break;
                        }


                        // After any cleanup, including an unknown action, SendVerwaltung sends out
                        // the administration data again. The requester gets no direct reply.
                        ServerFunktionen.SendVerwaltung();
                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived20 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }
                }
                else if (nachricht is ClientProtokoll<GetKundenNachricht>)
                {
                    ClientProtokoll<GetKundenNachricht> clientProtokoll = (nachricht as ClientProtokoll<GetKundenNachricht>);
                    // The request object is filled with the result and echoed back under its
                    // AnfrageId. GetZeiten below works the same way but receives the whole
                    // request.
                    clientProtokoll.Nachricht.Result = ServerFunktionen.GetKunden(clientProtokoll.Nachricht.Zeitraum, clientProtokoll.Nachricht.NurAbzurechnende);

                    result = new ServerProtokoll<GetKundenNachricht>(clientProtokoll.Nachricht, clientProtokoll.AnfrageId);
                }
                else if (nachricht is ClientProtokoll<GetZeitenNachricht>)
                {
                    ClientProtokoll<GetZeitenNachricht> clientProtokoll = (nachricht as ClientProtokoll<GetZeitenNachricht>);
                    clientProtokoll.Nachricht.Result = ServerFunktionen.GetZeiten(clientProtokoll.Nachricht);

                    result = new ServerProtokoll<GetZeitenNachricht>(clientProtokoll.Nachricht, clientProtokoll.AnfrageId);
                }
                else if (nachricht is ClientProtokoll<GetZeiterfassungNachricht>)
                {
                    ClientProtokoll<GetZeiterfassungNachricht> clientProtokoll = (nachricht as ClientProtokoll<GetZeiterfassungNachricht>);
                    // Looks up one time entry by Z_IDX and returns it wrapped as an
                    // ObjectNachricht of type Zeiterfassung.
                    Zeiterfassung zeiten = ServerZeiterfassung.GetZeiterfassungById(clientProtokoll.Nachricht.Z_IDX);
                    result = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(zeiten, ObjectNachricht.ObjektType.Zeiterfassung), clientProtokoll.AnfrageId);
                }
                else if (nachricht is ClientProtokoll<GruppenNachricht>)
                {
                    try
                    {
                        ClientProtokoll<GruppenNachricht> clientProtokoll = (nachricht as ClientProtokoll<GruppenNachricht>);
                        // Wraps the group sent by the client for the database calls below.
                        ServerArbeitsgruppe Gruppe = new ServerArbeitsgruppe(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.Gruppe);
                        switch (clientProtokoll.Nachricht.Aktion)
                        {
                            case GruppenAktion.Angelegen:
                                Gruppe.InsertArbeitsgruppe();
                                break;
                            case GruppenAktion.Bearbeiten:

                                Gruppe.UpdateArbeitsgruppe();
                                break;
                            case GruppenAktion.Löschen:
                                Gruppe.DeleteArbeitsgruppe();
                                break;
                            default:
                                break;
                        }

                        // Unlike task actions, group and employee changes pass false to
                        // UpdateKonfigurationTimes. The administration data is then resent, and no
                        // direct reply is built.
                        ServerFunktionen.UpdateKonfigurationTimes(false);
                        AufgabenService.ServerLog.WriteLine("Arbeitsgruppen Aktion: " + clientProtokoll.Nachricht.Aktion.ToString(), LogTyp.NORMAL, true);
                        ServerFunktionen.SendVerwaltung();
                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived13 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }
                    
                }
                else if (nachricht is ClientProtokoll<KarusselAnfrageAntwortNachricht>)
                {
                    try
                    {
                        ClientProtokoll<KarusselAnfrageAntwortNachricht> clientProtokoll =
                            (nachricht as ClientProtokoll<KarusselAnfrageAntwortNachricht>);
                        // Handles the answer to a carousel offer for task a_nr, which is loaded as
                        // an active task.
                        long a_nr = clientProtokoll.Nachricht.A_NR;
                        ServerAufgabe temp = new ServerAufgabe(ServerHilfsklasse.FBConnectionString, a_nr, true);
                        // Accepting assigns the task to this session's user and broadcasts it as
                        // edited. Declining raises DENYCOUNT by one and saves the task, with no
                        // broadcast.
                        if (clientProtokoll.Nachricht.Angenommen)
                        {
                            temp.AufgabeZuweisen(DieserMitarbeiter.USER_ID, true);
                            update = new ServerProtokoll<AufgabenNachricht>(new AufgabenNachricht(new Aufgabe(temp),
                                AufgabeAktion.Bearbeiten));
                        }
                        else
                        {
                            temp.DENYCOUNT++;
                            temp.UpdateAufgabe();
                        }

                        // A new Angefragt is built to find and remove the pending offer. This only
                        // matches if Angefragt compares by A_NR and UserId.
                        if (ServerHilfsklasse.KarusselAngefragt.Contains(new Angefragt { A_NR = a_nr, UserId = DieserMitarbeiter.USER_ID }))
                            ServerHilfsklasse.KarusselAngefragt.Remove(new Angefragt
                            { A_NR = a_nr, UserId = DieserMitarbeiter.USER_ID }); // Angefragt aus Liste löschen...

                        // Whatever the answer, any edit lock on the task is released.
                        if (ServerHilfsklasse.aufgabenInBearbeitung.ContainsKey(a_nr))
                            ServerHilfsklasse.aufgabenInBearbeitung.Remove(a_nr);
                        AufgabenService.ServerLog.WriteLine("Mitarbeiter: " + DieserMitarbeiter.USERNAME + " Karusselaufgabe: " + a_nr.ToString() + " Angenommen: " + clientProtokoll.Nachricht.Angenommen.ToString(), LogTyp.NORMAL, true);


                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived12 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }
                }
                else if (nachricht is ClientProtokoll<KommentarNachricht>)
                {
                    try
                    {
                        ClientProtokoll<KommentarNachricht> clientProtokoll = (nachricht as ClientProtokoll<KommentarNachricht>);
                        ServerKommentar Kommentar = new ServerKommentar(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.Kommentar);
                        // Comment actions catch only database errors. An unknown action is logged
                        // but still answered with a plain success status.
                        switch (clientProtokoll.Nachricht.Aktion)
                        {
                            case KommentarAktion.Anlegen:
                                try
                                {
                                    Kommentar.InsertKommentar();
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine("#InsertKommentar2 - " + ex.Message, LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }
                                break;
                            case KommentarAktion.Löschen:
                                try
                                {
                                    Kommentar.DeleteKommentar();
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                }
                                catch (FbException ex)
                                {
                                    AufgabenService.ServerLog.WriteLine("#DeleteKommentar3 - Der Kommentar konnte nicht gelöscht werden " + Environment.NewLine + " " + ex.Message, LogTyp.FEHLER);
                                    result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                                }
                                break;
                            default:
                                AufgabenService.ServerLog.WriteLine("#DeleteKommentar4 - Fehler: unbekannte Aktion", LogTyp.FEHLER);
                                result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                                break;
                        }

                        AufgabenService.ServerLog.WriteLine("KommentarAktion: " + clientProtokoll.Nachricht.Aktion.ToString(), LogTyp.NORMAL, true);
                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived7 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }

                }
				else if (nachricht is ClientProtokoll<KundenNachricht>)
				{
					ClientProtokoll<KundenNachricht> clientProtokoll = (nachricht as ClientProtokoll<KundenNachricht>);
					switch (clientProtokoll.Nachricht.Aktion)
					{
						case KundenAktion.Hinzufügen:
						    // A new customer is inserted only if its number is still free; a
						    // number already in use is answered with a StatusNachricht carrying
						    // 500.
						    if (ServerKunde.IstKundennummerFrei(clientProtokoll.Nachricht.Kunde.Kundennummer))
						    {
						        try
						        {
						            ServerKunde.InsertKunde(clientProtokoll.Nachricht.Kunde);
						            result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
						        }
						        catch (FbException ex)
						        {
						            result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
						        }
						    }
						    else
						    {
						        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(500), clientProtokoll.AnfrageId);
						    }
						    break;
						case KundenAktion.Updaten:
						    try
						    {
						        ServerKunde.UpdateKunde(clientProtokoll.Nachricht.Kunde);
						        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
						    }
						    catch (FbException ex)
						    {
						        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
						    }
						    break;
						case KundenAktion.Löschen:
						    // Whether the customer may be deleted is checked first; if not, the
						    // answer is a StatusNachricht carrying 501.
						    if (ServerKunde.KundeKannGelöschtWerden(clientProtokoll.Nachricht.Kunde))
						    {
						        try
						        {
						            ServerKunde.DeleteKunde(clientProtokoll.Nachricht.Kunde);
						            result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
						        }
						        catch (FbException ex)
						        {
						            result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
						        }
						    }
						    else
						    {
						        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(501), clientProtokoll.AnfrageId);

                            }
						    break;
						case KundenAktion.Abfragen:
						    // A query returns the stored customer, looked up by the number in the
						    // sent customer object.
						    result =
						        new ServerProtokoll<ObjectNachricht>(
						            new ObjectNachricht(
						                ServerKunde.SelectKunde(clientProtokoll.Nachricht.Kunde.Kundennummer),
						                ObjectNachricht.ObjektType.Kunde), clientProtokoll.AnfrageId);
						    break;
						default:
						    break;
					}
				    // Logged for every action, including unknown ones that get no reply, using the
				    // number and name from the sent customer object.
				    AufgabenService.ServerLog.WriteLine($"Kundennummer:{clientProtokoll.Nachricht.Kunde.Kundennummer} Kundenname:{clientProtokoll.Nachricht.Kunde.Kundenname} Kundenaktion: {clientProtokoll.Nachricht.Aktion}", LogTyp.NORMAL, true);
                }
				else if (nachricht is ClientProtokoll<LoginNachricht>)
				{
					
						ClientProtokoll<LoginNachricht> clientProtokoll = (nachricht as ClientProtokoll<LoginNachricht>);
						
						// PC name and protocol version are stored before the credentials are
						// checked, so they are kept even after a failed login.
						PC_NAME = clientProtokoll.Nachricht.PcName;
						ProtokollVersion = clientProtokoll.Nachricht.ProtokollVersion;

						// Domain logins identify the user by name alone, while other logins check
						// name and password. Both assign through the IstEingeloggt property, which
						// also starts or stops FiveStarTimer.
						if (clientProtokoll.Nachricht.IsDomainLogin)
						{
							IstEingeloggt = DieserMitarbeiter.Login(clientProtokoll.Nachricht.Username);
                            AufgabenService.ServerLog.WriteLine("Neue Domainloginanfrage: " + clientProtokoll.Nachricht.Username, LogTyp.NORMAL, true);
                        }
						else
						{
							IstEingeloggt = DieserMitarbeiter.Login(clientProtokoll.Nachricht.Username, clientProtokoll.Nachricht.Passwort);
                            AufgabenService.ServerLog.WriteLine("Neue Loginanfrage: " + clientProtokoll.Nachricht.Username, LogTyp.NORMAL, true);
                        }

						if (istEingeloggt)
						{

						    // A user already in the shared list is not added a second time; only a
						    // new entry is marked online.
						    if (!ServerHilfsklasse.VerbundeneMitarbeiter.Contains(DieserMitarbeiter.USER_ID))
						    {
						        DieserMitarbeiter.IsOnline= true;
						        ServerHilfsklasse.VerbundeneMitarbeiter.Add(DieserMitarbeiter);
						    }

						    try
						    {
						        // USER_ID is set on the session only after a successful login.
						        USER_ID = DieserMitarbeiter.USER_ID;
						        DieserMitarbeiter.UpdateLastonline();

						        AufgabenService.ServerLog.WriteLine(DieserMitarbeiter.USERNAME + " hat sich eingeloggt - PC-NAME: " + PC_NAME + " - Protokollversion: " + ProtokollVersion, LogTyp.NORMAL, true);
						        // The shared login counter rises by one here and falls by one in
						        // OnClientDisconnected for sessions that were logged in.
						        ServerHilfsklasse.DerzeitEingeloggt++;
						        // Waits in 100 ms steps until any running administration thread
						        // has finished, so SendVerwaltung below starts only when none is
						        // alive.
						        while (ServerHilfsklasse.verwaltungsThread != null && ServerHilfsklasse.verwaltungsThread.IsAlive)
						            System.Threading.Thread.Sleep(100);

						        ServerFunktionen.SendVerwaltung();
						    }
						    catch (Exception ex)
						    {
						        // Errors after a successful login are only logged, and the login
						        // reply below is still built.
						        AufgabenService.ServerLog.WriteLine("#OnMessageReceived10 - " + ex.Message, LogTyp.FEHLER);
						    }
						}

					    try
					    {
					        // The reply goes out for success and failure alike, carrying a plain
					        // Mitarbeiter copy and the login flag.
					        result = new ServerProtokoll<LoginStatusNachricht>(new LoginStatusNachricht(new Mitarbeiter(DieserMitarbeiter), istEingeloggt), clientProtokoll.AnfrageId);
					    }
					    catch (Exception ex)
					    {
					        AufgabenService.ServerLog.WriteLine("#OnMessageReceived1110 - " + ex.Message, LogTyp.FEHLER);
					        throw;
					    }
					
				}
				else if (nachricht is ClientProtokoll<MitarbeiterNachricht>)
				{
                    try
                    {
                        ClientProtokoll<MitarbeiterNachricht> clientProtokoll = (nachricht as ClientProtokoll<MitarbeiterNachricht>);
                        // Wraps the employee sent by the client for the requested database action.
                        ServerMitarbeiter mitarbeiter = new ServerMitarbeiter(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.Mitarbeiter);
                        switch (clientProtokoll.Nachricht.Aktion)
                        {
                            case MitarbeiterNachricht.MitarbeiterAktion.Angelegen:
                                mitarbeiter.InsertMitarbeiter();
                                break;
                            case MitarbeiterNachricht.MitarbeiterAktion.Bearbeiten:
                                mitarbeiter.UpdateMitarbeiter();
                                break;
                            case MitarbeiterNachricht.MitarbeiterAktion.Löschen:
                                // Deleting goes through the same routine as the database cleanup,
                                // with the requesting user's id as the second argument.
                                ServerFunktionen.InaktiveMitarbeiterLöschen(mitarbeiter.USER_ID, DieserMitarbeiter.USER_ID);
                                break;
                            case MitarbeiterNachricht.MitarbeiterAktion.GruppenZuweisen:
                                mitarbeiter.GruppenZuweisen();
                                break;
                            default:
                                break;
                        }

                        ServerFunktionen.UpdateKonfigurationTimes(false);
                        AufgabenService.ServerLog.WriteLine("Mitarbeiter Aktion: " + clientProtokoll.Nachricht.Aktion.ToString(), LogTyp.NORMAL, true);
                        ServerFunktionen.SendVerwaltung();
                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived14 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }
                    
                }
				else if (nachricht is ClientProtokoll<ObjectNachricht>)
				{
					ClientProtokoll<ObjectNachricht> clientProtokoll = (nachricht as ClientProtokoll<ObjectNachricht>);
					// The requested ObjektType selects the data. Each case answers under the same
					// AnfrageId, and an unknown type gets no reply.
					switch (clientProtokoll.Nachricht.Type)
					{
						case ObjectNachricht.ObjektType.Arbeitsgruppen:
							result = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(ServerFunktionen.GetArbeitsgruppen(),
								ObjectNachricht.ObjektType.Arbeitsgruppen), clientProtokoll.AnfrageId);
							break;
						case ObjectNachricht.ObjektType.Einstellungen:
							// Settings come from the server's in-memory global copy, not from a
							// database query.
							result = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(GlobaleVariabeln.Einstellungen,
								ObjectNachricht.ObjektType.Einstellungen), clientProtokoll.AnfrageId);
							break;
						case ObjectNachricht.ObjektType.MitarbeiterAktiv:
						    // MitarbeiterAktiv passes true and MitarbeiterAlle passes false to
						    // GetMitarbeiter. A failing query is answered with a StatusNachricht
						    // holding the exception instead of the list.
						    try
						    {
						        result = new ServerProtokoll<ObjectNachricht>(
						            new ObjectNachricht(ServerFunktionen.GetMitarbeiter(true),
						                ObjectNachricht.ObjektType.MitarbeiterAktiv), clientProtokoll.AnfrageId);
						    }
						    catch (Exception ex)
						    {
						        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
						    }
						    break;
						case ObjectNachricht.ObjektType.MitarbeiterAlle:
						    try
						    {
						        result = new ServerProtokoll<ObjectNachricht>(
						            new ObjectNachricht(ServerFunktionen.GetMitarbeiter(false),
						                ObjectNachricht.ObjektType.MitarbeiterAlle), clientProtokoll.AnfrageId);
						    }
						    catch (Exception ex)
						    {
						        result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
						    }

						    break;
						case ObjectNachricht.ObjektType.Systemprotokolle:
							// A system-log request is answered with a new ProtokollNachricht, the
							// same answer a plain ProtokollNachricht request gets further below.
							result = new ServerProtokoll<ProtokollNachricht>(new ProtokollNachricht(), clientProtokoll.AnfrageId);
							break;
						case ObjectNachricht.ObjektType.Zeiterfassung:
						    // Returns the current time entry for this session's user, or null when
						    // the session has no Mitarbeiter.
						    result = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(
						            DieserMitarbeiter != null
						                ? ServerZeiterfassung.GetCurrentZeiterfassungForPersonal(
						                    DieserMitarbeiter.USER_ID)
						                : null, ObjectNachricht.ObjektType.Zeiterfassung),
						        clientProtokoll.AnfrageId);
						    break;
						case ObjectNachricht.ObjektType.MeineAufgabenVergessen:
						case ObjectNachricht.ObjektType.AndereMitarbeiterVergessen:
						case ObjectNachricht.ObjektType.GruppenAufgabenVergessen:
						    // The three forgotten-task views share one query, which receives the
						    // requested type and the session's Mitarbeiter.
						    result = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(ServerFunktionen.GetVergesseneAufgaben(clientProtokoll.Nachricht.Type, DieserMitarbeiter),
						        clientProtokoll.Nachricht.Type), clientProtokoll.AnfrageId);
						    break;
						case ObjectNachricht.ObjektType.Konfiguration:
						    // Reports IsConfigured, the same check that decides whether the login
						    // gate at the top applies.
						    result = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(ServerFunktionen.IsConfigured(),
						        clientProtokoll.Nachricht.Type), clientProtokoll.AnfrageId);
                            break;
						case ObjectNachricht.ObjektType.ClientVersion:
						    // The version comes from the ProductVersion of AufgabenPlanung.exe in
						    // the Client folder. new Version throws if that string is not plain
						    // dotted numbers such as 1.4.2.0.
						    FileVersionInfo clientVersion = FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Client","AufgabenPlanung.exe"));

						    result = new ServerProtokoll<ObjectNachricht>(new ObjectNachricht(new Version(clientVersion.ProductVersion),
						        clientProtokoll.Nachricht.Type), clientProtokoll.AnfrageId);
						    break;
						default:
							break;
					}
				}
				else if (nachricht is ClientProtokoll<ProtokollNachricht>)
				{
					result = new ServerProtokoll<ProtokollNachricht>(new ProtokollNachricht(), (nachricht as ClientProtokoll<ProtokollNachricht>).AnfrageId);
				}
				else if (nachricht is ClientProtokoll<RequestAufgabeNachricht>)
				{
                    try
                    {
                        ClientProtokoll<RequestAufgabeNachricht> clientProtokoll = (nachricht as ClientProtokoll<RequestAufgabeNachricht>);
                        // Loads the task by number, with the request's IstAktiveAufgabe flag
                        // passed to the loader. The session's RTF mode is applied before the task
                        // is copied into the reply.
                        ServerAufgabe Aufgabe = new ServerAufgabe(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.A_NR, clientProtokoll.Nachricht.IstAktiveAufgabe);
                        Aufgabe.EnableRtfText = RtfModeEnabled;
                        AufgabenService.ServerLog.WriteLine("Daten zur Aufgabe " + Aufgabe.A_NR.ToString() + " angefordert...", LogTyp.NORMAL, true);
                        result = new ServerProtokoll<ObjectNachricht>(
                        new ObjectNachricht(new Aufgabe(Aufgabe), ObjectNachricht.ObjektType.Aufgabe), clientProtokoll.AnfrageId);
                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived17 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }
                }
				else if (nachricht is ClientProtokoll<RequestDataNachricht>)
				{
					ClientProtokoll<RequestDataNachricht> clientProtokoll = (nachricht as ClientProtokoll<RequestDataNachricht>);
					// Runs the SQL text from the request with its named parameters and returns the
					// rows as a DataTable on the echoed request.
					DataTable table = new DataTable();
					using (var conn = new FbConnection(ServerHilfsklasse.FBConnectionString))
					{
						conn.Open();
						using (FbCommand cmd = new FbCommand(clientProtokoll.Nachricht.Sql, conn))
						{
							// Parameters are added by name in array order, so the array must not
							// be null; it may be empty.
							for (int i = 0; i < clientProtokoll.Nachricht.Parameters.Length; i++)
								cmd.Parameters.AddWithValue(clientProtokoll.Nachricht.Parameters[i].Name, clientProtokoll.Nachricht.Parameters[i].Value);
							

							using (FbDataAdapter adp = new FbDataAdapter(cmd))
							{
							    try
							    {
							        // A database error is only logged, and the reply then carries
							        // an empty or partly filled table instead of an error.
							        adp.Fill(table);
							    }
							    catch (FbException ex)
							    {
							        AufgabenService.ServerLog.WriteLine(ex.Message, LogTyp.FEHLER);
							    }
							}
						}
						conn.Close();
					}
					clientProtokoll.Nachricht.Result = table;
					result = new ServerProtokoll<RequestDataNachricht>(clientProtokoll.Nachricht, clientProtokoll.AnfrageId);
				}
				else if (nachricht is ClientProtokoll<RequestGruppenAufgabenNachricht>)
				{
				    try
				    {
				        AufgabenService.ServerLog.WriteLine("Gruppenaufgaben angefordert...", LogTyp.NORMAL, true);

				        ClientProtokoll<RequestGruppenAufgabenNachricht> clientProtokoll = (nachricht as ClientProtokoll<RequestGruppenAufgabenNachricht>);
				        ServerArbeitsgruppe Gruppe = new ServerArbeitsgruppe(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.Gruppe);

				        // Replies with a copy of the group and its tasks, each converted to
				        // Aufgabe and collected into an array.
				        result =
				            new ServerProtokoll<RequestAntwortGruppenAufgabenNachricht>(new RequestAntwortGruppenAufgabenNachricht(new Arbeitsgruppe(Gruppe), Gruppe.GetGruppenaufgaben().ConvertAll(x => (Aufgabe)x).ToArray()),
				                    clientProtokoll.AnfrageId);
				    }
				    catch (Exception ex)
				    {
				        AufgabenService.ServerLog.WriteLine("#OnMessageReceived18 - " + ex.Message, LogTyp.FEHLER);
				        throw;
				    }
				}
                else if (nachricht is ClientProtokoll<RequestKundenAufgaben>)
                {
                    ClientProtokoll<RequestKundenAufgaben> clientProtokoll = (nachricht as ClientProtokoll<RequestKundenAufgaben>);

                    // Returns the tasks of the customer with the given number as an
                    // ObjectNachricht of type Kundenaufgaben.
                    result =
                                    new ServerProtokoll<ObjectNachricht>(
                                        new ObjectNachricht(ServerFunktionen.GetKundenAufgaben(clientProtokoll.Nachricht.Kundennummer), ObjectNachricht.ObjektType.Kundenaufgaben), clientProtokoll.AnfrageId);
                }
				else if (nachricht is ClientProtokoll<RequestKundenImportNachricht>)
				{
				    ClientProtokoll<RequestKundenImportNachricht> clientProtokoll = (nachricht as ClientProtokoll<RequestKundenImportNachricht>);

				    // The import runs only when KundenImport.dll is in the server's base
				    // directory; otherwise the reply is a failure carrying a
				    // FileNotFoundException.
				    if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KundenImport.dll")))
				    {
				        result = new ServerProtokoll<OperationFailedNachricht>(
				            new OperationFailedNachricht(data, new FileNotFoundException()),
				            clientProtokoll.AnfrageId);
				    }
				    else
				    {
				        List<IKunde> kunden = new List<IKunde>();
				        string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KundenImport.dll");
				        // Loads the import assembly from that path with Assembly.LoadFrom.
				        Assembly assembly = Assembly.LoadFrom(fileName);

				        // Der Importer (IKundenImport) kommt zuerst dran; hat die dll keinen, scheitert der erste Typ mit einer Fehlerantwort.
				        Type[] types = assembly.GetTypes().OrderBy(t => !typeof(IKundenImport).IsAssignableFrom(t)).ToArray();
				        // OrderBy sorts false before true. Types implementing IKundenImport get
				        // the key false and come first, and the stable sort keeps their relative
				        // order.
				        foreach (var importType in types)
				        {
				            try
				            {
				                // as yields null for a type that is not an importer, so the next
				                // call throws and the catch builds the failure reply.
				                var ki = Activator.CreateInstance(importType) as IKundenImport;
				                kunden = ki.GetKundenListe(clientProtokoll.Nachricht.Filter);
				                result = new ServerProtokoll<ObjectNachricht>(
				                    new ObjectNachricht(kunden, ObjectNachricht.ObjektType.Kundenimport), clientProtokoll.AnfrageId);

				            }
				            catch (Exception ex)
				            {
				                result = new ServerProtokoll<OperationFailedNachricht>(
				                    new OperationFailedNachricht(data, ex),
				                    clientProtokoll.AnfrageId);
				            }

				            // break ends the loop after the first type whatever happened, so only
				            // one type is ever tried. An assembly with no types leaves result
				            // null, and nothing is sent.
				            break;
				        }
				    }
				}
				else if (nachricht is ClientProtokoll<RequestPunkteNachricht>)
				{
                    try
                    {
                        ClientProtokoll<RequestPunkteNachricht> clientProtokoll = (nachricht as ClientProtokoll<RequestPunkteNachricht>);
                        // Points are read for the Mitarbeiter carried in the request, which need
                        // not be the session's own user.
                        ServerMitarbeiter currentMitarbeiter = new ServerMitarbeiter(ServerHilfsklasse.FBConnectionString, clientProtokoll.Nachricht.DieserMitarbeiter);
                        AufgabenService.ServerLog.WriteLine("Punkte von " + currentMitarbeiter.USERNAME + " angefordert...", LogTyp.NORMAL, true);
                        // The period points, the count of rewarded tasks and the history use the
                        // request's start and end dates. The overall total is GUTHABEN, whatever
                        // the period.
                        clientProtokoll.Nachricht.PunkteZeitraum = currentMitarbeiter.GetPunkte(clientProtokoll.Nachricht.StartDatum, clientProtokoll.Nachricht.EndeDatum);
                        clientProtokoll.Nachricht.PunkteGesamt = currentMitarbeiter.GUTHABEN;
                        clientProtokoll.Nachricht.AnzahlAufgabenVergütet = currentMitarbeiter.GetAnzahlAufgaben(clientProtokoll.Nachricht.StartDatum, clientProtokoll.Nachricht.EndeDatum);
                        clientProtokoll.Nachricht.PunkteVerlauf = currentMitarbeiter.GetPunkteVerlauf(clientProtokoll.Nachricht.StartDatum, clientProtokoll.Nachricht.EndeDatum);
                        result = new ServerProtokoll<RequestPunkteNachricht>(clientProtokoll.Nachricht, clientProtokoll.AnfrageId);
                    }
                    catch (Exception ex)
                    {
                        AufgabenService.ServerLog.WriteLine("#OnMessageReceived19 - " + ex.Message, LogTyp.FEHLER);
                        throw;
                    }
                    
                }
				else if (nachricht is ClientProtokoll<RtfModeNachricht>)
				{
					ClientProtokoll<RtfModeNachricht> clientProtokoll = (nachricht as ClientProtokoll<RtfModeNachricht>);
				    // Changes the RTF setting for this session's later task operations only, and
				    // confirms by echoing the request.
				    RtfModeEnabled = clientProtokoll.Nachricht.EnableRtf;

				    result = new ServerProtokoll<RtfModeNachricht>(clientProtokoll.Nachricht, clientProtokoll.AnfrageId);
				}
				else if (nachricht is ClientProtokoll<SearchAufgabenIdNachricht>)
				{
					ClientProtokoll<SearchAufgabenIdNachricht> clientProtokoll = (nachricht as ClientProtokoll<SearchAufgabenIdNachricht>);
				    // Searches task ids by title, optionally only tasks with time tracking, and
				    // returns them on the echoed request.
				    clientProtokoll.Nachricht.Result = ServerFunktionen.SucheAufgabenIdsNachTitel(clientProtokoll.Nachricht.AufgabenTitle, clientProtokoll.Nachricht.NurAufgabenMitZeiterfassung);
				    result = new ServerProtokoll<SearchAufgabenIdNachricht>(clientProtokoll.Nachricht, clientProtokoll.AnfrageId);
				}
                else if (nachricht is ClientProtokoll<SqlNachricht>)
                {
                    ClientProtokoll<SqlNachricht> clientProtokoll = (nachricht as ClientProtokoll<SqlNachricht>);
                    // The SQL text is written to the log with LogTyp.SECRET.
                    AufgabenService.ServerLog.WriteLine("SQL-Befehl von " + DieserMitarbeiter.USERNAME + " erhalten:" + Environment.NewLine + clientProtokoll.Nachricht.Sql, LogTyp.SECRET, true);
                    using (var conn = new FbConnection(ServerHilfsklasse.FBConnectionString))
                    {
                        conn.Open();
                        using (FbCommand cmd = new FbCommand(clientProtokoll.Nachricht.Sql, conn))
                        {
                            try
                            {
                                // Executed as a non-query, so any rows a SELECT would return are
                                // discarded. Database errors come back inside the StatusNachricht.
                                cmd.ExecuteNonQuery();
                                result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(), clientProtokoll.AnfrageId);
                            }
                            catch (FbException ex)
                            {
                                result = new ServerProtokoll<StatusNachricht>(new StatusNachricht(ex), clientProtokoll.AnfrageId);
                            }
                        }
                        conn.Close();
                    }
                }
				else if (nachricht is ClientProtokoll<UploadDruckVorlageNachricht>)
				{
					ClientProtokoll<UploadDruckVorlageNachricht> clientProtokoll = (nachricht as ClientProtokoll<UploadDruckVorlageNachricht>);
				    AufgabenService.ServerLog.WriteLine($"Aktualisiere Druckvorlage [Vorlage]: {clientProtokoll.Nachricht.Type} [Client]: {IP}", LogTyp.NORMAL, true);
				    // The uploaded template is stored for its type, and no reply is sent.
				    Druckvorlagen.SchreibeDruckVorlage(clientProtokoll.Nachricht.Type, clientProtokoll.Nachricht.Vorlage);
				}
				else if (nachricht is ClientProtokoll<VergleicheDruckVorlageDateTimeNachricht>)
				{
					ClientProtokoll<VergleicheDruckVorlageDateTimeNachricht> clientProtokoll = (nachricht as ClientProtokoll<VergleicheDruckVorlageDateTimeNachricht>);
					// Compares the client's file date with the server's template date. When the
					// client's date is earlier, the template itself is sent. When the dates are
					// equal or the client's is later, only the server's date is returned.
					DateTime serverVergleich = Druckvorlagen.GetVorlageDateTime(clientProtokoll.Nachricht.Type);
				    LogWriter.ConsoleLog($"Vergleiche Datum der Vorlage {clientProtokoll.Nachricht.Type} [Server]: {serverVergleich} [Client]: {clientProtokoll.Nachricht.DateiDatum}");
				    if (clientProtokoll.Nachricht.DateiDatum < serverVergleich)
				    {
				        LogWriter.ConsoleLog($"Druckvorlage muss an Client übermittelt werden! [Vorlage]: {clientProtokoll.Nachricht.Type}");
				        result = new ServerProtokoll<UploadDruckVorlageNachricht>(
				            new UploadDruckVorlageNachricht(Druckvorlagen.GetDruckvorlage(clientProtokoll.Nachricht.Type),
				                clientProtokoll.Nachricht.Type), clientProtokoll.AnfrageId);
				    }
				    else
				        result = new ServerProtokoll<VergleicheDruckVorlageDateTimeNachricht>(
				            new VergleicheDruckVorlageDateTimeNachricht(serverVergleich, clientProtokoll.Nachricht.Type),
				            clientProtokoll.AnfrageId);
                }
				else if (nachricht is ClientProtokoll<ZeiterfassungsNachricht>)
				{
					ClientProtokoll<ZeiterfassungsNachricht> clientProtokoll = (nachricht as ClientProtokoll<ZeiterfassungsNachricht>);
					Zeiterfassung eingabe = clientProtokoll.Nachricht.Zeiterfassung;
					// The constructor takes the entry by ref and may reassign the local variable.
					// The reply echoes clientProtokoll.Nachricht, whose Zeiterfassung field still
					// holds the original reference, so only changes made to that object reach the
					// client.
					ServerZeiterfassung zeiterfassung = new ServerZeiterfassung(ref eingabe);
					switch (clientProtokoll.Nachricht.Aktion)
					{
					    case ZeiterfassungsAktion.ZeitBeenden:
					        zeiterfassung.StoppeZeiterfassung();
					        break;
					    case ZeiterfassungsAktion.ZeitNachtragen:
					        // Adding a past entry is a start followed at once by a stop on the
					        // same object.
					        zeiterfassung.StarteZeiterfassung();
					        zeiterfassung.StoppeZeiterfassung();
					        break;
					    case ZeiterfassungsAktion.ZeitStarten:
					        zeiterfassung.StarteZeiterfassung();
					        break;
					    case ZeiterfassungsAktion.NotizUpdaten:
					        zeiterfassung.UpdateNotiz();
					        break;
					    case ZeiterfassungsAktion.ZeitKorrigieren:
					        zeiterfassung.KorrigiereZeiterfassung();
					        break;
					    default:
						    // An unknown action is only logged, and the request is still echoed
						    // below.
						    AufgabenService.ServerLog.WriteLine("Nicht unterstützte Aktion der Zeiterfassung empfangen. Bitte führen Sie ein Update des Servers durch.", LogTyp.UNIMPORTANT, true);
						    break;
					}
					 
					result = new ServerProtokoll<ZeiterfassungsNachricht>(clientProtokoll.Nachricht, clientProtokoll.AnfrageId);
				}
				else
				{
					// No branch matched, so nothing is built and no reply is sent.
					Console.ForegroundColor = ConsoleColor.Yellow;
                    AufgabenService.ServerLog.WriteLine("Nicht unterstützes Protokoll empfangen. Führen Sie ein Update des Servers durch!", LogTyp.UNIMPORTANT, true);
				}
                }
				// Die eigentliche Antwort senden...

				Thread.Sleep(50);
				// The direct reply goes out first on this socket, after a 50 ms pause, and the
				// broadcast follows. A null result, as from broadcast-only handlers, sends
				// nothing.
				result?.Send(Connection);
			    if (update != null) ServerFunktionen.SendMessage(update); //Danach das Update senden, wenn eines vorhanden ist...

            }
            // Runs for every message, including empty ones, and undoes the yellow colour that some
            // branches set.
            Console.ResetColor();
		}

		/// <summary>
		/// Wird aufgerufen, wenn der Client die Session beendet hat.
		/// </summary>
		/// <param name="e">Angaben zum gerade geschlossenen Client</param>
		private void OnClientDisconnected(ClientEventArgs e)
		{
		    // e.Message contains a {0} placeholder, which is filled here with the client's IP.
		    AufgabenService.ServerLog.WriteLine(String.Format(e.Message, IP), LogTyp.NORMAL, true);
			// The order is: mark disconnected, notify subscribers while the socket is still open,
			// close the socket, stop the timer, then give back the login count.
			_connected = false;
			ClientDisconnected?.Invoke(this, e);
			Connection.Close();
		    FiveStarTimer?.Stop();
            // Only logged-in sessions were counted, so only they decrement DerzeitEingeloggt.
            if (istEingeloggt)
			    ServerHilfsklasse.DerzeitEingeloggt--;
		}

		/// <summary>
		/// Wartet aktiv auf Nachrichten des Clients.
		/// </summary>
		private void Run()
		{
			// connected follows the stop field and _connected follows the liveness check. The loop
			// ends when either of them or Connection.Connected becomes false.
			bool connected = true;
			// Buffer kept across passes, since a message may arrive in several chunks and several
			// messages may sit in it at once.
			List<byte> data = new List<byte>();

			while (Connection.Connected & connected && _connected)
			{


				//Client-Nachrichten verarbeiten
				try
				{
					// Refreshing liveness on each pass lets a peer shutdown end the loop once the
					// current pass is finished.
					_connected = IsConnected;
					// Drains everything currently readable into the buffer before searching for a
					// delimiter.
					while (Connection.Available > 0 && Connection.Connected)
					{
						isReceivingData = true;
				        if (istEingeloggt) AufgabenService.ServerLog.WriteLine("Empfange Übertragung von " + DieserMitarbeiter.USERNAME + " Bytes: " + Connection.Available.ToString(), LogTyp.NORMAL, false);
                        else AufgabenService.ServerLog.WriteLine("Empfange Übertragung von " + IP?.ToString() + " Bytes: " + Connection.Available.ToString(), LogTyp.NORMAL, false);

						int size = (Connection.Available > Int32.MaxValue) ? Int32.MaxValue : Connection.Available;
						byte[] buffer = new byte[size];
						Connection.Receive(buffer, 0, size, SocketFlags.None);
						data.AddRange(buffer);
					}
				}
				catch (Exception ex)
				{
                    // Receive errors go to both the server log and the Windows event log.
                    AufgabenService.ServerLog.WriteLine("Fehler beim empfangen einer Nachricht" + Environment.NewLine + ex.Message, LogTyp.FEHLER);
				    ServerHilfsklasse.eventLog.WriteEventLog("Fehler beim empfangen einer Nachricht" + Environment.NewLine + ex.Message, EventLogEntryType.Error, 400);

                    // When ReportErrors is enabled in the server configuration, the error is also
                    // sent as a crash report.
                    if (ServerHilfsklasse.cfg.ServerKonfiguration.ReportErrors)
				    {
				        IxnotorReporter.WebReport(IxnotorReporter.ReportType.CrashReport, $"Fehler beim empfangen einer Nachricht{Environment.NewLine}{ex.Message}", "#ServerThread_Run1");
				    }
                    // stop is set to false here, so a receive error does not end the loop on its
                    // own.
                    stop = false;
				}
				connected = !stop;


				// Only the first complete message is handled per pass. For example, a buffer of a
				// b D c D gives index 2 and message a b, and leaves c D for the next pass 10 ms
				// later.
				if (data.Contains(GlobaleVariabeln.Delimiter))
				{
					int iPos = data.IndexOf(GlobaleVariabeln.Delimiter);
					byte[] message = data.GetRange(0, iPos).ToArray();

					// Removes the message together with its delimiter byte, so the next search
					// starts at the following message.
					data.RemoveRange(0, iPos + 1);
					// Handled synchronously on this thread, so no new data is read while a message
					// is being processed. Exceptions rethrown by handlers are not caught here,
					// because the try block covers only receiving.
					OnMessageArrived(message);

				}
				Thread.Sleep(10);
			}
			// If the loop ended because stop was set, no disconnect handling runs; otherwise the
			// client is treated as gone.
			if (!stop)
			{
				OnClientDisconnected(new ClientEventArgs(this, "Client {0} hat die Verbindung getrennt."));
			}
		}

		/// <summary>
		/// Reloads the data of this session's Mitarbeiter in place. The same instance is also
		/// stored in the shared lists filled at login and edit requests, so those lists see the new
		/// values.
		/// </summary>
		public void RefreshMitarbeiter()
		{
			DieserMitarbeiter.RefreshMitarbeiterdaten();
		}
	}
}
