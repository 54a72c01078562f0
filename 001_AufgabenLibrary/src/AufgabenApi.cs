/*
 * Client-side gateway that turns application calls into request messages for the task server and
 * blocks each call until the matching reply arrives. Nearly every request method follows one
 * pattern: build a ClientProtokoll, subscribe a local handler to the shared static
 * NachrichtenQueue that keeps only replies with the same AnfrageId, send over ServerConnection,
 * poll an EventWaitHandle until a reply is recorded or the connection drops, unsubscribe, then
 * rethrow any recorded server failure. A successful connect first loads settings, active staff,
 * groups and all staff, and only then raises Connected. Unsolicited server pushes reach the public
 * events through queue callbacks, and login state lives in DieserMitarbeiter, which a disconnect
 * clears.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using AufgabenLibrary.Library;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.ServerLibrary;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using System.Collections.Generic;
using System.IO;

namespace AufgabenLibrary
{
    /// <summary>
    /// Schnittstelle für die Kommunikation zwischen Anwendung und AufgabenServer.
    /// </summary>
    public sealed class AufgabenApi
    {
        /// <summary>
        /// Static, so one value is shared by every AufgabenApi instance in the process rather than
        /// held per connection.
        /// </summary>
        internal static bool IstAufgabenplanung { get; set; }

        #region Public Fields

        /// <summary>
        /// Created once per instance in the constructors and readonly afterwards. Every request
        /// writes to its Connection, and IsConnected and the public Disconnected event both
        /// delegate to it, so its state is the single source of truth for connectivity.
        /// </summary>
        public readonly ServerConnection ServerConnection;

        /// <summary>
        /// Signature of the progress hook that a successful Connect calls with the current
        /// ConnectSteps stage.
        /// </summary>
        public delegate void ConnectCallBack(ConnectSteps step);

        /// <summary>
        /// Stages reported through ConnectStateCallBack during a successful connect: Verwaltung
        /// when the initial data load starts, Konfiguration once all loads have finished without
        /// throwing.
        /// </summary>
        public enum ConnectSteps
        {
            Verwaltung = 0,
            Konfiguration = 1,
        }

        /// <summary>
        /// One-shot progress hook: OnConnected invokes it for both stages and then sets it to null,
        /// so a caller has to assign it again before every Connect to receive reports for that
        /// attempt.
        /// </summary>
        public ConnectCallBack ConnectStateCallBack { get; set; }

        /// <summary>
        /// Enthält <see langword="true"/> wenn der ausführende Benutzer angemeldet ist.
        /// </summary>
        public bool IsLoggedIn => DieserMitarbeiter != null;

        /// <summary>
        /// Enthält <see langword="true"/> wenn die Verbindung zum Server besteht.
        /// </summary>
        public bool IsConnected => ServerConnection.IsConnected;

        /// <summary>
        /// Assigned only by Login or DomainLogin on a successful reply and reset to null by
        /// ServerConnection_Disconnected. IsLoggedIn, the login guards and every USER_ID placed
        /// into outgoing messages depend on it, so any code reading USER_ID needs a completed login
        /// first.
        /// </summary>
        public Mitarbeiter DieserMitarbeiter { get; internal set; } = null;

        #region Events

        /// <summary>
        /// Tritt auf, wenn die Verbindung zum Server hergestellt und ggf. Angemeldet wurde.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Ereignis das ausgelöst wird, wenn die Verbindung zum AufgabenServer unterbrochen wird.
        /// </summary>
        public event EventHandler Disconnected
        {
            // Handlers are stored on ServerConnection itself rather than in this class, so they
            // receive whatever sender the connection passes. They run after
            // ServerConnection_Disconnected, which the constructor attached first, so by the time
            // they run IsLoggedIn is already false.
            add
            {
                ServerConnection.Disconnected += value;
            }
            remove
            {
                ServerConnection.Disconnected -= value;
            }
        }

        /// <summary>
        /// OnVerwaltungUpdated only forwards this event; the cached Arbeitsgruppen and staff
        /// collections held here are not reloaded on that path.
        /// </summary>
        public event EventHandler VerwaltungUpdated;
        /// <summary>
        /// Carries the A_NR of the offered task whose offer expired; by the time it is raised the
        /// decline has already been sent to the server.
        /// </summary>
        public event EventHandler<long> KarussellAnfrageExpired;
        /// <summary>
        /// Raised for server pushes about changed tasks; the args carry the task and the
        /// AufgabeAktion exactly as the queue reported them.
        /// </summary>
        public event EventHandler<AufgabeEventArgs> AufgabeUpdated;
        /// <summary>
        /// Sender id, recipient id and text are passed on as the queue delivered them; no filtering
        /// by recipient happens in this class.
        /// </summary>
        public event EventHandler<ChatEventArgs> ChatNachrichtReceived;
        /// <summary>
        /// Raised with the offered task when the server pushes an offer; the reply goes back later
        /// through AnswerKarussellAufgabenRequest.
        /// </summary>
        public event EventHandler<Aufgabe> KarussellAnfrageReceived;
        /// <summary>
        /// General server notices are passed through unchanged to subscribers.
        /// </summary>
        public event EventHandler<ServerNachricht> ServerNachrichtReceived;

        /// <summary>
        /// These raisers use the null-conditional invoke, so a notification that arrives while
        /// nobody is subscribed is simply dropped and never queued.
        /// </summary>
        void OnChatNachrichtReceived(ChatEventArgs e)
        {
            ChatNachrichtReceived?.Invoke(this, e);
        }

        void OnAufgabeUpdated(AufgabeEventArgs e)
        {
            AufgabeUpdated?.Invoke(this, e);
        }

        void OnKarussellAnfrageExpired(long e)
        {
            KarussellAnfrageExpired?.Invoke(this, e);
        }

        void OnServerNachrichtReceived(ServerNachricht e)
        {
            ServerNachrichtReceived?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// Runs synchronously inside Connect once the connection is up. It resets the exit flag,
        /// performs the blocking startup load, reports the final stage and only then raises
        /// Connected. If any load throws, the exception leaves through Connect,
        /// ConnectStateCallBack is not cleared and Connected is not raised, although the connection
        /// itself stays open.
        /// </summary>
        internal void OnConnected(object sender, EventArgs e)
        {
            // A fresh connection means an earlier Disconnect request no longer describes the
            // current state.
            UserHasRequestedExit = false;

            // Four request/reply round trips complete here before the caller's Connect returns.
            InitializeVerwaltung();

            // Reached only after every load returned without throwing.
            ConnectStateCallBack?.Invoke(ConnectSteps.Konfiguration);
            // Cleared so the callback reports a single connect sequence; later reconnects stay
            // silent unless it is assigned again.
            ConnectStateCallBack = null;

            // Raised last, with this instance as sender and the EventArgs that Connect passed in.
            Connected?.Invoke(this, e);
        }

        /// <summary>
        /// Re-raises with this instance as sender; the incoming sender is discarded.
        /// </summary>
        internal void OnVerwaltungUpdated(object sender, EventArgs e)
        {
            VerwaltungUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Die Wartezeit in Millisekunden für Anfragen an den AufgabenServer.
        /// </summary>
        public int Timeout { get; set; } = 3000;
        /// <summary>
        /// Der Port über den die Verbindung zum Server geöffnet ist.
        /// </summary>
        public ushort Port { get; set; } = 5698;
        #endregion

        /// <summary>
        /// Not cached: every read sends an ObjectNachricht request and blocks until the reply, so
        /// each evaluation costs a server round trip. The guarded administrative methods read it on
        /// each call when nobody is logged in.
        /// </summary>
        public bool IsConfigured => GetKonfigurationsStatus();

        /// <summary>
        /// Gibt zurück, ob der Benutzer beabsichtigte, das Programm zu schließen.
        /// </summary>
        /// <value>The user has requested exit.</value>
        public bool UserHasRequestedExit { get; private set; }

        /// <summary>
        /// Gibt an, ob die RTF Textmarkierung aktiv ist.
        /// </summary>
        /// <value><c>true</c> wenn RTF aktiv ist; ansonsten, <c>false</c>.</value>
        public bool RtfModeEnabled { get; private set; } = true;

        #region Verwaltung
        /// <summary>
        /// Static and internal: every constructor replaces it and rewires its callbacks to the
        /// newest instance, so with two AufgabenApi objects in one process all replies and pushes
        /// flow through the queue created by the last constructor.
        /// </summary>
        internal static NachrichtenQueue NachrichtenQueue { get; set; }
        /// <summary>
        /// Ruft die Liste der verfügbaren Arbeitsgruppen ab.
        /// </summary>
        public ArbeitsgruppeCollection Arbeitsgruppen { get; internal set; }
        /// <summary>
        /// Ruft die Liste der verfügbaren Mitarbeiter ab.
        /// </summary>
        public MitarbeiterCollection Mitarbeiterliste { get; internal set; }

        /// <summary>
        /// Filled by LadeMitarbeiter from the MitarbeiterAlle request, whereas Mitarbeiterliste
        /// holds the MitarbeiterAktiv result; both are replaced wholesale on each successful
        /// connect and stay untouched otherwise.
        /// </summary>
        public MitarbeiterCollection MitarbeiterlisteAlle { get; internal set; }

        public Suche Suche { get; private set; }

        /// <summary>
        /// Counts the other online users: when logged in, the own session is taken off, so 5 online
        /// with a login gives 4, and 5 online without one gives 5. Mitarbeiterliste is assigned
        /// only by LadeAktiveMitarbeiter, so this needs a completed connect first.
        /// </summary>
        public int GetUserOnlineAnzahl()
        {
            if (IsLoggedIn) return Mitarbeiterliste.GetAnzahlSindOnline() - 1;
            else return Mitarbeiterliste.GetAnzahlSindOnline();

        }
        #endregion
        /// <summary>
        /// Ruft die Adresse des AufgabenServer ab oder legt diese fest.
        /// </summary>
        /// <value>The host.</value>
        public String Host { get; set; }
        /// <summary>
        /// Builds an instance without connecting: Host stays an empty string until set, and a
        /// Connect overload has to be called later.
        /// </summary>
        public AufgabenApi()
        {
            Port = 5698;
            Host = String.Empty;
            Suche = new Suche(this);

            // Replaces the static queue that all instances share, then wires its callbacks to this
            // instance.
            NachrichtenQueue = new NachrichtenQueue(this);

            InitializeNachrichtenQueue();

            ServerConnection = new ServerConnection();

            // Attached here so a lost connection always clears the logged-in user, independent of
            // what the application subscribes to Disconnected.
            ServerConnection.Disconnected += ServerConnection_Disconnected;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AufgabenLibrary.AufgabenApi"/> Klasse.
        /// </summary>
        /// <param name="host">Host.</param>
        /// <param name="port">Port.</param>
        public AufgabenApi(string host, ushort port)
        {
            Port = port;
            Host = host;
            Suche = new Suche(this);

            // Same as the default constructor: the shared static queue is replaced and rewired to
            // this instance.
            NachrichtenQueue = new NachrichtenQueue(this);

            InitializeNachrichtenQueue();

            ServerConnection = new ServerConnection();

            ServerConnection.Disconnected += ServerConnection_Disconnected;

            // Connects from inside the constructor using Timeout, which the property initializer
            // has already set to 3000 ms before this body runs. The boolean result is discarded,
            // so a failed attempt leaves a disconnected instance, and the startup data load only
            // runs on success.
            Connect(Timeout);
        }

        /// <summary>
        /// Detaches the handler the constructors attached to ServerConnection.Disconnected.
        /// </summary>
        ~AufgabenApi()
        {
            ServerConnection.Disconnected -= ServerConnection_Disconnected;
        }

        /// <summary>
        /// Routes the queue's push callbacks to this instance's private handlers, which in turn
        /// raise the public events; it has to run after NachrichtenQueue is assigned, as both
        /// constructors do.
        /// </summary>
        void InitializeNachrichtenQueue()
        {
            // Expired offers go through KarussellAnfrageHasExpired, which declines them to the
            // server before the event fires.
            NachrichtenQueue.KarussellAnfrageExpiredCallBack = KarussellAnfrageHasExpired;
            NachrichtenQueue.AufgabeUpdatedCallBack = AufgabeHasBeenUpdated;
            NachrichtenQueue.ChatNachrichtReceivedCallBack = ChatNachrichtWasReceived;
            NachrichtenQueue.KarussellAnfrageCallBack = KarusselAnfrageWasReceived;
            NachrichtenQueue.ServerNachrichtReceivedCallBack = ServerNachrichtWasReceived;
        }

        /// <summary>
        /// Dropping the user on disconnect forces a new Login after reconnecting, because
        /// IsLoggedIn is derived solely from DieserMitarbeiter.
        /// </summary>
        void ServerConnection_Disconnected(object sender, EventArgs e)
        {
            DieserMitarbeiter = null;
        }

        /// <summary>
        /// Called by the queue when an offered task runs out: the offer is declined to the server
        /// with hatAngenommen false first, then KarussellAnfrageExpired informs the application, so
        /// subscribers only ever see an already answered offer.
        /// </summary>
        void KarussellAnfrageHasExpired(long A_NR)
        {
            AnswerKarussellAufgabenRequest(A_NR, false);

            OnKarussellAnfrageExpired(A_NR);
        }

        /// <summary>
        /// Adapter between the queue's delegate signature and the AufgabeEventArgs the public event
        /// uses.
        /// </summary>
        void AufgabeHasBeenUpdated(Aufgabe aufgabe, AufgabeAktion aktion)
        {
            OnAufgabeUpdated(new AufgabeEventArgs(aufgabe, aktion));
        }

        /// <summary>
        /// Adapter that packs the three raw chat values into ChatEventArgs before raising the
        /// event.
        /// </summary>
        void ChatNachrichtWasReceived(int absenderId, int empfängerId, string message)
        {
            OnChatNachrichtReceived(new ChatEventArgs(absenderId, empfängerId, message));
        }

        /// <summary>
        /// Raised directly rather than through a separate raiser method, with the same
        /// null-conditional behaviour.
        /// </summary>
        void KarusselAnfrageWasReceived(Aufgabe e)
        {
            KarussellAnfrageReceived?.Invoke(this, e);
        }

        void ServerNachrichtWasReceived(ServerNachricht nachricht)
        {
            OnServerNachrichtReceived(nachricht);
        }

        /// <summary>
        /// Schaltet den RTF Textmarkierungs Modus ein oder aus.
        /// </summary>
        /// <param name="enableRtf">If set to <c>true</c> enable RTF.</param>
        /// <returns><c>true</c> wenn RTF aktiviert wurde, anderenfalls <c>false</c>.</returns>
        /// <exception cref="InvalidOperationException">Die Verbindung zum AufgabenServer wurde noch nicht hergestellt.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public bool SwitchRtfMode(bool enableRtf)
        {
            // Unlike most requests, this one refuses to run without a connection, so the caller
            // gets an exception instead of a silent false.
            if (!ServerConnection.IsConnected)
                throw new InvalidOperationException("Connection to AufgabenServer is not esatblished.");
            // RtfModeNachricht carries the requested state; the server answers with the state it
            // actually applied.
            var clientProtokoll = new ClientProtokoll<RtfModeNachricht>(new RtfModeNachricht(enableRtf));

            // Seeded with the requested value; a matching RtfModeNachricht reply overwrites it
            // with the server's value.
            var result = enableRtf;
            var empfangen = false;

            Exception fehler = null;
            // Manual reset keeps the handle signalled once Set is called, so a reply that is
            // handled before the first WaitOne still lets that wait return immediately. The using
            // declaration disposes it when the method exits.
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            // Runs for every message the queue publishes; the AnfrageId comparison discards
            // replies that belong to other requests running at the same time. Any matching reply,
            // even of an unexpected type, sets empfangen and therefore ends the wait with the
            // seeded values.
            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        // The server's reply decides the final value, which may differ from what
                        // was requested.
                        case ServerProtokoll<RtfModeNachricht> protokoll:
                            result = protokoll.Nachricht.EnableRtf;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            // Only recorded here; the calling thread throws it after
                            // unsubscribing, so the handler itself never throws into the queue.
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    // Signalled after the shared locals were written, waking the polling loop
                    // early instead of waiting out the full second.
                    ewh.Set();
                }
            }
            // Subscribed before sending, so a reply that comes back quickly cannot arrive while no
            // handler is listening.
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            // Each wait lasts at most one second and exists only to re-check IsConnected; there is
            // no overall deadline, so the loop ends when a matching reply was recorded or the
            // connection is gone.
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            // Unsubscribed before the outcome is evaluated, so the closure stops reacting to later
            // messages once this call is over.
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            // A recorded server failure takes precedence over any result value.
            if (fehler != null)
                throw fehler;

            // Worked case: requesting true and losing the connection before any reply leaves
            // result at true but empfangen at false, so RtfModeEnabled becomes false; with a
            // reply, the server's value is stored.
            RtfModeEnabled = result && empfangen;
            return RtfModeEnabled;
        }

        /// <summary>
        /// Sends the caller's ready-built message unchanged and returns at once; no reply is
        /// awaited and there is no login or connection check here.
        /// </summary>
        public void StarteDatenbankbereinigung(ClientProtokoll<DatenbankbereinigungNachricht> nachricht)
        {
            nachricht.Send(ServerConnection.Connection);
        }

        /// <summary>
        /// Ermittelt den Konfigurations Status vom AufgabenServer.
        /// </summary>
        /// <returns><c>true</c> wenn konfiguriert ist; ansonsten, <c>false</c>.</returns>
        bool GetKonfigurationsStatus()
        {
            // Asks for the Konfiguration object; the reply's Value is expected to be a boxed bool
            // and is unboxed in the handler.
            var clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.Konfiguration));

            // Stays false unless a matching ObjectNachricht reply overwrites it.
            var result = false;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                // Only replies to this request are processed; both a value and a failure count as
                // received.
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // Direct unboxing cast, so the server must send a bool for this object
                            // type.
                            result = (bool)protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            // Subscribed before the request leaves, as in every other blocking call here.
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            // Polls once per second until the reply is in or the connection drops.
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            // A failure reply surfaces as InvalidRequestException through IsConfigured's getter.
            if (fehler != null)
                throw fehler;

            // False whenever no reply arrived, so a connection lost mid-request reads as not
            // configured.
            return result && empfangen;
        }

        /// <summary>
        /// Loads the startup data in a fixed order, each as its own blocking round trip: settings
        /// first, then active staff, groups and the full staff list. Settings land in
        /// GlobaleVariabeln, which the completed-task queries later read for Anzeigelimit. An
        /// exception in one step skips the remaining steps.
        /// </summary>
        void InitializeVerwaltung()
        {
            // Reported before the first request is sent.
            ConnectStateCallBack?.Invoke(ConnectSteps.Verwaltung);

            LadeEinstellungen();

            LadeAktiveMitarbeiter();

            LadeArbeitsgruppen();

            LadeMitarbeiter();
        }

        /// <summary>
        /// Fills Mitarbeiterliste with the server's MitarbeiterAktiv array. The collection is
        /// replaced only when a reply arrived, so a disconnect mid-request leaves the previous
        /// collection, or null on the very first connect.
        /// </summary>
        void LadeAktiveMitarbeiter()
        {
            // Requests the MitarbeiterAktiv object type, the staff set that GetUserOnlineAnzahl
            // counts from.
            var clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.MitarbeiterAktiv));

            // The empty default means a matching reply of an unexpected type yields an empty
            // collection rather than null.
            var result = new Mitarbeiter[] { };

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // The reply's Value must be a Mitarbeiter array; it is cast directly.
                            result = (Mitarbeiter[])protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            // Recorded and thrown after unsubscribing, which aborts the rest of
                            // InitializeVerwaltung.
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // A failure reply also sets empfangen, but the throw above comes first, so the list is
            // only replaced after a value reply or an unexpected-type reply.
            if (empfangen)
            {
                Mitarbeiterliste = new MitarbeiterCollection(result);
            }
        }

        /// <summary>
        /// Differs from the other loaders: empfangen and Set happen only for an ObjectNachricht
        /// reply, so a failure reply with this id is ignored and polling continues until the
        /// expected answer or a disconnect. No InvalidRequestException is ever thrown here.
        /// </summary>
        void LadeMitarbeiter()
        {
            // Requests MitarbeiterAlle, the full staff list, as opposed to the active subset
            // loaded before.
            var clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.MitarbeiterAlle));

            var result = new Mitarbeiter[] { };

            var empfangen = false;

            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // The only place empfangen is set in this method, which is why
                            // failures cannot end the wait.
                            empfangen = true;
                            // Value cast to a Mitarbeiter array, as for the active list.
                            result = (Mitarbeiter[])protokoll.Nachricht.Value;
                            ewh.Set();
                            break;
                    }
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;

            // MitarbeiterlisteAlle is replaced only after a real answer; otherwise the old
            // collection stays.
            if (empfangen)
            {
                MitarbeiterlisteAlle = new MitarbeiterCollection(result);
            }
        }
        /// <summary>
        /// Lade die Programm Einstellungen vom Server.
        /// </summary>
        void LadeEinstellungen()
        {
            // Requests the Einstellungen object; nothing is returned, because the handler stores
            // the settings globally.
            var clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.Einstellungen));

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // Assigned from inside the handler, so the global settings change as
                            // soon as the reply is processed, slightly before this method returns.
                            // Later list queries read Anzeigelimit from here.
                            GlobaleVariabeln.Einstellungen = (Einstellungen)protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            // When the connection drops before a reply, Einstellungen keeps whatever value it held
            // before this call.
            if (fehler != null)
                throw fehler;
        }
        /// <summary>
        /// Lade die Liste der verfügbaren Arbeitsgruppen vom AufgabenServer.
        /// </summary>
        void LadeArbeitsgruppen()
        {
            // Same request shape as the staff loaders, with the Arbeitsgruppen object type.
            var clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.Arbeitsgruppen));

            // Empty default, so a matching reply of an unexpected type produces an empty group
            // collection.
            var result = new Arbeitsgruppe[] { };

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // Value must be an Arbeitsgruppe array.
                            result = (Arbeitsgruppe[])protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Arbeitsgruppen is only replaced once a reply arrived; a mid-request disconnect keeps
            // the previous collection.
            if (empfangen)
            {
                Arbeitsgruppen = new ArbeitsgruppeCollection(result);
            }
        }

        /// <summary>
        /// Sendet eine SQL Anweisung zur Ausführung an den AufgabenServer.
        /// </summary>
        /// <param name="sql">Die SQL Anweisung.</param>
        /// <returns>StatusMeldung.</returns>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung SendSql(string sql)
        {
            // Login is enforced only once the server reports itself configured. Because &&
            // short-circuits, IsConfigured, itself a blocking request, is evaluated only when
            // nobody is logged in.
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // The statement text is sent as is and executed by the server; the reply carries only
            // a status, no rows.
            var clientProtokoll = new ClientProtokoll<SqlNachricht>(new SqlNachricht(sql));
            // Filled field by field from the reply; when no reply arrives, default(StatusMeldung)
            // is returned unchanged.
            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Status, Exception and StatusCode are copied from the reply, so a
                            // problem the server reports this way is returned to the caller,
                            // whereas an OperationFailedNachricht becomes a thrown exception.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            // Sent only after the handler is registered, so the status reply cannot be missed.
            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // The caller has to inspect the returned status; an unsuccessful statement does not
            // throw unless the server answered with OperationFailedNachricht.
            return returnValue;
        }

        /// <summary>
        /// One-way switch for first-time setup: it refuses when the server already reports itself
        /// configured, then sends a fixed UPDATE that sets the ISCONFIGURED key to '1'. Once that
        /// succeeds, the administrative methods guarded with IsConfigured start requiring a login.
        /// </summary>
        public StatusMeldung SetKonfigurationState()
        {
            // Costs one round trip for the status check before the update itself is sent.
            if (IsConfigured)
                throw new InvalidOperationException("Die Aufgabenplanung ist bereits Konfiguriert.");

            // Fixed statement with no caller input; it marks the configuration as done on the
            // server.
            var clientProtokoll = new ClientProtokoll<SqlNachricht>(new SqlNachricht("UPDATE KONFIGURATION SET KEY_VALUE = '1' WHERE KEY_NAME = 'ISCONFIGURED'"));
            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        // The server's status for the update is copied into the returned value.
                        case ServerProtokoll<StatusNachricht> protokoll:
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // A default status comes back when the connection dropped before the server answered.
            return returnValue;
        }



        /// <summary>
        /// Stellt die Verbindung zum AufgabenServer her.
        /// </summary>
        /// <param name="_host">Die IP Adresse des AufgabenServer.</param>
        /// <param name="_port">Der Port des AufgabenServer.</param>
        /// <returns><c>true</c> wenn die Verbindung besteht; ansonsten, <c>false</c>.</returns>
        public bool Connect(string _host, UInt16 _port, int timeout = 3000)
        {
            // Returns early without touching Host or Port when already connected, so new
            // connection settings only take effect after Disconnect.
            if (IsConnected) return true;

            // Stored before connecting, so even a failed attempt leaves these values for a later
            // Connect(int).
            Host = _host;

            Port = _port;


            // ServerConnection.Connect receives the timeout in milliseconds; its default here
            // matches the Timeout property's initial 3000.
            var result = ServerConnection.Connect(_host, _port, timeout);

            // On success, OnConnected runs the whole blocking startup load before this method
            // returns, so a successful Connect includes several further round trips.
            if (result)
                OnConnected(this, EventArgs.Empty);

            return result;
        }

        /// <summary>
        /// Reconnects with the stored Host and Port; the default constructor leaves Host as an
        /// empty string, which is passed on as is.
        /// </summary>
        public bool Connect(int timeout = 3000)
        {

            // Already connected means true without a new connect or another startup load.
            if (IsConnected) return true;

            var result = ServerConnection.Connect(Host, Port, timeout);

            // Same post-connect path as the other overload: startup load, progress callback,
            // Connected event.
            if (result)
                OnConnected(this, EventArgs.Empty);

            return result;

        }



        /// <summary>
        /// Trennt Verbindung zum AufgabenServer.
        /// </summary>
        public void Disconnect()
        {
            // Set even when already disconnected, so the application can tell a deliberate
            // shutdown from a lost connection; OnConnected resets it on the next successful
            // connect.
            UserHasRequestedExit = true;
            // Nothing more to do without a connection; the flag above is still recorded.
            if (!IsConnected) return;
            ServerConnection.Disconnect(false);
        }

        /// <summary>
        /// Meldet einen Benutzer am AufgabenServer an.
        /// </summary>
        /// <param name="username">Der Benutzername.</param>
        /// <param name="passwort">Das Passwort.</param>
        /// <returns><c>true</c> wenn die Anmeldung erfolgreich war, anderenfalls <c>false</c>.</returns>
        public bool Login(string username, string passwort)
        {
            // Sends the credentials with the domain flag false. The handler reacts only to a
            // LoginStatusNachricht; any other reply with this id, including a failure, is ignored
            // and polling continues until that reply or a disconnect.
            var clientProtokoll = new ClientProtokoll<LoginNachricht>(new LoginNachricht(username, passwort, false));

            var result = false;

            var empfangen = false;

            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<LoginStatusNachricht> protokoll:
                            // Only this reply type marks the request as answered.
                            empfangen = true;
                            result = protokoll.Nachricht.LoginErfolgreich;
                            // DieserMitarbeiter is assigned only on success; a failed attempt
                            // leaves any earlier login in place.
                            if (result)
                            {
                                DieserMitarbeiter = protokoll.Nachricht.DieserMitarbeiter;
                            }
                            ewh.Set();
                            break;
                    }
                }
            }

            // Registered before sending, like every blocking request here.
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;

            // Also false when the connection dropped before an answer, which cannot be told apart
            // from rejected credentials by the return value alone.
            return result;
        }

        /// <summary>
        /// Meldet einen Benutzer mit seinen Active Directory Konto an.
        /// </summary>
        /// <returns><c>true</c> wenn die Anmeldung erfolgreich war, anderenfalls <c>false</c>.</returns>
        public bool DomainLogin()
        {

            // Same exchange as Login, but with empty strings for the credentials and the domain
            // flag true, so nothing is taken from the caller.
            var clientProtokoll = new ClientProtokoll<LoginNachricht>(new LoginNachricht("", "", true));

            var result = false;

            var empfangen = false;

            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<LoginStatusNachricht> protokoll:
                            // As in Login, only a LoginStatusNachricht ends the wait.
                            empfangen = true;
                            result = protokoll.Nachricht.LoginErfolgreich;
                            if (result)
                            {
                                // On success the server's Mitarbeiter becomes the current user,
                                // enabling every login-guarded method.
                                DieserMitarbeiter = protokoll.Nachricht.DieserMitarbeiter;
                            }
                            ewh.Set();
                            break;
                    }
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;

            // False for a rejection and for a lost connection alike.
            return result;
        }

        /// <summary>
        /// Fire-and-forget: the answer for the offered task A_NR is sent without waiting for a
        /// reply or checking the login; it is also used internally to decline expired offers.
        /// </summary>
        public void AnswerKarussellAufgabenRequest(long A_NR, bool hatAngenommen)
        {
            // hatAngenommen true accepts the offer, false declines it.
            var clientProtokoll = new ClientProtokoll<KarusselAnfrageAntwortNachricht>(new KarusselAnfrageAntwortNachricht(A_NR, hatAngenommen));
            clientProtokoll.Send(ServerConnection.Connection);
        }

        /// <summary>
        /// Ruft die Informationen einer Aufgabe vom AufgabenServer ab.
        /// </summary>
        /// <param name="A_NR">Die Aufgabenummer.</param>
        /// <returns>Die vorhandene Aufgabe wenn sie existiert, ansonsten <see langword="null"/>.</returns>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Aufgabe GetAufgabe(long A_NR, bool istAktiveAufgabe = true)
        {
            // Login-guarded read; no request is sent without a current user.
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // istAktiveAufgabe travels to the server in the request together with the task number.
            var clientProtokoll = new ClientProtokoll<RequestAufgabeNachricht>(new RequestAufgabeNachricht(A_NR, istAktiveAufgabe));

            Aufgabe result = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // Value is cast to Aufgabe; a null Value simply yields null.
                            result = (Aufgabe)protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }


                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            // Unlike the do-while loops elsewhere, the condition is checked first: when already
            // disconnected the method returns right after sending, and each wait lasts Timeout
            // milliseconds, 3000 by default, instead of one second.
            while (!empfangen && IsConnected)
            {
                ewh.WaitOne(Timeout);
            }

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;
            // Null when no reply arrived or the server sent a null Value.
            return result;
        }

        /// <summary>
        /// Overload asking whether the current user may perform aktion on the task. The request
        /// carries DieserMitarbeiter.USER_ID, and the answer is packed into a BearbeitenStatus
        /// holding the permission flag, the task, the requested action and the id of the user
        /// currently working on it.
        /// </summary>
        public BearbeitenStatus GetAufgabe(long A_NR, BearbeitenAktion aktion)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // The login guard above is what makes DieserMitarbeiter non-null here.
            var clientProtokoll = new ClientProtokoll<BearbeitenAnfrageNachricht>(new BearbeitenAnfrageNachricht(A_NR, DieserMitarbeiter.USER_ID, aktion));

            BearbeitenStatus result = default(BearbeitenStatus);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<BearbeitenStatusNachricht> protokoll:
                            // Built from the server's answer; the server decides DarfBearbeiten.
                            result = new BearbeitenStatus(protokoll.Nachricht.DarfBearbeiten, protokoll.Nachricht.Aufgabe, protokoll.Nachricht.AnfrageAktion, protokoll.Nachricht.WirdBearbeitetVonUserId);
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Default BearbeitenStatus when the connection dropped before any reply.
            return result;
        }

        /// <summary>
        /// Ruft alle Aufgaben ab die für bestimmte Kunden sind.
        /// </summary>
        public List<Aufgabe> GetAufgaben(string kundennummer)
        {
            // No login check here, unlike the other task queries; the customer number is sent as a
            // message field, not as SQL.
            List<Aufgabe> result = new List<Aufgabe>();
            var clientProtokel = new ClientProtokoll<RequestKundenAufgaben>(new RequestKundenAufgaben(kundennummer));
            Exception fehler = null;
            using EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.ManualReset);
            bool empfangen = false;

            void ProcessNachricht (object sender, CustomEventArgs e)
            {
                // Only the reply to this request counts; clientProtokel is this method's request
                // object.
                if(e.AnfrageId == clientProtokel.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:

                            // A new List is built from the server's list, so the caller does not
                            // receive the list instance stored in the message.
                            result = new List<Aufgabe>((List<Aufgabe>)protokoll.Nachricht.Value);

                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }

            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokel.Send(ServerConnection.Connection);
            // Checked before waiting, so with no connection the empty list is returned immediately
            // after sending.
            while(!empfangen && IsConnected)
            {
                ewh.WaitOne(1000);
            }

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }

        /// <summary>
        /// Ruft die Aufgabenliste für eine Arbeitsgruppe oder Unterknoten einer Arbeitsgruppe ab.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetAufgaben(int GRUPPEN_ID, SubNodeType subNodeType, bool nurNeueAufgaben = false, bool alleAnzeigen = false)
        {
            // Login-guarded, although the query itself uses only GRUPPEN_ID.
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Anything but Erledigte counts as current: Erledigte reads AUFGABEN_ERLEDIGT, every
            // other sub-node reads AUFGABEN.
            var istAktuelleAufgabe = subNodeType != SubNodeType.Erledigte;

            var tableToUse = istAktuelleAufgabe ? "AUFGABEN" : "AUFGABEN_ERLEDIGT";


            string sql = "";

            if (istAktuelleAufgabe)
            {
                // Current tasks: all columns, filtered to tasks addressed to the group; GRUPPEN_ID
                // 4 gives AUFGABE_AN_G_ODER_U = 'G' AND AUFGABE_AN_ID = 4.
                sql =
                $@"SELECT A_NR, TITEL, BESCHREIBUNG, ANLAGE_USERID, ANLAGE_DATUM, AUFGABE_START, AUFGABE_FAELLIG, 
AUFGABE_DAUER, ZEIT_GEBRAUCHT, AUFGABE_AN_G_ODER_U, AUFGABE_AN_ID, ERLEDIGT_PROZENT, BEARBEITET_USERID, WIEDERHOLUNG,
INTERVAL_TEIL1, INTERVAL_TEIL2, INTERVAL_TEIL3, ERLEDIGT_AM, EMAIL_WENN_ERLEDIGT, WICHTIGKEIT, LASTCHANGE, 
DENYCOUNT, PROJEKT_ID, KARUSSEL_AUFGABE, PROJEKT_VORGAENGER_ID, PROJEKT_START_FIX, PROJEKT_START_DISTANCE, 
WIEDERHOLUNG_BIS, KOMMT_VON_TOBIT, NICHT_UEBERSPRINGEN 
FROM {tableToUse} WHERE (AUFGABE_AN_G_ODER_U = 'G' AND AUFGABE_AN_ID = {GRUPPEN_ID.ToString()})";
            }
            else
            {
                // Completed tasks: unless alleAnzeigen is set, rows are capped with FIRST from the
                // loaded Anzeigelimit, so a limit of 50 produces SELECT FIRST (50) followed by the
                // column list. This reads GlobaleVariabeln.Einstellungen, which the startup load
                // provides.
                sql = "SELECT";

                if (!alleAnzeigen)
                {
                    sql += " FIRST (" + GlobaleVariabeln.Einstellungen.Anzeigelimit + ")";
                }

                // The completed-task column list leaves out LASTCHANGE and DENYCOUNT among others,
                // so the returned table's columns differ by sub-node.
                sql += 
$@" A_NR, TITEL, BESCHREIBUNG, ANLAGE_USERID, ANLAGE_DATUM, AUFGABE_START, AUFGABE_FAELLIG, AUFGABE_DAUER, ZEIT_GEBRAUCHT, 
AUFGABE_AN_G_ODER_U, AUFGABE_AN_ID, ERLEDIGT_PROZENT, BEARBEITET_USERID, WIEDERHOLUNG, 
INTERVAL_TEIL1, INTERVAL_TEIL2, INTERVAL_TEIL3, ERLEDIGT_AM, EMAIL_WENN_ERLEDIGT, WICHTIGKEIT, 
PROJEKT_ID, KARUSSEL_AUFGABE, PROJEKT_VORGAENGER_ID, PROJEKT_START_FIX, PROJEKT_START_DISTANCE, 
WIEDERHOLUNG_BIS, NICHT_UEBERSPRINGEN FROM {tableToUse} WHERE (AUFGABE_AN_G_ODER_U = 'G' AND AUFGABE_AN_ID = {GRUPPEN_ID.ToString()})";
            }

            // Optional filter shared by both branches; it is appended with AND because the WHERE
            // clause already exists.
            if (nurNeueAufgaben)
            {
                // Keeps tasks created within the last 8 hours, measured in whole hours by
                // DATEDIFF.
                sql += " AND DATEDIFF(HOUR FROM ANLAGE_DATUM TO CURRENT_TIMESTAMP) <= 8";
            }

            // Only Zukünftige keeps tasks whose start lies in the future; every other sub-node
            // drops them.
            if (subNodeType != SubNodeType.Zukünftige)
            {
                sql += " AND AUFGABE_START <= CURRENT_TIMESTAMP";
            }


            // Current tasks sort by due date ascending, completed ones by completion date with the
            // newest first.
            if (istAktuelleAufgabe)
            {
                sql += " ORDER BY AUFGABE_FAELLIG";
            }
            else
            {
                sql += " ORDER BY ERLEDIGT_AM DESC";
            }


            // The finished SQL travels as text in a RequestDataNachricht tagged Aufgabenliste, and
            // the server returns the rows as a DataTable.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(new RequestDataNachricht(sql, RequestDataAktion.Aufgabenliste));

            var result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<RequestDataNachricht> protokoll:
                            // The server's table is returned as received.
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // An empty DataTable when the connection dropped before a reply.
            return result;
        }
        /// <summary>
        /// Ruft die Aufgabenliste für einen Benutzer oder einen Unterknoten eines Zweiges zur Benutzers ab.
        /// </summary>
        /// <param name="nodeType">Der Node type.</param>
        /// <param name="subNodeType">Der Sub Node type.</param>
        /// <param name="nurNeueAufgaben">UI Parameter.</param>
        /// <param name="alleAnzeigen">UI Parameter.</param>
        /// <returns>DataTable.</returns>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetAufgaben(NodeType nodeType, SubNodeType subNodeType, bool nurNeueAufgaben = false, bool alleAnzeigen = false)
        {
            // Login is needed because every node condition below uses DieserMitarbeiter.
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Same table choice as the group overload: Erledigte reads the completed table.
            var istAktuelleAufgabe = subNodeType != SubNodeType.Erledigte;

            var tableToUse = istAktuelleAufgabe ? "AUFGABEN" : "AUFGABEN_ERLEDIGT";

            string sql = "";

            // The WHERE clause is left open here and completed by the node-specific condition
            // below.
            if (istAktuelleAufgabe)
            {
                sql =
$@"SELECT A_NR, TITEL, BESCHREIBUNG, ANLAGE_USERID, ANLAGE_DATUM, AUFGABE_START, AUFGABE_FAELLIG, 
AUFGABE_DAUER, ZEIT_GEBRAUCHT, AUFGABE_AN_G_ODER_U, AUFGABE_AN_ID, ERLEDIGT_PROZENT, BEARBEITET_USERID, WIEDERHOLUNG,
INTERVAL_TEIL1, INTERVAL_TEIL2, INTERVAL_TEIL3, ERLEDIGT_AM, EMAIL_WENN_ERLEDIGT, WICHTIGKEIT, LASTCHANGE, 
DENYCOUNT, PROJEKT_ID, KARUSSEL_AUFGABE, PROJEKT_VORGAENGER_ID, PROJEKT_START_FIX, PROJEKT_START_DISTANCE, 
WIEDERHOLUNG_BIS, KOMMT_VON_TOBIT, NICHT_UEBERSPRINGEN 
FROM {tableToUse} WHERE ";
            }
            else
            {
                sql = "SELECT";

                // Completed-task rows are capped by Anzeigelimit unless alleAnzeigen is true, as
                // in the group overload.
                if (!alleAnzeigen)
                {
                    sql += " FIRST (" + GlobaleVariabeln.Einstellungen.Anzeigelimit + ")";
                }

                sql +=
$@" A_NR, TITEL, BESCHREIBUNG, ANLAGE_USERID, ANLAGE_DATUM, AUFGABE_START, AUFGABE_FAELLIG, AUFGABE_DAUER, ZEIT_GEBRAUCHT, 
AUFGABE_AN_G_ODER_U, AUFGABE_AN_ID, ERLEDIGT_PROZENT, BEARBEITET_USERID, WIEDERHOLUNG, 
INTERVAL_TEIL1, INTERVAL_TEIL2, INTERVAL_TEIL3, ERLEDIGT_AM, EMAIL_WENN_ERLEDIGT, WICHTIGKEIT, 
PROJEKT_ID, KARUSSEL_AUFGABE, PROJEKT_VORGAENGER_ID, PROJEKT_START_FIX, PROJEKT_START_DISTANCE, 
WIEDERHOLUNG_BIS, NICHT_UEBERSPRINGEN FROM {tableToUse} WHERE ";
            }


            // Builds the condition from the logged-in user's id and group memberships.
            switch (nodeType)
            {
                case NodeType.FürMichVonMir:

                    // With memberships, for USER_ID 7 and GruppenString 3,5, the condition matches
                    // tasks addressed to 7, edited by 7, created by 7, or addressed to group 3 or
                    // 5.
                    if (DieserMitarbeiter.GruppenString.Length > 0)
                    {
                        sql +=
$"(AUFGABE_AN_ID = {DieserMitarbeiter.USER_ID.ToString()} OR BEARBEITET_USERID = {DieserMitarbeiter.USER_ID.ToString()} OR ANLAGE_USERID = {DieserMitarbeiter.USER_ID.ToString()} OR (AUFGABE_AN_G_ODER_U = 'G' AND AUFGABE_AN_ID IN ({DieserMitarbeiter.GruppenString}))) ";
                    }
                    else
                    {
                        // Without memberships the last alternative drops the IN list and matches
                        // every group task.
                        sql +=
$"(AUFGABE_AN_ID = {DieserMitarbeiter.USER_ID.ToString()} OR BEARBEITET_USERID={DieserMitarbeiter.USER_ID.ToString()} OR ANLAGE_USERID = {DieserMitarbeiter.USER_ID.ToString()} OR (AUFGABE_AN_G_ODER_U = 'G'))";
                    }
                    break;

                // Own tasks: addressed to the user personally with type 'U', or currently edited
                // by them whatever their addressee.
                case NodeType.MeineAufgaben:

                    sql +=
$"((AUFGABE_AN_ID = {DieserMitarbeiter.USER_ID.ToString()} AND AUFGABE_AN_G_ODER_U = 'U') OR BEARBEITET_USERID = {DieserMitarbeiter.USER_ID.ToString()})";

                    break;

                // Tasks the user created, whoever they are assigned to.
                case NodeType.VonMirBeauftragt:

                    sql +=
$"ANLAGE_USERID = {DieserMitarbeiter.USER_ID.ToString()}";

                    break;

                // Every task addressed either to a group or to a user.
                case NodeType.AbsolutAlle:

                    sql += "(AUFGABE_AN_G_ODER_U = 'G' OR AUFGABE_AN_G_ODER_U = 'U')";

                    break;
            }

            // New-task and start-date filters follow the node condition, exactly as in the group
            // overload.
            if (nurNeueAufgaben)
            {
                sql += " AND DATEDIFF(HOUR FROM ANLAGE_DATUM TO CURRENT_TIMESTAMP) <= 8";
            }

            if (subNodeType != SubNodeType.Zukünftige)
            {
                sql += " AND AUFGABE_START <= CURRENT_TIMESTAMP";
            }

            // Sort order depends only on current versus completed, not on the node type.
            if (istAktuelleAufgabe)
            {
                sql += " ORDER BY AUFGABE_FAELLIG";
            }
            else
            {
                sql += " ORDER BY ERLEDIGT_AM DESC";
            }




            // Sent with the Aufgabenliste action like the group query.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(new RequestDataNachricht(sql, RequestDataAktion.Aufgabenliste));

            var result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<RequestDataNachricht> protokoll:
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            // Checked before waiting and waits Timeout milliseconds per pass, like GetAufgabe.
            while (!empfangen && IsConnected)
            {
                ewh.WaitOne(Timeout);
            }

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Empty table when no reply arrived.
            return result;
        }

        /// <summary>
        /// Ruft die Kommentarliste für einen Arbeitsgruppen Unterknoten ab.
        /// </summary>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetKommentare(int GRUPPEN_ID, SubNodeType subNodeType, bool alleAnzeigen = false)
        {
            // Comments are read only for current tasks, so Erledigte returns an empty table
            // without contacting the server.
            if (subNodeType == SubNodeType.Erledigte)
                return new DataTable();

            // Joins KOMMENTARE with AUFGABEN so the group filter and start date of the owning task
            // apply; only comment columns are selected.
            var sql =
$@"SELECT K.* FROM KOMMENTARE K
INNER JOIN AUFGABEN A ON (A.A_NR = K.A_NR)
WHERE (AUFGABE_AN_G_ODER_U = 'G' AND AUFGABE_AN_ID = {GRUPPEN_ID.ToString()})";

            // Only Zukünftige also keeps comments of tasks that have not started yet.
            if (subNodeType != SubNodeType.Zukünftige)
            {
                sql += " AND AUFGABE_START <= CURRENT_TIMESTAMP";
            }
            // Ordered by the owning task's due date.
            sql += " ORDER BY AUFGABE_FAELLIG";


            // Tagged Kommentare so the server can tell this data request from task lists.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(new RequestDataNachricht(sql, RequestDataAktion.Kommentare));

            var result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<RequestDataNachricht> protokoll:
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Empty table when the connection dropped before a reply.
            return result;
        }
        /// <summary>
        /// Ruft die Kommentarliste für Mitarbeiter und deren Unterknoten ab.
        /// </summary>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetKommentare(NodeType nodeType, SubNodeType subNodeType)
        {
            // Group nodes and completed tasks yield an empty table without any request.
            if (subNodeType == SubNodeType.Erledigte || nodeType == NodeType.Arbeitsgruppe)
                return new DataTable();

            // No login guard here, although the node conditions below read DieserMitarbeiter.
            var sql =
$@"SELECT K.* FROM KOMMENTARE K
INNER JOIN AUFGABEN A ON (A.A_NR = K.A_NR)
WHERE";

            // Same per-node conditions as the task list, written with a leading space because the
            // base SQL ends in WHERE without one.
            switch (nodeType)
            {
                case NodeType.FürMichVonMir:

                    // Group memberships widen the match to tasks of those groups; without them any
                    // group task matches.
                    if (DieserMitarbeiter.GruppenString.Length > 0)
                    {
                        sql +=
$" (AUFGABE_AN_ID = {DieserMitarbeiter.USER_ID.ToString()} OR BEARBEITET_USERID = {DieserMitarbeiter.USER_ID.ToString()} OR ANLAGE_USERID = {DieserMitarbeiter.USER_ID.ToString()} OR (AUFGABE_AN_G_ODER_U = 'G' AND AUFGABE_AN_ID IN ({DieserMitarbeiter.GruppenString}))) ";
                    }
                    else
                    {
                        sql +=
$" (AUFGABE_AN_ID = {DieserMitarbeiter.USER_ID.ToString()} OR BEARBEITET_USERID={DieserMitarbeiter.USER_ID.ToString()} OR ANLAGE_USERID = {DieserMitarbeiter.USER_ID.ToString()} OR (AUFGABE_AN_G_ODER_U = 'G'))";
                    }
                    break;

                case NodeType.MeineAufgaben:

                    sql +=
$" ((AUFGABE_AN_ID = {DieserMitarbeiter.USER_ID.ToString()} AND AUFGABE_AN_G_ODER_U = 'U') OR BEARBEITET_USERID = {DieserMitarbeiter.USER_ID.ToString()})";

                    break;

                case NodeType.VonMirBeauftragt:

                    sql +=
$" ANLAGE_USERID = {DieserMitarbeiter.USER_ID.ToString()}";

                    break;

                case NodeType.AbsolutAlle:

                    sql += " (AUFGABE_AN_G_ODER_U = 'G' OR AUFGABE_AN_G_ODER_U = 'U')";

                    break;
            }

            // Future tasks' comments only appear under Zukünftige.
            if (subNodeType != SubNodeType.Zukünftige)
            {
                sql += " AND AUFGABE_START <= CURRENT_TIMESTAMP";
            }


            sql += " ORDER BY AUFGABE_FAELLIG";


            // The data request carries the built SQL and the Kommentare action.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(new RequestDataNachricht(sql, RequestDataAktion.Kommentare));

            var result = new DataTable();
            var empfangen = false;
            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<RequestDataNachricht> protokoll:
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Empty table when no reply arrived.
            return result;
        }

        /// <summary>
        /// Ändert eine existierende Aufgabe.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung UpdateAufgabe(Aufgabe dieseAufgabe)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // The action is derived from progress: ERLEDIGT_PROZENT below 100 sends Bearbeiten,
            // 100 or more sends Erledigen, so 99 edits the task while 100 completes it.
            var clientProtokoll = new ClientProtokoll<AufgabenNachricht>(new AufgabenNachricht(dieseAufgabe, dieseAufgabe.ERLEDIGT_PROZENT < 100 ? AufgabeAktion.Bearbeiten : AufgabeAktion.Erledigen));

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Server-reported problems come back in the returned status; only an
                            // OperationFailedNachricht throws.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }


                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Default status when the connection dropped before the server answered.
            return returnValue;
        }
        /// <summary>
        /// Ändert den Bearbeiter einer Arbeitsgruppen Aufgabe auf den ausführenden Benutzer.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung AufgabeÜbernehmen(Aufgabe dieseAufgabe)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Mutates the caller's Aufgabe before sending, so BEARBEITET_USERID shows the current
            // user even if the server rejects the takeover.
            dieseAufgabe.BEARBEITET_USERID = DieserMitarbeiter.USER_ID;
            // Sent with the Zuweisen action and the modified task.
            var clientProtokoll = new ClientProtokoll<AufgabenNachricht>(new AufgabenNachricht(dieseAufgabe, AufgabeAktion.Zuweisen));

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);


            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // The caller learns the outcome from the returned status.
            return returnValue;
        }
        /// <summary>
        /// Legt eine neue Aufgabe an.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung CreateAufgabe(Aufgabe neueAufgabe)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Sent with the Anlegen action; the status reply reports whether the server stored the
            // task.
            var clientProtokoll = new ClientProtokoll<AufgabenNachricht>(new AufgabenNachricht(neueAufgabe, AufgabeAktion.Anlegen));

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);


            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Status fields copied from the server's reply.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Default status when no reply arrived.
            return returnValue;
        }

        /// <summary>
        /// Löscht eine Aufgabe dauerhaft.
        /// </summary>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public StatusMeldung DeleteAufgabe(Aufgabe dieseAufgabe)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Löschen action; the status reply reports the outcome.
            var clientProtokoll = new ClientProtokoll<AufgabenNachricht>(new AufgabenNachricht(dieseAufgabe, AufgabeAktion.Löschen));

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Reply status copied field by field.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Default status when the connection dropped first.
            return returnValue;
        }
        /// <summary>
        /// Setzt eine erledigte Aufgabe wieder auf unerledigt.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung AufgabeAufUnerledigt(Aufgabe dieseAufgabe)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Unerledigt action; the status reply reports whether the task was reopened.
            var clientProtokoll = new ClientProtokoll<AufgabenNachricht>(new AufgabenNachricht(dieseAufgabe, AufgabeAktion.Unerledigt));

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Copies the server's status for the reopen request.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Default status when no reply arrived.
            return returnValue;
        }
        /// <summary>
        /// Gibt eine Liste der von einem Mitarbeiter bearbeiteten oder angelegten Aufgaben nach A_NR zurück.
        /// </summary>
        public DataTable GetMitarbeiterAufgaben(int userId)
        {
            // Returns only the A_NR column of tasks the user edits or created; neither login nor
            // connection is checked before sending.
            var sql = $"SELECT A_NR FROM AUFGABEN WHERE BEARBEITET_USERID = {userId.ToString()} OR ANLAGE_USERID = {userId.ToString()}";

            // Custom action, so the server runs the statement without list-specific handling.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(new RequestDataNachricht(sql, RequestDataAktion.Custom));

            var result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<RequestDataNachricht> protokoll:
                            // The server's table is returned as received.
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Empty table when no reply arrived.
            return result;
        }

        /// <summary>
        /// Legt einen neuen Aufgabenkommentar an.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung InsertKommentar(Kommentar neuerKommentar)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Sent with the Anlegen comment action.
            var clientProtokoll = new ClientProtokoll<KommentarNachricht>(new KommentarNachricht(neuerKommentar, KommentarAktion.Anlegen));

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Server status copied into the return value.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Default status when the connection dropped first.
            return returnValue;
        }

        /// <summary>
        /// Gibt eine Aufgabenbearbeitung für einen anderen Mitarbeiter frei.
        /// </summary>
        /// <param name="A_NR"></param>
        public void AufgabeFreigeben(long A_NR)
        {
            // Fire-and-forget release carrying the current user's id; there is no login guard, so
            // DieserMitarbeiter has to be set before calling.
            var clientProtokoll = new ClientProtokoll<BearbeitenFreigebenNachricht>(new BearbeitenFreigebenNachricht(A_NR, DieserMitarbeiter.USER_ID));
            clientProtokoll.Send(ServerConnection.Connection);
        }
        /// <summary>
        /// Gibt eine Liste der oder die vergessenen Aufgaben des übergebenen Typus zurück.
        /// </summary>
        public DataTable GetVergesseneAufgaben(ObjectNachricht.ObjektType type)
        {
            // Only the three forgotten-task object types are accepted; any other ObjektType throws
            // ArgumentException before anything is sent.
            if (type != ObjectNachricht.ObjektType.AndereMitarbeiterVergessen &&
                type != ObjectNachricht.ObjektType.GruppenAufgabenVergessen &&
                type != ObjectNachricht.ObjektType.MeineAufgabenVergessen)
                throw new ArgumentException($"An invalid type was passed. Only" + Environment.NewLine +
                    $"{ObjectNachricht.ObjektType.MeineAufgabenVergessen}" + Environment.NewLine +
                    $"{ObjectNachricht.ObjektType.AndereMitarbeiterVergessen}" + Environment.NewLine +
                    $"{ObjectNachricht.ObjektType.GruppenAufgabenVergessen}" + Environment.NewLine +
                    $"Are allowed.");

            // The validated type itself becomes the object request.
            var clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(type));

            var result = new DataTable();
            bool empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // Value is cast to DataTable.
                            result = (DataTable)protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Empty table when no reply arrived.
            return result;
        }

        /// <summary>
        /// Legt einen neuen Kunden an. 
        /// </summary>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung InsertKunde(IKunde kunde)
        {
            // Customer writes carry no login check, unlike task writes; the KundenAktion tells the
            // server whether to add, update or delete.
            var nachricht = new KundenNachricht(kunde, KundenAktion.Hinzufügen);
            var clientProtokoll = new ClientProtokoll<KundenNachricht>(nachricht);

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Server status copied into the return value.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Default status when no reply arrived.
            return returnValue;
        }
        /// <summary>
        /// Aktualisiert einen bestehenden Kunden.
        /// </summary>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung UpdateKunde(IKunde kunde)
        {
            // Updaten action for an existing customer.
            var nachricht = new KundenNachricht(kunde, KundenAktion.Updaten);
            var clientProtokoll = new ClientProtokoll<KundenNachricht>(nachricht);

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Reply status copied field by field.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return returnValue;
        }

        /// <summary>
        /// Löscht einen Kunden.
        /// </summary>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public StatusMeldung DeleteKunde(IKunde kunde)
        {
            // Löschen action for the given customer.
            var nachricht = new KundenNachricht(kunde, KundenAktion.Löschen);
            var clientProtokoll = new ClientProtokoll<KundenNachricht>(nachricht);

            StatusMeldung returnValue = default(StatusMeldung);

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<StatusNachricht> protokoll:
                            // Reply status copied field by field.
                            returnValue.Status = protokoll.Nachricht.Status;
                            returnValue.Exception = protokoll.Nachricht.Exception;
                            returnValue.StatusCode = protokoll.Nachricht.StatusCode;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return returnValue;
        }

        /// <summary>
        /// Reads the whole KUNDEN table and maps each row to a Kunde with eight text fields; no
        /// login check.
        /// </summary>
        public List<IKunde> GetKunden()
        {
            // Custom data request with a fixed statement.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(new RequestDataNachricht("SELECT * FROM KUNDEN", RequestDataAktion.Custom));

            DataTable data = new DataTable();
            bool empfangen = false;

            Exception fehler = null;
            using EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                // Early-return form of the same AnfrageId filter used elsewhere.
                if (e.AnfrageId != clientProtokoll.AnfrageId) return;

                empfangen = true;

                switch (e.Nachricht)
                {
                    case ServerProtokoll<RequestDataNachricht> protokoll:
                        data = protokoll.Nachricht.Result;
                        break;

                    case ServerProtokoll<OperationFailedNachricht> protokoll:
                        fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                        break;
                }

                ewh.Set();
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            } while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // An empty result, or no reply at all, yields an empty list rather than null.
            if (data.Rows.Count == 0)
            {
                return new List<IKunde>();
            }

            List<IKunde> kunden = new List<IKunde>();

            // Each pass rebuilds the complete list from all rows, so the returned list holds one
            // Kunde per row.
            for (int i = 0; i < data.Rows.Count; i++)
            {
                // Every column is converted with ToString, which turns database nulls into empty
                // strings.
                kunden = data.Rows.Cast<DataRow>().Select(dr =>
                new Kunde
                {
                    Kundennummer = dr["KUNDENNUMMER"].ToString(),
                    Kundenname = dr["KUNDENNAME"].ToString(),
                    Ansprechpartner = dr["ANSPRECHPARTNER"].ToString(),
                    Ort = dr["ORT"].ToString(),
                    Land = dr["LAND"].ToString(),
                    Postleitzahl = dr["POSTLEITZAHL"].ToString(),
                    Strasse = dr["STRASSE"].ToString(),
                    Telefonnummer = dr["TELEFONNUMMER"].ToString(),
                }).ToList<IKunde>();
            }

            return kunden;
        }

        public List<IKunde> GetKunden(string kundeContains)
        {
            // Uppercased for the case-insensitive UPPER comparison, and each single quote doubled
            // so it stays inside the SQL string literal, turning ab'c into AB''C.
            var filter = kundeContains.ToUpper().Replace("'", "''");

            // Matches the filter anywhere in number or name, sorted by KUNDENNUMMER descending.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(
                new RequestDataNachricht(
                   $"SELECT * FROM KUNDEN WHERE UPPER(KUNDENNUMMER) LIKE '%{filter}%' OR UPPER(KUNDENNAME) LIKE '%{filter}%' ORDER BY KUNDENNUMMER DESC",
                    RequestDataAktion.Custom)
                );

            DataTable data = new DataTable();
            bool empfangen = false;

            Exception fehler = null;
            using EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                // Replies to other requests are skipped.
                if (e.AnfrageId != clientProtokoll.AnfrageId) return;

                empfangen = true;

                switch (e.Nachricht)
                {
                    case ServerProtokoll<RequestDataNachricht> protokoll:
                        data = protokoll.Nachricht.Result;
                        break;

                    case ServerProtokoll<OperationFailedNachricht> protokoll:
                        fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                        break;
                }

                ewh.Set();
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            } while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // No match and no reply both give an empty list.
            if (data.Rows.Count == 0)
            {
                return new List<IKunde>();
            }

            List<IKunde> kunden = new List<IKunde>();

            for (int i = 0; i < data.Rows.Count; i++)
            {
                // Same row-to-Kunde mapping as the unfiltered overload.
                kunden = data.Rows.Cast<DataRow>().Select(dr =>
                new Kunde
                {
                    Kundennummer = dr["KUNDENNUMMER"].ToString(),
                    Kundenname = dr["KUNDENNAME"].ToString(),
                    Ansprechpartner = dr["ANSPRECHPARTNER"].ToString(),
                    Ort = dr["ORT"].ToString(),
                    Land = dr["LAND"].ToString(),
                    Postleitzahl = dr["POSTLEITZAHL"].ToString(),
                    Strasse = dr["STRASSE"].ToString(),
                    Telefonnummer = dr["TELEFONNUMMER"].ToString(),
                }).ToList<IKunde>();
            }

            return kunden;
        }

        /// <summary>
        /// Ruft einen bestimmten Kunden ab.
        /// </summary>
        public IKunde GetKunde(string kundennummer)
        {
            // Only Kundennummer is filled on the query object; the Abfragen action asks for the
            // stored customer.
            var nachricht = new KundenNachricht(new Kunde { Kundennummer = kundennummer }, KundenAktion.Abfragen);
            var clientProtokoll = new ClientProtokoll<KundenNachricht>(nachricht);

            object returnValue = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // The raw Value is kept and cast after the wait.
                            returnValue = protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Null when no reply arrived or Value was null; a Value of another type fails this
            // cast.
            return (IKunde)returnValue;
        }

        /// <summary>
        /// Ruft eine Liste der importierbaren Kunden ab.
        /// </summary>
        /// <param name="filter">Ein Filter für den Kundename oder die Kundennummer.</param>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public List<IKunde> GetImportKunden(String filter)
        {
            // filter is passed through to the server unchanged.
            var nachricht = new RequestKundenImportNachricht(filter);
            var clientProtokoll = new ClientProtokoll<RequestKundenImportNachricht>(nachricht);

            List<IKunde> returnValue = new List<IKunde>();

            var empfangen = false;

            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            // Keeps the failure message itself and builds the exception after unsubscribing, with
            // the same effect as the fehler variable elsewhere.
            ServerProtokoll<OperationFailedNachricht> fehlerNachricht = null;
            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // Value must be a List of IKunde; the reply's list is returned
                            // directly, not copied.
                            returnValue = (List<IKunde>)protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehlerNachricht = protokoll;
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;

            // Thrown only after the handler is detached.
            if (fehlerNachricht != null) throw new InvalidRequestException(fehlerNachricht.Nachricht.Exception);

            // Empty list when no reply arrived.
            return returnValue;
        }

        /// <summary>
        /// Ruft die aktive Zeiterfassung ab.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Zeiterfassung GetAktiveZeiterfassung()
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Requests the Zeiterfassung object type, meaning the running entry.
            var clientProtokoll = new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.Zeiterfassung));

            Zeiterfassung result = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:

                            // Pattern match instead of cast: a Value that is null or not a
                            // Zeiterfassung leaves result at null, which is then returned.
                            if (protokoll.Nachricht.Value is Zeiterfassung erfassung)
                            {
                                result = erfassung;
                            }

                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                          
                            // Recorded and thrown after the wait.
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }
        /// <summary>
        /// Beginnt die Zeiterfassung zur übergebenen Aufgabe.
        /// </summary>
        /// <param name="A_NR">Die Aufgabenummer.</param>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Zeiterfassung ZeiterfassungStarten(long A_NR)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // The start time comes from the client's local clock via DateTime.Now, and the entry
            // is booked for the logged-in user.
            var nachricht = new ZeiterfassungsNachricht(
                new Zeiterfassung(A_NR)
                {
                    ANFANGSZEIT = DateTime.Now,
                    PERS_N_NR = DieserMitarbeiter.USER_ID,
                },
                ZeiterfassungsAktion.ZeitStarten);

            // Sent with the ZeitStarten action.
            var clientProtokoll = new ClientProtokoll<ZeiterfassungsNachricht>(nachricht);

            Zeiterfassung result = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ZeiterfassungsNachricht> protokoll:

                            // Returns the entry as the server sent it back, not the object built
                            // here.
                            result = protokoll.Nachricht.Zeiterfassung;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Null when no reply arrived.
            return result;
        }
        /// <summary>
        /// Beendet die Zeiterfassung zur übergeben Zeiterfassung.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Zeiterfassung ZeiterfassungBeenden(Zeiterfassung zeiterfassung, bool doNotOverrideEndzeit = false)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // By default ENDZEIT is overwritten on the caller's object with the local current
            // time; doNotOverrideEndzeit true keeps an end time the caller already set.
            if (!doNotOverrideEndzeit)
            {
                zeiterfassung.ENDZEIT = DateTime.Now;
            }

            // The same object, possibly just modified, is sent with ZeitBeenden.
            var nachricht = new ZeiterfassungsNachricht(zeiterfassung, ZeiterfassungsAktion.ZeitBeenden);

            var clientProtokoll = new ClientProtokoll<ZeiterfassungsNachricht>(nachricht);

            Zeiterfassung result = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ZeiterfassungsNachricht> protokoll:

                            // The server's version of the finished entry is returned.
                            result = protokoll.Nachricht.Zeiterfassung;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }


                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }
        /// <summary>
        /// Aktualisiert den Text der übergebenen Zeiterfassung.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Zeiterfassung ZeiterfassungNotizUpdaten(Zeiterfassung zeiterfassung)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Sends the complete entry with the NotizUpdaten action.
            var nachricht = new ZeiterfassungsNachricht(zeiterfassung, ZeiterfassungsAktion.NotizUpdaten);

            var clientProtokoll = new ClientProtokoll<ZeiterfassungsNachricht>(nachricht);

            Zeiterfassung result = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ZeiterfassungsNachricht> protokoll:

                            // The entry as stored by the server comes back.
                            result = protokoll.Nachricht.Zeiterfassung;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }


                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }
        /// <summary>
        /// Erstellt einen neue Zeiterfassung zur übergebenen Aufgabennummer mit den übergebenen Zeitraum.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Zeiterfassung ZeitNachtragen(long A_NR, Zeitraum zeitraum, string notiz)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Builds a finished entry from the given span and note for the logged-in user, so
            // start and end both come from zeitraum rather than the clock.
            var nachricht = new ZeiterfassungsNachricht(new Zeiterfassung(A_NR)
            {
                ANFANGSZEIT = zeitraum.Von,
                ENDZEIT = zeitraum.Bis,
                NOTIZ = notiz,
                PERS_N_NR = DieserMitarbeiter.USER_ID,
            },
                ZeiterfassungsAktion.ZeitNachtragen);

            var clientProtokoll = new ClientProtokoll<ZeiterfassungsNachricht>(nachricht);

            Zeiterfassung result = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ZeiterfassungsNachricht> protokoll:

                            // Returns the server's copy of the added entry.
                            result = protokoll.Nachricht.Zeiterfassung;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }


                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }
        /// <summary>
        /// Korrigiert die Start und Endzeit einer Zeiterfassung.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Zeiterfassung ZeitKorrigieren(Zeiterfassung zeiterfassung)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Requires an admin account; this check and the existence check below throw plain
            // Exception, not LoginRequiredException, and run before any message is sent.
            if (!DieserMitarbeiter.IsAdmin)
                throw new Exception($"Die Aktion erfordert Administrationsrechte.");

            // The message names the entry's Z_IDX when the entry is flagged as not existing on the
            // server.
            if (!zeiterfassung.ZEITERFASSUNG_EXISTIERT)
                throw new Exception($"Die Aktion kann nicht durchgeführt werden, da die Zeiterfassung zur Zeit-ID {zeiterfassung.Z_IDX} nicht am Server existiert.");

            // Sent with the ZeitKorrigieren action and the corrected times already in the object.
            var nachricht = new ZeiterfassungsNachricht(zeiterfassung, ZeiterfassungsAktion.ZeitKorrigieren);

            var clientProtokoll = new ClientProtokoll<ZeiterfassungsNachricht>(nachricht);

            Zeiterfassung result = null;

            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ZeiterfassungsNachricht> protokoll:

                            // The corrected entry as the server returns it.
                            result = protokoll.Nachricht.Zeiterfassung;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }
        /// <summary>
        /// Ruft eine Liste von Zeiterfassungen über einem bestimmten Zeitraum ab.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetZeiten(Zeitraum zeitraum, string kundennummer, bool nurAbzurechnende = true)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Customer, span and the billable-only flag travel as fields of GetZeitenNachricht.
            var nachricht = new GetZeitenNachricht(kundennummer, zeitraum, nurAbzurechnende);
            var clientProtokoll = new ClientProtokoll<GetZeitenNachricht>(nachricht);
            DataTable result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<GetZeitenNachricht> protokoll:

                            // The server's table is returned as received.
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
         
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            // Empty table when no reply arrived.
            return result;
        }

        /// <summary>
        /// Ruft alle Zeiterfassungseinträge zur übergeben Aufgabennummer ab.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetZeiten(long A_NR)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // The A_NR overload asks for all entries of one task; GetAufgabenZeit sums this table.
            var nachricht = new GetZeitenNachricht(A_NR);
            var clientProtokoll = new ClientProtokoll<GetZeitenNachricht>(nachricht);
            DataTable result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<GetZeitenNachricht> protokoll:

                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    
                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            // Checked first with Timeout per pass; with no connection an empty table returns at
            // once.
            while (!empfangen && IsConnected)
            {
                ewh.WaitOne(Timeout);
            }

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }
        /// <summary>
        /// Ruft eine Liste von Zeiterfassungen ab die in den übergebenen Zeitraum fallen.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetZeiten(Zeitraum zeitraum, int USER_ID, bool nurAbzurechnende = true)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Same message type, constructed with a user id instead of a customer number.
            var nachricht = new GetZeitenNachricht(zeitraum, USER_ID, nurAbzurechnende);
            var clientProtokoll = new ClientProtokoll<GetZeitenNachricht>(nachricht);
            DataTable result = new DataTable();
            bool empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<GetZeitenNachricht> protokoll:

                            // Table returned as received.
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }

        /// <summary>
        /// Raft eine Liste von Kunden mit Zeiterfassungen im übergebenen Zeitraum ab.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public DataTable GetKunden(Zeitraum zeitraum, bool nurAbzurechnende)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Returns a DataTable of customers, unlike the other GetKunden overloads which return
            // IKunde lists.
            var nachricht = new GetKundenNachricht(zeitraum, nurAbzurechnende);
            var clientProtokoll = new ClientProtokoll<GetKundenNachricht>(nachricht);
            DataTable result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<GetKundenNachricht> protokoll:

                            // Table returned as received.
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }


                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }

        /// <summary>
        /// Both arguments travel in a SearchAufgabenIdNachricht and the matching rows come back as
        /// a DataTable.
        /// </summary>
        public DataTable GetAufgabenIdByTitel(string aufgabenTitle, bool nurAufgabenMitZeiterfassung)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            var nachricht = new SearchAufgabenIdNachricht(aufgabenTitle, nurAufgabenMitZeiterfassung);
            var clientProtokoll = new ClientProtokoll<SearchAufgabenIdNachricht>(nachricht);
            DataTable result = new DataTable();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<SearchAufgabenIdNachricht> protokoll:

                            // Result table taken from the reply.
                            result = protokoll.Nachricht.Result;

                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }

        /// <summary>
        /// Ruft die gesamt Zeit für die übergebene A_NR ab.
        /// </summary>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public int GetAufgabenZeit(long A_NR)
        {
            // Totals minutes across all time entries of the task; login and server errors surface
            // from GetZeiten.
            var aufgabendatenTable = GetZeiten(A_NR);

            double gesamtZeit = 0;

            foreach (DataRow dr in aufgabendatenTable.Rows)
            {
                DateTime anfang;
                // A cell that does not parse leaves DateTime.MinValue for that side, which then
                // enters the subtraction as is.
                DateTime.TryParse(dr["ANFANGSZEIT"].ToString(), out anfang);
                DateTime ende;
                DateTime.TryParse(dr["ENDZEIT"].ToString(), out ende);

                // Per-row span in fractional minutes, so 09:00 to 10:30 gives 90.
                double vergangen = (ende - anfang).TotalMinutes;

                gesamtZeit += vergangen;
            }

            // Entries of 90 and 45.5 minutes sum to 135.5, returned as 135 because the cast
            // truncates.
            return (int)gesamtZeit;
        }

        /// <summary>
        /// Ruft eine Zeiterfassung ab.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        /// <exception cref="InvalidRequestException">Die Anfrage an den AufgabenServer ist fehlgeschlagen.</exception>
        public Zeiterfassung GetZeiterfassung(long Z_IDX)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            var nachricht = new GetZeiterfassungNachricht(Z_IDX);
            var clientProtokoll = new ClientProtokoll<GetZeiterfassungNachricht>(nachricht);
            // Defaults to an empty Zeiterfassung, so without a reply the caller gets a blank
            // object, not null.
            var result = new Zeiterfassung();
            var empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<ObjectNachricht> protokoll:
                            // Value cast to Zeiterfassung.
                            result = (Zeiterfassung)protokoll.Nachricht.Value;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            // Checked first and waiting Timeout per pass, like the other A_NR lookups.
            while (!empfangen && IsConnected)
            {
                ewh.WaitOne(Timeout);
            }
            
            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }

        /// <summary>
        /// Löscht eine Arbeitsgruppe.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void DeleteArbeitsgruppe(Arbeitsgruppe dieseGruppe)
        {
            // Fire-and-forget: no reply is awaited, so a server-side rejection is not reported
            // back. Login is enforced only once the server reports itself configured; before that
            // these administrative writes also run without a user.
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Löschen action for the given group.
            var nachricht = new GruppenNachricht(dieseGruppe, GruppenAktion.Löschen);
            var clientProtokoll = new ClientProtokoll<GruppenNachricht>(nachricht);
            clientProtokoll.Send(ServerConnection.Connection);
        }
        /// <summary>
        /// Legt eine Arbeitsgruppe an.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void CreateArbeitsgruppe(Arbeitsgruppe dieseGruppe)
        {
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Angelegen action; the group is sent as given.
            var nachricht = new GruppenNachricht(dieseGruppe, GruppenAktion.Angelegen);
            var clientProtokoll = new ClientProtokoll<GruppenNachricht>(nachricht);
            clientProtokoll.Send(ServerConnection.Connection);
        }
        /// <summary>
        /// Ändert den Namen und die Beschreibung einer Arbeitsgruppe.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void UpdateArbeitsgruppe(Arbeitsgruppe dieseGruppe)
        {
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Bearbeiten action for the group's name and description.
            var nachricht = new GruppenNachricht(dieseGruppe, GruppenAktion.Bearbeiten);
            var clientProtokoll = new ClientProtokoll<GruppenNachricht>(nachricht);
            clientProtokoll.Send(ServerConnection.Connection);
        }

        /// <summary>
        /// Legt einen neuen Mitarbeiter an.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void CreateMitarbeiter(Mitarbeiter dieserMitarbeiter)
        {
            // Same configured-only login guard as the group methods.
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Angelegen action; nothing is returned.
            var nachricht = new MitarbeiterNachricht(dieserMitarbeiter, MitarbeiterNachricht.MitarbeiterAktion.Angelegen);
            var clientProtokoll = new ClientProtokoll<MitarbeiterNachricht>(nachricht);
            clientProtokoll.Send(ServerConnection.Connection);
        }
        /// <summary>
        /// Löscht einen Mitarbeiter dauerhaft.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void DeleteMitarbeiter(Mitarbeiter dieserMitarbeiter)
        {
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Löschen action, sent without waiting.
            var nachricht = new MitarbeiterNachricht(dieserMitarbeiter, MitarbeiterNachricht.MitarbeiterAktion.Löschen);
            var clientProtokoll = new ClientProtokoll<MitarbeiterNachricht>(nachricht);
            clientProtokoll.Send(ServerConnection.Connection);
        }
        /// <summary>
        /// Ändert die Eigenschaften eines Mitarbeiters (außer Gruppenzuordnung).
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void UpdateMitarbeiter(Mitarbeiter dieserMitarbeiter)
        {
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Bearbeiten action for the staff member's properties.
            var nachricht = new MitarbeiterNachricht(dieserMitarbeiter, MitarbeiterNachricht.MitarbeiterAktion.Bearbeiten);
            var clientProtokoll = new ClientProtokoll<MitarbeiterNachricht>(nachricht);
            clientProtokoll.Send(ServerConnection.Connection);
        }
        /// <summary>
        /// Ändert die Gruppenzuweisungen eines Mitarbeiters.
        /// </summary>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void MitarbeiterGruppenZuweisen(Mitarbeiter dieserMitarbeiter)
        {
            if (!IsLoggedIn && IsConfigured)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Separate action from Bearbeiten for group membership changes.
            var nachricht = new MitarbeiterNachricht(dieserMitarbeiter, MitarbeiterNachricht.MitarbeiterAktion.GruppenZuweisen);
            var clientProtokoll = new ClientProtokoll<MitarbeiterNachricht>(nachricht);
            clientProtokoll.Send(ServerConnection.Connection);
        }

        /// <summary>
        /// No login check. Instead of an empfangen flag, the result's PunkteEmpfangen field marks
        /// completion, and the wait also ends once a failure was recorded. If the connection drops
        /// first, the returned object has PunkteEmpfangen false and its other fields unset.
        /// </summary>
        public MitarbeiterPunkte GetMitarbeiterPunkte(Mitarbeiter mitarbeiter, Zeitraum zeitraum)
        {
            // The span's Von and Bis and the staff member travel in the request.
            var clientProtokoll = new ClientProtokoll<RequestPunkteNachricht>(new RequestPunkteNachricht(zeitraum.Von, zeitraum.Bis, mitarbeiter));

            var punkte = new MitarbeiterPunkte() { PunkteEmpfangen = false };

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<RequestPunkteNachricht> protokoll:

                            // Set first so the loop condition sees the reply as received.
                            punkte.PunkteEmpfangen = true;

                            punkte.AnzahlAufgabenVergütet = protokoll.Nachricht.AnzahlAufgabenVergütet;
                            punkte.PunkteGesamt = protokoll.Nachricht.PunkteGesamt;
                            punkte.PunkteVerlauf = protokoll.Nachricht.PunkteVerlauf;
                            punkte.PunkteZeitraum = protokoll.Nachricht.PunkteZeitraum;

                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }
                    // Also signalled for a failure, ending the wait through the fehler check.
                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!punkte.PunkteEmpfangen && fehler == null && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return punkte;
        }

        /// <summary>
        /// Uses named parameters instead of interpolated values; the server receives the values
        /// separately from the SQL text.
        /// </summary>
        public DataTable GetMitarbeiterAuslastung(Zeitraum zeitraum, int USER_ID)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Selects the user's tasks that overlap the span: start no later than its end and due
            // no earlier than its beginning, so a task from day 3 to day 9 overlaps a span from
            // day 5 to day 12 because 3 is at most 12 and 9 is at least 5.
            string sql = @"SELECT AUFGABE_START, AUFGABE_FAELLIG, ERLEDIGT_PROZENT, AUFGABE_DAUER 
            FROM AUFGABEN WHERE BEARBEITET_USERID = @USER_ID AND AUFGABE_START <= @AUFGABE_FAELLIG AND AUFGABE_FAELLIG >= @AUFGABE_START";


            // @AUFGABE_START takes zeitraum.Von and @AUFGABE_FAELLIG takes zeitraum.Bis.
            var clientProtokoll = new ClientProtokoll<RequestDataNachricht>(new RequestDataNachricht(sql, new DatenbankParameter[] { new DatenbankParameter("@USER_ID", USER_ID), 
                new DatenbankParameter("@AUFGABE_START", zeitraum.Von), new DatenbankParameter("@AUFGABE_FAELLIG", zeitraum.Bis) }, RequestDataAktion.Mitarbeiterauslastung));

            var result = new DataTable();
            bool empfangen = false;

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);


            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if (e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<RequestDataNachricht> protokoll:
                            // Table returned as received.
                            result = protokoll.Nachricht.Result;
                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:
                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }

                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            }
            while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;

            return result;
        }

        /// <summary>
        /// Sendet eine Chatnachricht an den Empfänger.
        /// </summary>
        /// <param name="empfängerId">Die Empfänger User_ID.</param>
        /// <param name="nachricht">Die Nachricht.</param>
        /// <exception cref="LoginRequiredException">Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.</exception>
        public void SendeChatNachricht(int empfängerId, string nachricht)
        {
            if (!IsLoggedIn)
                throw new LoginRequiredException("Aktion erfordert Login am AufgabenServer. Bitte loggen Sie sich ein.");

            // Fire-and-forget with the logged-in user as sender; delivery is not confirmed.
            var clientProtokoll = new ClientProtokoll<ChatNachricht>(new ChatNachricht(DieserMitarbeiter.USER_ID, empfängerId, nachricht));
            clientProtokoll.Send(ServerConnection.Connection);
        }

        /// <summary>
        /// Compares the local template timestamp for type with the server's. The server may answer
        /// with its own template, which is written locally, or with its timestamp; if that differs,
        /// the local template is uploaded. Either answer ends the wait.
        /// </summary>
        public void PrüfeDruckVorlage(DateTime dateiDatum, DruckvorlageType type)
        {
            var clientProtokoll = new ClientProtokoll<VergleicheDruckVorlageDateTimeNachricht>(new VergleicheDruckVorlageDateTimeNachricht(dateiDatum, type));

            Exception fehler = null;
            using var ewh = new EventWaitHandle(false, EventResetMode.ManualReset);

            bool empfangen = false;

            void ProcessNachricht(object sender, CustomEventArgs e)
            {
                if(e.AnfrageId == clientProtokoll.AnfrageId)
                {
                    empfangen = true;

                    switch (e.Nachricht)
                    {
                        case ServerProtokoll<UploadDruckVorlageNachricht> protokoll:

                            // Writes the server's template locally for the type the server named.
                            Druckvorlagen.SchreibeDruckVorlage(protokoll.Nachricht.Type, protokoll.Nachricht.Vorlage);

                            break;

                        case ServerProtokoll<VergleicheDruckVorlageDateTimeNachricht> protokoll:

                            // Any difference triggers the upload, whether the server copy is older
                            // or newer.
                            if (dateiDatum != protokoll.Nachricht.DateiDatum)
                            {
                                // Uploaded from inside the handler without waiting for any
                                // confirmation.
                                var uploadProtokoll = new ClientProtokoll<UploadDruckVorlageNachricht>(
                                    new UploadDruckVorlageNachricht(Druckvorlagen.GetDruckvorlage(protokoll.Nachricht.Type), protokoll.Nachricht.Type));

                                uploadProtokoll.Send(ServerConnection.Connection);
                            }

                            break;

                        case ServerProtokoll<OperationFailedNachricht> protokoll:

                            fehler = new InvalidRequestException(protokoll.Nachricht.Exception);
                            break;
                    }


                    ewh.Set();
                }
            }
            NachrichtenQueue.NachrichtReceived += ProcessNachricht;

            // Sent after the handler is registered, so either kind of answer is caught.
            clientProtokoll.Send(ServerConnection.Connection);
            do
            {
                ewh.WaitOne(1000);
            } while (!empfangen && IsConnected);

            NachrichtenQueue.NachrichtReceived -= ProcessNachricht;
            if (fehler != null)
                throw fehler;
        }
    }
}
