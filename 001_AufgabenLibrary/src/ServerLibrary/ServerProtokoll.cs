/*
 * Server-side counterpart of ClientProtokoll: wraps one server message with the protocol version,
 * serializes the envelope and writes it to a socket. The message ends with the delimiter byte that
 * the client's receive loop splits on. Send logs the byte count and then writes under a lock on
 * this object.
 */
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using System;
using System.Net.Sockets;
using System.Text;

namespace AufgabenLibrary.ServerLibrary
{
    using Library;

    [Serializable]
    public class ServerProtokoll<TNachrichtenTyp> : IAufgabenApiProtokoll
        where TNachrichtenTyp : IServerNachricht
    {
        #region Eigenschaften
        public Version ProtokollVersion { get; private set; }
        public DateTime ZeitpunktAbgesendet { get; private set; }
        /// <summary>
        /// Has no setter, so it stays false for every message built by these constructors.
        /// </summary>
        public bool LoginRequired { get; }
        #endregion

        #region Implementierung von IAufgabenApiProtokoll
        public TNachrichtenTyp Nachricht { get; private set; }
        #endregion

        public int AnfrageId { get; private set; }

        #region Kostruktor
        /// <summary>
        /// Sets AnfrageId to 0, which no ClientProtokoll receives because the shared counter is
        /// pre-incremented from 0.
        /// </summary>
        public ServerProtokoll(TNachrichtenTyp nachricht)
        {
            Nachricht = nachricht;
            AnfrageId = 0;
            ProtokollVersion = ProtokollDaten.ProtokollVersion;
        }

        /// <summary>
        /// Pass the AnfrageId of the client request being answered; ServerConnection.Connect
        /// accepts a handshake reply only when this id matches its request.
        /// </summary>
        public ServerProtokoll(TNachrichtenTyp nachricht, int anfrageId)
        {
            Nachricht = nachricht;
            AnfrageId = anfrageId;
            ProtokollVersion = ProtokollDaten.ProtokollVersion;
        }
        #endregion

        #region Send
        public void Send(Socket connection)
        {
            // Set before serializing, so the send time is part of the message.
            ZeitpunktAbgesendet = DateTime.Now;

            StringBuilder sb = new StringBuilder();
            sb.Append(NachrichtenSerializer.SerializeObject(this));
            sb.Append(Encoding.UTF8.GetString(new[] { GlobaleVariabeln.Delimiter }));

            byte[] nachrichtenBytes = Encoding.UTF8.GetBytes(sb.ToString());

            LogWriter.ConsoleLog($"Sende Daten {nachrichtenBytes.Length} bytes", LogTyp.INFO);

            lock (this)
            {
                try
                {
                    using (System.Net.Sockets.NetworkStream networkStream = new NetworkStream(connection))
                    {
                        networkStream.Write(nachrichtenBytes, 0, nachrichtenBytes.Length);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("#ServerProtokoll1 {0}", ex.Message);
                }
            }
        }
        #endregion
    }
}
