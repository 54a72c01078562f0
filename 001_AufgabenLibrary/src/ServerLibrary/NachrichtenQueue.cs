/*
 * Decodes raw server messages and dispatches them on two background threads. Enqueue hands UTF-8
 * bytes to the Verteile thread, which deserializes each one with NachrichtenSerializer. Messages
 * with AnfrageId 0 are server pushes: they are applied to the AufgabenApi and turned into queued
 * actions. Every message, push or answer, then goes to the static NachrichtReceived event. The
 * queued actions run one after another on the RufeMeldungenAuf thread, so a callback that blocks
 * does not stop Verteile from delivering further messages.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;

namespace AufgabenLibrary.ServerLibrary
{
    /// <summary>
    /// Die Daten einer empfangenen Nachricht.
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
        /// <summary>
        /// Copied from the decoded message; Verteile treats 0 as a server push.
        /// </summary>
        public int AnfrageId { get; }

        public IAufgabenApiProtokoll Nachricht { get; }

        public CustomEventArgs(int anfrageId, IAufgabenApiProtokoll nachricht)
        {
            AnfrageId = anfrageId;
            Nachricht = nachricht;
        }
    }

    /// <summary>
    /// Nimmt die empfangenen Nachrichten des Servers entgegen und verteilt sie auf einem eigenen Thread,
    /// Antworten gehen der Reihe nach an NachrichtReceived, Meldungen des Servers einzeln und in der Reihenfolge ihres
    /// Eintreffens an die Rückrufe der AufgabenApi auf einem zweiten Thread, damit diese die AufgabenApi erneut aufrufen können.
    /// </summary>
    public class NachrichtenQueue
    {
        readonly AufgabenApi api;
        /// <summary>
        /// Raw message bytes in arrival order; consumed only by the Verteile thread.
        /// </summary>
        readonly BlockingCollection<byte[]> warteschlange = new BlockingCollection<byte[]>();
        /// <summary>
        /// Callback actions built by VerarbeitePush; consumed only by the RufeMeldungenAuf thread,
        /// which keeps them in push order.
        /// </summary>
        readonly BlockingCollection<Action> meldungen = new BlockingCollection<Action>();

        /// <summary>
        /// Static, so its handlers receive the messages of every NachrichtenQueue instance, and a
        /// handler stays subscribed until it removes itself.
        /// </summary>
        public static event EventHandler<CustomEventArgs> NachrichtReceived;

        /// <summary>
        /// These are read when the queued action runs, not when the push arrives, so a callback set
        /// or cleared in between takes effect; a null callback is skipped.
        /// </summary>
        internal KarussellAnfrageExpiredCallBack KarussellAnfrageExpiredCallBack { get; set; }
        internal AufgabeUpdatedCallBack AufgabeUpdatedCallBack { get; set; }
        internal ChatNachrichtReceivedCallBack ChatNachrichtReceivedCallBack { get; set; }
        internal KarussellAnfrageCallBack KarussellAnfrageCallBack { get; set; }
        internal ServerNachrichtReceivedCallBack ServerNachrichtReceivedCallBack { get; set; }

        public NachrichtenQueue(AufgabenApi api)
        {
            this.api = api;
            // Both loops block on their collection; as background threads they do not keep the
            // process alive.
            new Thread(Verteile) { Name = "NachrichtenQueue", IsBackground = true }.Start();
            new Thread(RufeMeldungenAuf) { Name = "NachrichtenQueue.Meldungen", IsBackground = true }.Start();
        }

        public void Enqueue(byte[] nachricht)
        {
            warteschlange.Add(nachricht);
        }

        void Verteile()
        {
            foreach (var bytes in warteschlange.GetConsumingEnumerable())
            {
                try
                {
                    // A payload that is not valid JSON or not an IAufgabenApiProtokoll throws here
                    // and is logged by the outer catch, and the loop goes on with the next
                    // message.
                    var nachricht = (IAufgabenApiProtokoll)NachrichtenSerializer.DeserializeObject(Encoding.UTF8.GetString(bytes));
                    // Pushes are handled first, so the AufgabenApi lists are already replaced
                    // before NachrichtReceived handlers see the same message.
                    if (nachricht.AnfrageId == 0)
                        VerarbeitePush(nachricht);

                    var args = new CustomEventArgs(nachricht.AnfrageId, nachricht);
                    // Each handler is called on its own, so one that throws stops neither the
                    // others nor the loop; with no subscribers the empty array skips the calls.
                    foreach (EventHandler<CustomEventArgs> handler in NachrichtReceived?.GetInvocationList() ?? new Delegate[0])
                    {
                        try { handler(this, args); }
                        catch (Exception ex) { Console.WriteLine("NachrichtenQueue: " + ex.Message); }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("NachrichtenQueue: " + ex.Message);
                }
            }
        }

        void VerarbeitePush(IAufgabenApiProtokoll nachricht)
        {
            switch (nachricht)
            {
                case ServerProtokoll<VerwaltungsNachricht> p:
                    var verwaltung = new LokalSetVerwaltungNachricht(p.Nachricht);
                    // The employee record is replaced only while logged in and only when the push
                    // carries one; the three lists are always replaced by new collections, on this
                    // thread and before the queued event.
                    if (api.IsLoggedIn && verwaltung.DieserMitarbeiter != null)
                        api.DieserMitarbeiter = verwaltung.DieserMitarbeiter;
                    api.Mitarbeiterliste = new MitarbeiterCollection(verwaltung.MitarbeiterAktiv);
                    api.MitarbeiterlisteAlle = new MitarbeiterCollection(verwaltung.MitarbeiterAlle);
                    api.Arbeitsgruppen = new ArbeitsgruppeCollection(verwaltung.Arbeitsgruppen);
                    Aufrufen(() => api.OnVerwaltungUpdated(this, EventArgs.Empty));
                    break;
                case ServerProtokoll<AufgabenNachricht> p:
                    Aufrufen(() => AufgabeUpdatedCallBack?.Invoke(p.Nachricht.Aufgabe, p.Nachricht.Aktion));
                    break;
                case ServerProtokoll<ChatNachricht> p:
                    Aufrufen(() => ChatNachrichtReceivedCallBack?.Invoke(p.Nachricht.AbsenderId, p.Nachricht.EmpfängerId, p.Nachricht.Message));
                    break;
                case ServerProtokoll<ServerNachricht> p:
                    Aufrufen(() => ServerNachrichtReceivedCallBack?.Invoke(p.Nachricht));
                    break;
                // ObjectNachricht is told apart by its Type; other Type values and any protocol
                // type not listed fall through without effect.
                case ServerProtokoll<ObjectNachricht> p when p.Nachricht.Type == ObjectNachricht.ObjektType.Karussellaufgabe:
                    Aufrufen(() => KarussellAnfrageCallBack?.Invoke((Aufgabe)p.Nachricht.Value));
                    break;
                case ServerProtokoll<ObjectNachricht> p when p.Nachricht.Type == ObjectNachricht.ObjektType.KarussellAnfrageExpired:
                    // Convert.ToInt64 accepts whatever numeric type the deserialized Value holds.
                    Aufrufen(() => KarussellAnfrageExpiredCallBack?.Invoke(Convert.ToInt64(p.Nachricht.Value)));
                    break;
            }
        }

        void Aufrufen(Action aktion)
        {
            meldungen.Add(aktion);
        }

        void RufeMeldungenAuf()
        {
            // Runs the actions strictly one at a time; an exception is written to the console and
            // the next action still runs.
            foreach (var aktion in meldungen.GetConsumingEnumerable())
            {
                try { aktion(); }
                catch (Exception ex) { Console.WriteLine("NachrichtenQueue: " + ex.Message); }
            }
        }
    }
}
