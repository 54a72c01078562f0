/*
 * Wraps one client request with a fresh request id and the protocol version, serializes the whole
 * envelope and writes it to a socket, followed by the delimiter byte. The receiving side splits
 * the byte stream at that delimiter. The server answers with a ServerProtokoll that carries the
 * same AnfrageId, and ServerConnection.Connect uses that id to match the handshake reply to its
 * request.
 */
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using System;
using System.Net.Sockets;
using System.Text;

namespace AufgabenLibrary.ServerLibrary
{
    [Serializable]
    public class ClientProtokoll<TNachrichtenTyp> : IAufgabenApiProtokoll
        where TNachrichtenTyp : IClientNachricht
    {
        #region Eigenschaften
        #region ProtokollVersion
        public Version ProtokollVersion { get; private set; }
        #endregion

        #region ZeitpunktAbgesendet
        public DateTime ZeitpunktAbgesendet { get; private set; }
        #endregion

        #region LoginRequired
        public bool LoginRequired { get; private set; }
        #endregion

        #region AnfrageId
        public int AnfrageId { get; private set; }
        #endregion
        #endregion

        #region Konstruktor
        public ClientProtokoll(TNachrichtenTyp nachricht)
        {
            // Pre-increments the counter that all requests in the process share, so the first
            // request gets 1 and each later one gets the next number. Replies are matched on this
            // value.
            AnfrageId = ++ProtokollDaten.AnfrageId;
            Nachricht = nachricht;
            ProtokollVersion = ProtokollDaten.ProtokollVersion;
        }
        #endregion

        #region Methoden
        #region SendNachricht
        public void Send(Socket connection)
        {
            // Set before serializing, so the send time travels inside the message.
            ZeitpunktAbgesendet = DateTime.Now;

            string json = NachrichtenSerializer.SerializeObject(this) + Encoding.UTF8.GetString(new[] { GlobaleVariabeln.Delimiter });
            byte[] nachrichtenBytes = Encoding.UTF8.GetBytes(json);

            lock (this)
            {
                try
                {
                    // The stream is built without owning the socket, so disposing it after the
                    // write leaves the connection open for later messages.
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
        #endregion

        #region Implementierung von IAufgabenApiProtokoll
        public TNachrichtenTyp Nachricht { get; private set; }
        #endregion
    }
}
