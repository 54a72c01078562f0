/*
 * Holds the server's process-wide shared state: the configuration, connection string, client
 * threads, tasks in progress keyed by task number, connected employees, pending carousel requests
 * and the event log writer. Angefragt records one task offered to one user, with a timestamp.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.ServerConfig;
using GalbeNia.Library;

namespace AufgabenServer
{
    internal struct Angefragt
    {
        internal long A_NR;
        internal int UserId;
        internal DateTime Zeitpunkt;

        public override bool Equals(object obj)
        {
            // Equality compares A_NR and UserId, so Contains or Remove on KarusselAngefragt match
            // only the request of that task to that user.
            return obj != null && GetType().Equals(obj.GetType()) && ((Angefragt)obj).A_NR == A_NR && ((Angefragt)obj).UserId == UserId;
        }

        /// <summary>
        /// The hash uses the same two fields as Equals, with A_NR truncated to int, so equal
        /// requests hash alike; for example, A_NR 5 and UserId 3 give 5 ^ 3 = 6.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)A_NR ^ UserId;
        }
    }

    internal static class ServerHilfsklasse
    {
        /// <summary>
        /// These initializers run once, when the class is first used, so every caller shares the
        /// same instances.
        /// </summary>
        internal static ServerConfiguration cfg = new ServerConfiguration();
        internal static string FBConnectionString = "";
        internal static int verbindungsID = 1;

        internal static List<ServerThread> ClientThreads = new List<ServerThread>();

        // Speichert die in Bearbeitung befindlichen Aufgaben zur Laufzeit im RAM
        internal static Dictionary<long, ServerMitarbeiter> aufgabenInBearbeitung = new Dictionary<long, ServerMitarbeiter>();

        internal static MitarbeiterCollection VerbundeneMitarbeiter = new MitarbeiterCollection();

        internal static List<Angefragt> KarusselAngefragt = new List<Angefragt>();

        internal static int DerzeitEingeloggt = 0;

        internal static EventLogManager eventLog = new EventLogManager();

        /// <summary>
        /// The thread is only created here and not started; once started, it runs
        /// ServerFunktionen.SendVerwaltung.
        /// </summary>
        internal static Thread verwaltungsThread = new Thread(ServerFunktionen.SendVerwaltung);
    }
}
